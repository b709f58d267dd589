/*
 * Wraps a Java PackageInfo and reads its fields on each access: the application info, wrapped or
 * null when Java holds none, the integer version code and the version name string.
 */
using GalvaNor.Android.Base;
using UnityEngine;

namespace GalvaNor.Android.Platform
{
    public class PackageInfo : ObjectBase
    {
        public PackageInfo(AndroidJavaObject obj) : base(obj)
        {
        }

        public ApplicationInfo applicationInfo
        {
            get { return Wrapped.Of<ApplicationInfo>(GetObject().Get<AndroidJavaObject>("applicationInfo")); }
        }

        public int versionCode
        {
            get { return GetObject().Get<int>("versionCode"); }
        }

        public string versionName
        {
            get { return GetObject().Get<string>("versionName"); }
        }
    }
}
