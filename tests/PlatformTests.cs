using System.Collections.Generic;
using System.IO;
using GalvaNor.Android;
using GalvaNor.Common;
using GalvaNor.Common.Interface;
using com.unity3d.player;
using UnityEngine;
using Xunit;

namespace GalvaNor.Tests
{
    public class PlatformTests : Phone
    {
        /// <summary>
        /// The same static instance serves every test, and Permissions casts it to
        /// AndroidPlatformManager.
        /// </summary>
        private readonly IPlatformManager platform = PlatformManager.Instance;

        [Fact]
        public void AppInfo()
        {
            phone.packageName = "org.test.app";
            phone.label = "Test App";
            phone.versionCode = 42;
            phone.versionName = "4.2";

            Assert.Equal("org.test.app", platform.getPackageName());
            Assert.Equal("Test App", platform.getAppName());
            Assert.Equal("4.2", platform.getAppVersionName());
            Assert.Equal(42, platform.getAppVersionCode());
        }

        [Fact]
        public void Screen()
        {
            phone.widthPixels = 720;
            phone.heightPixels = 1280;
            phone.rotation = 1;
            phone.statusBarHeight = 48;
            phone.notch = true;
            Vector2 size = new Vector2();

            Assert.True(platform.getScreenSize(ref size));
            Assert.Equal(new Vector2(720, 1280), size);
            // The rotation value comes back unchanged, so rotation 1 gives 1.
            Assert.Equal(1, platform.getOrientation());
            // Cutout mode 0 does not count as extending the screen, while modes 1 and 3 do.
            Assert.False(platform.isExtendScreen());
            phone.layoutInDisplayCutoutMode = 1;
            Assert.True(platform.isExtendScreen());
            phone.layoutInDisplayCutoutMode = 3;
            Assert.True(platform.isExtendScreen());
            Assert.Equal(48, platform.getStatusBarHeight());
            Assert.True(platform.isNotchScreen());

            phone.statusBarHeight = 0;
            phone.notch = false;
            // The test expects the first status bar height and notch answers to stay, even after
            // the phone changes to 0 and no notch.
            Assert.Equal(48, platform.getStatusBarHeight());
            Assert.True(platform.isNotchScreen());
        }

        [Fact]
        public void Network()
        {
            Assert.True(platform.isNetworkConnected());
            phone.online = false;
            Assert.False(platform.isNetworkConnected());
        }

        [Fact]
        public void DialogsAnswerOnTheGamesThread()
        {
            List<bool> clicks = new List<bool>();

            platform.showAlertDialog("Quit?", "Leave the game", "Yes", "No", clicks.Add);
            // The alert's answer is held until Update, so nothing has arrived yet.
            Assert.Empty(clicks);
            SdkService.Instance.Update();
            Assert.Equal(new[] { true }, clicks);

            sdk.clickYes = false;
            // With clickYes false, both the alert and the message dialog answer false, delivered
            // in request order by one Update.
            platform.showAlertDialog("Quit?", "Leave the game", "Yes", "No", clicks.Add);
            platform.showMessageDialog("Notice", "Saved", "OK", clicks.Add);
            SdkService.Instance.Update();
            Assert.Equal(new[] { true, false, false }, clicks);

            platform.showContactDialog();
            Assert.True(sdk.contactShown);
            Assert.True(platform.isContactButtonVisible());
            sdk.contactButtonVisible = false;
            Assert.False(platform.isContactButtonVisible());
        }

        [Fact]
        public void Permissions()
        {
            AndroidPlatformManager android = (AndroidPlatformManager)platform;
            List<string> answers = new List<string>();

            Assert.False(android.checkPermission("android.permission.CAMERA"));
            android.requestPermission("android.permission.CAMERA", (granted, shouldShow) => answers.Add(granted + " " + shouldShow));
            sdk.grantRequests = false;
            android.requestPermission("android.permission.RECORD_AUDIO", (granted, shouldShow) => answers.Add(granted + " " + shouldShow));
            SdkService.Instance.Update();

            Assert.Equal(new[] { "True False", "False True" }, answers);
            // Only the granted permission counts afterwards.
            Assert.True(android.checkPermission("android.permission.CAMERA"));
            Assert.False(android.checkPermission("android.permission.RECORD_AUDIO"));
            android.openAppSettings();
            Assert.True(sdk.settingsOpened);
        }

        [Fact]
        public void SdkLife()
        {
            Assert.True(platform.enableSdkService());
            sdk.serviceEnabled = false;
            Assert.False(platform.enableSdkService());
            platform.onGameLoaded();
            Assert.True(sdk.gameLoaded);
            Assert.True(platform.isAdInitialized());
            sdk.adInitialized = false;
            Assert.False(platform.isAdInitialized());
            // exitGame reports true and finishes the current activity.
            Assert.True(platform.exitGame());
            Assert.True(phone.finished);

            string image = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
            File.WriteAllBytes(image, new byte[] { 137, 80, 78, 71 });
            sdk.galleryFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The image is copied into the gallery folder under the title plus the source file's
            // extension, so "Victory" becomes "Victory.png".
            platform.saveImageToGallery(image, "Victory");
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(Path.Combine(sdk.galleryFolder, "Victory.png")));
        }

        [Fact]
        public void NoCurrentActivity()
        {
            // With no current activity, the test expects orientation -1 and false for the network
            // and extend-screen checks, with no exception.
            UnityPlayer.currentActivity = null;

            Assert.Equal(-1, platform.getOrientation());
            Assert.False(platform.isNetworkConnected());
            Assert.False(platform.isExtendScreen());
        }
    }
}
