/*
 * Wraps a Java ApplicationInfo and reads its labelRes field, the string resource id of the app's
 * label, through Unity's Java bridge.
 */
using GalvaNor.Android.Base;
using UnityEngine;

namespace GalvaNor.Android.Platform
{
    public class ApplicationInfo : ObjectBase
    {
        public ApplicationInfo(AndroidJavaObject obj) : base(obj)
        {
        }

        public int labelRes
        {
            get { return GetObject().Get<int>("labelRes"); }
        }
    }
}
