/*
 * Bridges the game's IPlatformManager calls to Android. The constructor fetches a Java SDK
 * singleton, and most methods forward to it by method name through AndroidJavaObject.Call, passing
 * the current Android context where the Java side needs one. Other methods read device state
 * directly through the Context wrappers: package info, display metrics, window attributes and
 * connectivity. Each method that calls the SDK object catches exceptions, logs them with
 * MyDebug.LogError, and returns false or does nothing. Asynchronous answers come back through
 * three nested AndroidJavaProxy classes, which store the Java arguments and hand a handler to
 * SdkService.Instance.PushCallback; Process then passes the stored values to the C# delegate.
 */
using System;
using GalvaNor.Android.net;
using GalvaNor.Android.Platform;
using GalvaNor.AdMob;
using GalvaNor.Common;
using GalvaNor.Common.Interface;
using UnityEngine;
using UnityEngine.Scripting;
using DisplayMetrics = GalvaNor.Android.Platform.DisplayMetrics;

namespace GalvaNor.Android
{
    public class AndroidPlatformManager : IPlatformManager
    {
        /// <summary>
        /// Receives the two booleans that the Java side passes to PermissionHandler.onResult,
        /// unchanged and in the same order.
        /// </summary>
        public delegate void PermissionCallbackDelegate(bool granted, bool shouldShow);

        /// <summary>
        /// Java SDK singleton fetched once in the constructor; every SDK-backed method below calls
        /// through this handle by method name.
        /// </summary>
        private AndroidJavaObject _sdk;
        /// <summary>
        /// Set on the first getStatusBarHeight call; from then on _status_bar_height is returned
        /// without querying resources again.
        /// </summary>
        private bool _init_status_bar_size = false;
        private int _status_bar_height = 0;
        /// <summary>
        /// _cached_hasNotchPresent marks that isNotchScreen has already asked the SDK, so afterward
        /// _cached_hasNotch is returned directly.
        /// </summary>
        private bool _cached_hasNotch = false;
        private bool _cached_hasNotchPresent = false;

        public AndroidPlatformManager()
        {
            // Resolves the Java class by name and calls its static getInstance. This step has no
            // try/catch, so a failure here throws out of the constructor.
            AndroidJavaClass sdkClass = new AndroidJavaClass("com.syvolor.valletor.SdkManager");
            this._sdk = sdkClass.CallStatic<AndroidJavaObject>("getInstance");
        }

        public string getAppName()
        {
            // The label is read as a resource id from ApplicationInfo and resolved through
            // Resources, so the string comes from the app's resources for the current
            // configuration.
            Context context = Context.getCurrentContext();
            int stringId = context.getPackageManager().getPackageInfo(context.getPackageName(), 0).applicationInfo
                .labelRes;
            return context.getResources().getString(stringId);
        }

        public int getAppVersionCode()
        {
            // Package info is requested with flags 0, which is enough for versionCode and
            // versionName. These getters have no try/catch, so failures reach the caller.
            Context context = Context.getCurrentContext();
            return context.getPackageManager().getPackageInfo(context.getPackageName(), 0).versionCode;
        }

        public string getAppVersionName()
        {
            Context context = Context.getCurrentContext();
            return context.getPackageManager().getPackageInfo(context.getPackageName(), 0).versionName;
        }

        public string getPackageName()
        {
            return Context.getCurrentContext().getPackageName();
        }

        public bool enableSdkService()
        {
            // This pattern is shared by the SDK wrappers. The Java return value is passed through,
            // and any exception is logged and becomes false, so a false result can mean either a
            // refusal or a failed call.
            try
            {
                MyDebug.Log("AndroidPlatformManager::enableSdkService");
                return this._sdk.Call<bool>("enableSdkService");
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::enableSdkService exception: " + exception.ToString());
            }

            return false;
        }

        public void onGameLoaded()
        {
            try
            {
                // The game-loaded notification is forwarded as the SDK method moLoader, and the
                // log messages use that name.
                MyDebug.Log("AndroidPlatformManager::moLoader");
                this._sdk.Call("moLoader");
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::moLoader exception: " + exception.ToString());
            }
        }

        public bool exitGame()
        {
            try
            {
                MyDebug.Log("AndroidPlatformManager::exitGame");
                // True only means the SDK call returned without throwing; the exit itself is left
                // to the Java side.
                this._sdk.Call("exitGame", Context.getCurrentContext().GetObject());
                return true;
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::exitGame exception: " + exception.ToString());
            }

            return false;
        }

