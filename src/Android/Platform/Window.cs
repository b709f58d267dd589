/*
 * Wraps an Android Window to fetch its layout attributes, wrapped as WindowManager.LayoutParams or
 * null when Java gives none.
 */
using GalvaNor.Android.Base;
using UnityEngine;

namespace GalvaNor.Android.Platform
{
    public class Window : ObjectBase
    {
        public Window(AndroidJavaObject obj) : base(obj)
        {
        }

        public WindowManager.LayoutParams getAttributes()
        {
            return Wrapped.Of<WindowManager.LayoutParams>(GetObject().Call<AndroidJavaObject>("getAttributes"));
        }
    }
}
