/*
 * Wraps an Android WindowManager to reach its default display, and nests a LayoutParams wrapper
 * that reads a window's display cutout mode.
 */
using GalvaNor.Android.Base;
using UnityEngine;

namespace GalvaNor.Android.Platform
{
    public class WindowManager : ObjectBase
    {
        public WindowManager(AndroidJavaObject obj) : base(obj)
        {
        }

        public Displayx getDefaultDisplay()
        {
            return Wrapped.Of<Displayx>(GetObject().Call<AndroidJavaObject>("getDefaultDisplay"));
        }

        public class LayoutParams : ObjectBase
        {
            /// <summary>
            /// Android's values for the cutout modes to compare with layoutInDisplayCutoutMode; its
            /// 0 (default) and 2 (never) have no constant here.
            /// </summary>
            public const int LAYOUT_IN_DISPLAY_CUTOUT_MODE_SHORT_EDGES = 1;
            public const int LAYOUT_IN_DISPLAY_CUTOUT_MODE_ALWAYS = 3;

            public LayoutParams(AndroidJavaObject obj) : base(obj)
            {
            }

            public int layoutInDisplayCutoutMode
            {
                get { return GetObject().Get<int>("layoutInDisplayCutoutMode"); }
            }
        }
    }
}
