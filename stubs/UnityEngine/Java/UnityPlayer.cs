// Stands in for the phone: com.unity3d.player.UnityPlayer and its current activity, reached only
// through the Java bridge. One Activity answers for the package manager, package and application
// info, resources, display metrics, window manager, display, window, layout params, connectivity
// manager and network info. Its values are a phone's ordinary ones; tests and the example may set them.
using System;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static android.app.Activity currentActivity = new android.app.Activity();
    }
}

namespace android.app
{
    public class Activity
    {
        private const int StatusBarHeightId = 0x0105000a;

        public string packageName = "com.example.game";
        public string label = "Example Game";
        public int labelRes = 0x7f0e0001;
        public int versionCode = 1;
        public string versionName = "1.0.0";
        public int widthPixels = 1080;
        public int heightPixels = 2340;
        public int rotation = 0;
        public int statusBarHeight = 63;
        public bool online = true;
        public int layoutInDisplayCutoutMode = 0;
        public bool notch = false;
        public bool finished = false;

        public string getPackageName()
        {
            return packageName;
        }

        public Activity getPackageManager()
        {
            return this;
        }

        public Activity getPackageInfo(string name, int flags)
        {
            if (name != packageName)
            {
                throw new Exception("android.content.pm.PackageManager$NameNotFoundException: " + name);
            }
            return this;
        }

        public Activity applicationInfo
        {
            get { return this; }
        }

        public Activity getResources()
        {
            return this;
        }

        public string getString(int id)
        {
            if (id != labelRes)
            {
                throw new Exception("android.content.res.Resources$NotFoundException: " + id);
            }
            return label;
        }

        public Activity getDisplayMetrics()
        {
            return this;
        }

        public int getIdentifier(string name, string type, string package)
        {
            // Only the status bar height in android's dimen type resolves here, and every other
            // name gives 0, whereas Android resolves any resource the package defines.
            return name == "status_bar_height" && type == "dimen" && package == "android" ? StatusBarHeightId : 0;
        }

        public int getDimensionPixelSize(int id)
        {
            if (id != StatusBarHeightId)
            {
                throw new Exception("android.content.res.Resources$NotFoundException: " + id);
            }
            return statusBarHeight;
        }

        public Activity getWindowManager()
        {
            return this;
        }

        public Activity getDefaultDisplay()
        {
            return this;
        }

        public int getRotation()
        {
            return rotation;
        }

        public object getSystemService(string name)
        {
            // Only "connectivity" returns a service here. Other names, such as "window", give
            // null, whereas Android returns those services.
            return name == "connectivity" ? this : null;
        }

        public Activity getActiveNetworkInfo()
        {
            return online ? this : null;
        }

        public bool isAvailable()
        {
            return online;
        }

        public Activity getWindow()
        {
            return this;
        }

        public Activity getAttributes()
        {
            return this;
        }
    }
}