        /// <summary>
        /// Fills the caller's vector with the display size in pixels; for example, metrics of 1080
        /// by 2340 give size (1080, 2340). On an exception false is returned, and size should not
        /// be relied on.
        /// </summary>
        public bool getScreenSize(ref Vector2 size)
        {
            try
            {
                DisplayMetrics display = Context.getCurrentContext().getResources().getDisplayMetrics();
                size.x = display.widthPixels;
                size.y = display.heightPixels;
                return true;
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::getScreenSize exception: " + exception.ToString());
            }

            return false;
        }

        public int getOrientation()
        {
            // Walks the context, the window manager and the default display, returning -1 if any
            // of them is null so callers can tell that no rotation was read.
            Context currentContext = Context.getCurrentContext();
            if (currentContext != null)
            {
                WindowManager windowManager = currentContext.getWindowManager();
                if (windowManager != null)
                {
                    Displayx display = windowManager.getDefaultDisplay();
                    if (display != null)
                    {
                        // The rotation value from Displayx.getRotation is passed through without
                        // any mapping.
                        return display.getRotation();
                    }
                }
            }

            return -1;
        }

        public int getStatusBarHeight()
        {
            int result = 0;
            if (this._init_status_bar_size)
            {
                result = _status_bar_height;
            }
            else
            {
                Context context = Context.getCurrentContext();
                if (context != null)
                {
                    Resources resources = context.getResources();
                    if (resources != null)
                    {
                        // Looks up the framework's status_bar_height dimen in the android package.
                        // getIdentifier yields 0 when no such resource exists, and the check below
                        // then leaves the height at 0.
                        int resourceId = resources.getIdentifier("status_bar_height", "dimen", "android");
                        if (resourceId > 0)
                        {
                            // getDimensionPixelSize converts the dimension to whole pixels for the
                            // current display density.
                            result = resources.getDimensionPixelSize(resourceId);
                        }
                    }
                }

                // The outcome is cached even when it is 0 because the context, resources or dimen
                // were missing, so later calls never retry.
                _init_status_bar_size = true;
                _status_bar_height = result;
            }

            return result;
        }

        public bool isNetworkConnected()
        {
            Context currentContext = Context.getCurrentContext();
            if (currentContext != null)
            {
                ConnectivityManager connMgr = currentContext.getConnectivityManager();
                if (connMgr != null)
                {
                    NetworkInfo activeNetwork = connMgr.getActiveNetworkInfo();
                    // True only when there is an active network that also reports itself
                    // available; a missing connectivity service or no active network gives false.
                    return activeNetwork != null && activeNetwork.isAvailable();
                }
            }

            return false;
        }

        // https://developer.android.com/guide/topics/ui/display/cutout#query-cutout
        public bool isNotchScreen()
        {
            // After the first call the cached answer is returned without calling the SDK again.
            if (this._cached_hasNotchPresent)
            {
                return this._cached_hasNotch;
            }

            try
            {
                this._cached_hasNotchPresent = true;
                // The SDK decides notch presence from the current context, and the answer is kept
                // for the lifetime of this instance.
                this._cached_hasNotch =
                    this._sdk.Call<bool>("hasNotch", Context.getCurrentContext().GetObject());
            }
            catch (Exception e)
            {
                MyDebug.LogError("AndroidPlatformManager::isNotchScreen exception: " + e.ToString());
            }

            return this._cached_hasNotch;
        }

        // https://developer.android.com/develop/ui/views/layout/display-cutout#LayoutInDisplayCutoutMode
        public bool isExtendScreen()
        {
            Context currentContext = Context.getCurrentContext();
            if (currentContext != null)
            {
                Window window = currentContext.getWindow();
                if (window != null)
                {
                    WindowManager.LayoutParams layout = window.getAttributes();
                    if (layout != null)
                    {
                        // Only the short-edges and always cutout modes count as drawing into the
                        // cutout area. The default and never modes give false, as does a missing
                        // window or missing attributes.
                        int mode = layout.layoutInDisplayCutoutMode;
                        
                        return mode == WindowManager.LayoutParams.LAYOUT_IN_DISPLAY_CUTOUT_MODE_SHORT_EDGES
                               || mode == WindowManager.LayoutParams.LAYOUT_IN_DISPLAY_CUTOUT_MODE_ALWAYS;
                    }
                }
            }

            return false;
        }

        public void saveImageToGallery(string imageFullPath, string title)
        {
            // Without a current context nothing is sent to the SDK; the path and title are passed
            // on as given.
            Context currentContext = Context.getCurrentContext();
            if (currentContext != null)
            {
                try
                {
                    this._sdk.Call("saveImageToGallery", currentContext.GetObject(), imageFullPath, title);
                }
                catch (Exception e)
                {
                    MyDebug.LogError("AndroidPlatformManager::saveImageToGallery exception: " + e.ToString());
                }
            }
        }

