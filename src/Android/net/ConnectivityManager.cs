/*
 * Wraps the connectivity service that Context.getConnectivityManager hands out, and reads the
 * active network's info from it as a NetworkInfo wrapper.
 */
using GalvaNor.Android.Base;
using GalvaNor.Android.Platform;
using UnityEngine;

namespace GalvaNor.Android.net
{
    public class ConnectivityManager : ObjectBase
    {
        public ConnectivityManager(AndroidJavaObject obj) : base(obj)
        {
        }

        /// <summary>
        /// null when no network is active.
        /// </summary>
        public NetworkInfo getActiveNetworkInfo()
        {
            return Wrapped.Of<NetworkInfo>(GetObject().Call<AndroidJavaObject>("getActiveNetworkInfo"));
        }
    }
}
