using System.Collections.Generic;
using GalvaNor.Common;
using GalvaNor.Common.Interface;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GalvaNor
{
    /// <summary>
    /// The plug-in's start, run by the engine: Java answers on its own thread and queues its handlers
    /// here, and Update runs them on the game's thread, in order, once a frame.
    /// </summary>
    public class SdkService : MonoBehaviour
    {
        private static SdkService _instance;

        /// <summary>
        /// English for each Chinese text that the plug-in shows.
        /// </summary>
        private static readonly Dictionary<string, string> _english = new Dictionary<string, string>
        {
            { "提示", "Notice" },
            { "确定", "OK" },
            { "没有网络链接，请检查当前网络连接!", "No network connection, please check your network!" },
            { "没有激励视频广告!", "No reward video ad!" },
            { "暂时没有可播放的广告，请稍后重试!", "No ad is ready to play right now, please try again later!" },
        };

        private readonly Queue<ICallbackHandler> _callbacks = new Queue<ICallbackHandler>();

        public static SdkService Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = new GameObject("SdkService");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<SdkService>();
                }
                return _instance;
            }
        }

        private void Awake()
        {
            SceneManager.activeSceneChanged += this.onActiveSceneChanged;
        }

        private void onActiveSceneChanged(Scene previous, Scene current)
        {
            if (!AdManager.Instance.UseCustomSceneEvent)
            {
                AdManager.Instance.onSceneChanged(current.name);
            }
        }

        public void PushCallback(ICallbackHandler handler)
        {
            lock (this._callbacks)
            {
                this._callbacks.Enqueue(handler);
            }
        }

        public void Update()
        {
            ICallbackHandler[] handlers;
            lock (this._callbacks)
            {
                handlers = this._callbacks.ToArray();
                this._callbacks.Clear();
            }
            foreach (ICallbackHandler handler in handlers)
            {
                handler.Process();
            }
        }

        public bool isServiceEnabled()
        {
            return PlatformManager.Instance.enableSdkService();
        }

        /// <summary>
        /// The text in the player's language: English unless the player's language is a Chinese one;
        /// a text with no entry stays as it is.
        /// </summary>
        public static string translateText(string text)
        {
            SystemLanguage language = Application.systemLanguage;
            string english;
            if (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified
                || language == SystemLanguage.ChineseTraditional || !_english.TryGetValue(text, out english))
            {
                return text;
            }
            return english;
        }
    }
}
