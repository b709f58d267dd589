/*
 * Wraps an android.util.DisplayMetrics and reads its pixel width and height fields from Java on
 * each access; nothing is kept on the C# side.
 */
using GalvaNor.Android.Base;
using UnityEngine;

namespace GalvaNor.Android.Platform
{
    public class DisplayMetrics : ObjectBase
    {
        public DisplayMetrics(AndroidJavaObject obj) : base(obj)
        {
        }

        public int widthPixels
        {
            get { return GetObject().Get<int>("widthPixels"); }
        }

        public int heightPixels
        {
            get { return GetObject().Get<int>("heightPixels"); }
        }
    }
}
