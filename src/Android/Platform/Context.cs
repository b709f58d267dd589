/*
 * Wraps an Android Context, starting from the activity that Unity's player holds, and hands out
 * wrappers for objects reached from it: the package manager, resources, window manager, window and
 * connectivity service. Each getter calls the Java method by name and passes the answer to
 * Wrapped.Of, so a Java null comes back as null rather than as a wrapper.
 */
using GalvaNor.Android.Base;
using GalvaNor.Android.net;
using UnityEngine;

namespace GalvaNor.Android.Platform
{
    public class Context : ObjectBase
    {
        public Context(AndroidJavaObject obj) : base(obj)
        {
        }

        /// <summary>
        /// The game's current activity, or null when there is none.
        /// </summary>
        public static Context getCurrentContext()
        {
            // currentActivity is read from UnityPlayer's static field on every call, not kept.
            return Wrapped.Of<Context>(new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"));
        }

        public string getPackageName()
        {
            return GetObject().Call<string>("getPackageName");
        }

        public PackageManager getPackageManager()
        {
            return Wrapped.Of<PackageManager>(GetObject().Call<AndroidJavaObject>("getPackageManager"));
        }

        public Resources getResources()
        {
            return Wrapped.Of<Resources>(GetObject().Call<AndroidJavaObject>("getResources"));
        }

        public WindowManager getWindowManager()
        {
            return Wrapped.Of<WindowManager>(GetObject().Call<AndroidJavaObject>("getWindowManager"));
        }

        public Window getWindow()
        {
            return Wrapped.Of<Window>(GetObject().Call<AndroidJavaObject>("getWindow"));
        }

        public ConnectivityManager getConnectivityManager()
        {
            // "connectivity" is the name of Android's connectivity system service; the answer is
            // wrapped without checking its Java type.
            return Wrapped.Of<ConnectivityManager>(GetObject().Call<AndroidJavaObject>("getSystemService", "connectivity"));
        }
    }
}
