/*
 * Contract through which game code reaches the host platform: app and package details, screen
 * geometry, native dialogs, gallery saving and ad control. Dialog and ad results come back through
 * the delegates declared alongside it rather than through return values. Ad handling is keyed by
 * names, both for game events such as scenes, dialogs and buttons, and for the ads themselves.
 */
using UnityEngine;
using GalvaNor.AdMob;

namespace GalvaNor.Common.Interface
{
    public interface IPlatformManager
    {
        // properties
        bool enableSdkService();
        bool isNetworkConnected();
        string getPackageName();
        string getAppName();
        string getAppVersionName();
        int getAppVersionCode();
        bool exitGame();
        void onGameLoaded();

        // app
        void showContactDialog();
        bool isContactButtonVisible();
        /// <summary>
        /// The size comes back through the ref argument, and the bool is the call's status.
        /// </summary>
        bool getScreenSize(ref Vector2 size);
        int getOrientation();
        bool isNotchScreen();
        bool isExtendScreen();
        int getStatusBarHeight();
        void setTutorialState(bool enabled);

        // dialog
        void showAlertDialog(string title, string message, string yesText, string noText, DialogCallbackDelegate callback);
        void showMessageDialog(string title, string message, string buttonText, DialogCallbackDelegate callback);
        void saveImageToGallery(string imageFullPath, string title);

        // ads
        bool isAdInitialized();
        bool enterScene(string name);
        bool openDialog(string name);
        bool closeDialog(string name);
        bool clickButton(string name);
        bool isAdReady(string adName);
        /// <summary>
        /// The position places the ad on screen, and the callback receives each AdResult for that
        /// ad.
        /// </summary>
        void showAd(string adName, AdPosition position, AdCallbackDelegate callback);
        void hideAd(string adName);
        bool showRewardVideoAd(AdCallbackDelegate callback);
        bool isRewardVideoAdReady();
    }
}