        public void setTutorialState(bool enabled)
        {
            try
            {
                this._sdk.Call("setTutorialState", enabled);
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::setTutorialState exception: " + exception.ToString());
            }
        }

        public void showAlertDialog(string title, string message, string yesText, string noText,
            DialogCallbackDelegate callback)
        {
            try
            {
                // A fresh DialogClickHandler wraps the callback on each call, and the Java dialog
                // calls its onClicked with the button choice.
                this._sdk
                    .Call("showAlertDialog", Context.getCurrentContext().GetObject(), title, message, yesText, noText,
                        new DialogClickHandler(callback));
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::showAlertDialog exception: " + exception.ToString());
            }
        }

        public void showContactDialog()
        {
            try
            {
                this._sdk.Call("showContactDialog", Context.getCurrentContext().GetObject());
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::showContactDialog exception: " + exception.ToString());
            }
        }

        public bool isContactButtonVisible()
        {
            try
            {
                return this._sdk.Call<bool>("isContactButtonVisible");
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::isContactButtonVisible exception: " + exception.ToString());
            }

            return false;
        }

        public void showMessageDialog(string title, string message, string buttonText, DialogCallbackDelegate callback)
        {
            try
            {
                // Works like showAlertDialog but with a single button; the handler still reports a
                // bool from the Java side.
                this._sdk
                    .Call("showMessageDialog", Context.getCurrentContext().GetObject(), title, message, buttonText,
                        new DialogClickHandler(callback));
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::showMessageDialog exception: " + exception.ToString());
            }
        }

        public bool isAdInitialized()
        {
            try
            {
                return this._sdk.Call<bool>("isAdInitialized");
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::isAdInitialized exception: " + exception.ToString());
            }

            return false;
        }

        public bool enterScene(string name)
        {
            try
            {
                // enterScene, openDialog, closeDialog and clickButton only report a name to the
                // SDK; true means the call did not throw, not that anything changed.
                this._sdk.Call("enterScene", name);
                return true;
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::enterScene exception: " + exception.ToString());
            }

            return false;
        }

        public bool openDialog(string name)
        {
            try
            {
                this._sdk.Call("openDialog", name);
                return true;
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::openDialog exception: " + exception.ToString());
            }

            return false;
        }

        public bool closeDialog(string name)
        {
            try
            {
                this._sdk.Call("closeDialog", name);
                return true;
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::closeDialog exception: " + exception.ToString());
            }

            return false;
        }

        public bool clickButton(string name)
        {
            try
            {
                this._sdk.Call("clickButton", name);
                return true;
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::clickButton exception: " + exception.ToString());
            }

            return false;
        }

        public bool showRewardVideoAd(AdCallbackDelegate callback)
        {
            try
            {
                // Create turns a null callback into a null handler, so in that case the SDK is
                // called without a listener.
                return this._sdk.Call<bool>("showRewardVideoAd", AdResultHandler.Create(callback));
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::showRewardVideoAd exception: " + exception.ToString());
            }

            return false;
        }

        public bool isRewardVideoAdReady()
        {
            try
            {
                return this._sdk.Call<bool>("isRewardVideoAdReady");
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::isRewardVideoAdReady exception: " + exception.ToString());
            }

            return false;
        }

        public bool isAdReady(string adName)
        {
            try
            {
                return this._sdk.Call<bool>("isAdReady", adName);
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::isAdReady exception: " + exception.ToString());
            }

            return false;
        }

        public void showAd(string adName, AdPosition position, AdCallbackDelegate callback)
        {
            try
            {
                // The handler stays null when no callback is given, matching what
                // AdResultHandler.Create does.
                AdResultHandler handler = null;

                if (callback != null)
                {
                    handler = new AdResultHandler(callback);
                }

                // The position enum is sent as its integer value, so AdPosition's numbering has to
                // match the values the Java side expects.
                this._sdk.Call("showAd", adName, handler, (int) position);
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::showAd exception: " + exception.ToString());
            }
        }

        public void hideAd(string adName)
        {
            try
            {
                this._sdk.Call("hideAd", adName);
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::hideAd exception: " + exception.ToString());
            }
        }

        public void openAppSettings()
        {
            try
            {
                // The public name openAppSettings maps to the SDK method startAppSettings, which
                // the log message also uses.
                this._sdk.Call("startAppSettings", Context.getCurrentContext().GetObject());
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::startAppSettings exception: " + exception.ToString());
            }
        }

