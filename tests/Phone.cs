using System;
using System.IO;
using System.Reflection;
using android.app;
using com.syvolor.valletor;
using com.unity3d.player;
using UnityEngine;
using Xunit;

// The library keeps static state (AdManager, PlatformManager, SdkService and the stand-ins).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalvaNor.Tests
{
    /// <summary>
    /// Each test starts on a fresh phone and SDK, in English, with no Java answer still queued.
    /// </summary>
    public abstract class Phone
    {
        protected readonly Activity phone = new Activity();
        protected readonly SdkManager sdk = SdkManager.getInstance();

        protected Phone()
        {
            UnityPlayer.currentActivity = phone;
            SdkManager fresh = new SdkManager();
            foreach (FieldInfo field in typeof(SdkManager).GetFields())
            {
                field.SetValue(sdk, field.GetValue(fresh));
            }
            Application.systemLanguage = SystemLanguage.English;
            SdkService.Instance.Update();
        }

        /// <summary>
        /// What the library logs while the action runs.
        /// </summary>
        protected static string Logs(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter logs = new StringWriter();
            Console.SetOut(logs);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return logs.ToString();
        }
    }
}
