/*
 * Reads the display's rotation from Java on each call, as Android's Surface.ROTATION values 0 to 3
 * for 0, 90, 180 and 270 degrees.
 */
using GalvaNor.Android.Base;
using UnityEngine;

namespace GalvaNor.Android.Platform
{
    /// <summary>
    /// Wraps an android.view.Display.
    /// </summary>
    public class Displayx : ObjectBase
    {
        public Displayx(AndroidJavaObject obj) : base(obj)
        {
        }

        public int getRotation()
        {
            return GetObject().Call<int>("getRotation");
        }
    }
}