        public bool checkPermission(string permission)
        {
            try
            {
                // The permission string is passed unchanged along with the current context; an
                // exception gives false, the same result as a denied permission.
                return this._sdk.Call<bool>("checkPermission", Context.getCurrentContext().GetObject(), permission);
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::checkPermission exception: " + exception.ToString());
            }

            return false;
        }

        public void requestPermission(string permission, PermissionCallbackDelegate callback)
        {
            try
            {
                // A new PermissionHandler carries the callback; the result arrives later through
                // its onResult rather than as a return value.
                this._sdk.Call("requestPermission", Context.getCurrentContext().GetObject(), permission,
                    new PermissionHandler(callback));
            }
            catch (Exception exception)
            {
                MyDebug.LogError("AndroidPlatformManager::requestPermission exception: " + exception.ToString());
            }
        }

        // send message to game
        public class AdResultHandler : AndroidJavaProxy, ICallbackHandler
        {
            /// <summary>
            /// Delegate that Process invokes; it is null when the handler was constructed directly
            /// with a null callback.
            /// </summary>
            private AdCallbackDelegate _callback;
            /// <summary>
            /// Set only on the copies made in onResult; the instance handed to the SDK keeps its
            /// default value.
            /// </summary>
            private AdResult _result;

            /// <summary>
            /// The string names the Java interface this proxy implements, so the SDK can call
            /// onResult on it.
            /// </summary>
            public AdResultHandler(AdCallbackDelegate callback) : base("com.syvolor.valletor.unity.AdResult")
            {
                this._callback = callback;
            }

            public static AdResultHandler Create(AdCallbackDelegate callback)
            {
                if (callback == null)
                {
                    return null;
                }

                return new AdResultHandler(callback);
            }

            /// <summary>
            /// extra is ignored.
            /// </summary>
            public void onResult(string eventName, int extra)
            {
                // A new handler is made for each result and carries the parsed AdResult. Several
                // results queued before processing therefore each keep their own value instead of
                // sharing one field.
                AdResultHandler handler = new AdResultHandler(this._callback) { _result = AdUtils.AdResultFromString(eventName) };
                MyDebug.Log("AdResultHandler::onResult " + eventName);
                SdkService.Instance.PushCallback(handler);
            }

            /// <summary>
            /// Delivers the stored result to the game's delegate; with a null delegate it does
            /// nothing.
            /// </summary>
            public void Process()
            {
                if (this._callback != null)
                {
                    this._callback(this._result);
                }
            }
        }

        public class DialogClickHandler : AndroidJavaProxy, ICallbackHandler
        {
            DialogCallbackDelegate m_cb;
            /// <summary>
            /// Holds the button choice from the last onClicked until Process passes it to the
            /// delegate.
            /// </summary>
            private bool m_isYesClicked;


            public DialogClickHandler(DialogCallbackDelegate callback) : base("com.syvolor.valletor.unity.DialogCallback")
            {
                m_cb = callback;
            }


            public bool onClicked(bool yesClicked)
            {
                // The choice is stored on this instance, and the instance itself is queued with
                // PushCallback, so Process later reads this field.
                m_isYesClicked = yesClicked;

                MyDebug.Log("DialogHandler::onClicked " + yesClicked.ToString());

                SdkService.Instance.PushCallback(this);

                // The Java side receives true for every click.
                return true;
            }

            public void Process()
            {
                if (this.m_cb != null)
                {
                    m_cb.Invoke(this.m_isYesClicked);
                }
            }
        }

        public class PermissionHandler : AndroidJavaProxy, ICallbackHandler
        {
            private PermissionCallbackDelegate _callback;

            /// <summary>
            /// Both flags are filled by onResult and read by Process.
            /// </summary>
            private bool _granted;
            private bool _shouldShow;

            public PermissionHandler(PermissionCallbackDelegate callback) : base(
                "com.syvolor.valletor.unity.PermissionResult")
            {
                this._callback = callback;
            }

            public void onResult(bool granted, bool shouldShow)
            {
                this._granted = granted;
                this._shouldShow = shouldShow;

                MyDebug.Log("PermissionHandler::onResult granted: " + granted.ToString() + " shouldShow: " +
                            shouldShow.ToString());

                // The handler queues itself instead of calling the delegate here; Process later
                // passes the stored flags on.
                SdkService.Instance.PushCallback(this);
            }

            public void Process()
            {
                if (this._callback != null)
                {
                    this._callback(this._granted, this._shouldShow);
                }
            }
        }
    }
}
