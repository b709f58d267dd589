// Stands in for the SDK's Java half, com.syvolor.valletor.SdkManager, an ad and dialog service,
// reached only through the Java bridge. It prints what a phone would show, keeps what it was told
// in public fields, and answers through the handlers it is given; its fields are those of a phone
// online with ads loaded, and tests and the example may set them.
using System;
using System.Collections.Generic;
using System.IO;
using android.app;
using UnityEngine;

namespace com.syvolor.valletor
{
    public class SdkManager
    {
        private static readonly SdkManager _instance = new SdkManager();

        public bool serviceEnabled = true;
        public bool adInitialized = true;
        public bool contactButtonVisible = true;
        public bool adReady = true;
        public bool rewardVideoReady = true;
        /// <summary>The button that every dialog answers with: yes when true.</summary>
        public bool clickYes = true;
        /// <summary>Whether requestPermission grants.</summary>
        public bool grantRequests = true;
        public HashSet<string> grantedPermissions = new HashSet<string>();
        public List<string> events = new List<string>();
        /// <summary>The ads showing, each with its position.</summary>
        public Dictionary<string, int> adsShowing = new Dictionary<string, int>();
        /// <summary>What a shown ad answers through its handler, in order.</summary>
        public string[] adAnswers = { "show" };
        public bool tutorial = false;
        public bool gameLoaded = false;
        public bool contactShown = false;
        public bool settingsOpened = false;
        public string galleryFolder = Path.Combine(Path.GetTempPath(), "sdk-gallery");

        public static SdkManager getInstance()
        {
            return _instance;
        }

        public bool enableSdkService()
        {
            return serviceEnabled;
        }

        public bool isAdInitialized()
        {
            return adInitialized;
        }

        public void moLoader()
        {
            gameLoaded = true;
        }

        public void exitGame(Activity activity)
        {
            Console.WriteLine("[phone] exit");
            activity.finished = true;
        }

        public bool hasNotch(Activity activity)
        {
            return activity.notch;
        }

        public void setTutorialState(bool enabled)
        {
            tutorial = enabled;
        }

        public void enterScene(string name)
        {
            events.Add("enterScene " + name);
        }

        public void openDialog(string name)
        {
            events.Add("openDialog " + name);
        }

        public void closeDialog(string name)
        {
            events.Add("closeDialog " + name);
        }

        public void clickButton(string name)
        {
            events.Add("clickButton " + name);
        }

        public void showAlertDialog(Activity activity, string title, string message, string yesText, string noText, AndroidJavaProxy handler)
        {
            Console.WriteLine("[phone] dialog \"" + title + "\": " + message + " [" + yesText + "] [" + noText + "]");
            handler.Invoke("onClicked", new object[] { clickYes });
        }

        public void showMessageDialog(Activity activity, string title, string message, string buttonText, AndroidJavaProxy handler)
        {
            Console.WriteLine("[phone] dialog \"" + title + "\": " + message + " [" + buttonText + "]");
            handler.Invoke("onClicked", new object[] { clickYes });
        }

        public void showContactDialog(Activity activity)
        {
            Console.WriteLine("[phone] contact dialog");
            contactShown = true;
        }

        public bool isContactButtonVisible()
        {
            return contactButtonVisible;
        }

        public bool isAdReady(string name)
        {
            return adReady;
        }

        public bool isRewardVideoAdReady()
        {
            return rewardVideoReady;
        }

        public void showAd(string name, AndroidJavaProxy handler, int position)
        {
            Console.WriteLine("[phone] ad " + name + " at position " + position);
            adsShowing[name] = position;
            foreach (string result in adAnswers)
            {
                handler?.Invoke("onResult", new object[] { result, 0 });
            }
        }

        public void hideAd(string name)
        {
            adsShowing.Remove(name);
        }

        public bool showRewardVideoAd(AndroidJavaProxy handler)
        {
            if (!rewardVideoReady)
            {
                return false;
            }
            Console.WriteLine("[phone] reward video");
            foreach (string result in new[] { "show", "reward", "close" })
            {
                handler?.Invoke("onResult", new object[] { result, 0 });
            }
            return true;
        }

        public bool checkPermission(Activity activity, string permission)
        {
            return grantedPermissions.Contains(permission);
        }

        public void requestPermission(Activity activity, string permission, AndroidJavaProxy handler)
        {
            if (grantRequests)
            {
                grantedPermissions.Add(permission);
            }
            handler.Invoke("onResult", new object[] { grantRequests, !grantRequests });
        }

        public void startAppSettings(Activity activity)
        {
            settingsOpened = true;
        }

        public void saveImageToGallery(Activity activity, string imageFullPath, string title)
        {
            Directory.CreateDirectory(galleryFolder);
            File.Copy(imageFullPath, Path.Combine(galleryFolder, title + Path.GetExtension(imageFullPath)), true);
        }
    }
}
