/*
 * Wraps a Java NetworkInfo and asks Java, on each call, whether that network is available.
 */
using GalvaNor.Android.Base;
using UnityEngine;

namespace GalvaNor.Android.net
{
    public class NetworkInfo : ObjectBase
    {
        public NetworkInfo(AndroidJavaObject obj) : base(obj)
        {
        }

        public bool isAvailable()
        {
            return GetObject().Call<bool>("isAvailable");
        }
    }
}
