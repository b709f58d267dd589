/*
 * Wraps Android's PackageManager to look up a package's info by name; the flags pass to Java as
 * given, and a null answer gives null.
 */
using GalvaNor.Android.Base;
using UnityEngine;

namespace GalvaNor.Android.Platform
{
    public class PackageManager : ObjectBase
    {
        public PackageManager(AndroidJavaObject obj) : base(obj)
        {
        }

        public PackageInfo getPackageInfo(string packageName, int flags)
        {
            return Wrapped.Of<PackageInfo>(GetObject().Call<AndroidJavaObject>("getPackageInfo", packageName, flags));
        }
    }
}
