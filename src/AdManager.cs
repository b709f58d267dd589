/*
 * Keeps the game's advertising setup in one shared manager, reached through the Instance property.
 * init builds the list of ad points from configuration data and sets each point's show ratio. The
 * show and hide calls find a configured point by type or name and then pass the request to
 * PlatformManager. Scene changes are matched against registered banner entries to decide whether
 * the banner is shown and where. A separate product list is stored for lookup by id.
 */
using System;
using System.Collections.Generic;
using GalvaNor.AdMob;
using GalvaNor.Common;
using GalvaNor.Common.Interface;

namespace GalvaNor
{
    public class AdManager
    {
        private static AdManager _instance;
        /// <summary>
        /// Stored and returned by UseCustomSceneEvent; this class does not read it in any other
        /// way.
        /// </summary>
        private bool _isCustomSceneEvent = false;   //自定义场景切换事件

        /// <summary>
        /// Products in the order they were added; duplicates are allowed, and getProduct returns
        /// the first match.
        /// </summary>
        private List<AdProduct> m_products = new List<AdProduct>();
        /// <summary>
        /// Filled by init in the order the entries appear in the configuration; lookups by name or
        /// by type return the first match.
        /// </summary>
        private List<AdPoint> m_adPoints = new List<AdPoint>();
        /// <summary>
        /// Holds at most one entry per scene name, because registerBannerAd updates an existing
        /// entry instead of adding a second one.
        /// </summary>
        private List<BannerAd> m_banners = new List<BannerAd>();

        /// <summary>
        /// The constructor is public, so other instances can be made beside the shared one, each
        /// with its own empty lists.
        /// </summary>
        public AdManager()
        {
        }

        public bool UseCustomSceneEvent
        {
            get { return _isCustomSceneEvent; }
            set { _isCustomSceneEvent = value; }
        }

        /// <summary>
        /// Creates the shared instance on first access and returns that same object on every later
        /// access.
        /// </summary>
        public static AdManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AdManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Linear search by exact name; returns null when no point has that name.
        /// </summary>
        private AdPoint getAdPoint(string name)
        {
            foreach (AdPoint point in m_adPoints)
            {
                if (point.name == name)
                {
                    return point;
                }
            }
            return null;
        }

        /// <summary>
        /// Parses the ad points first and then the policy, because the ratios are only applied to
        /// points already in the list. Numbers must be boxed longs, the form the (long) casts
        /// expect; any other type throws and skips that entry or the rest of the policy. Example:
        /// ratio 30 with a strategy entry for RewardVideo at 80 leaves reward-video points at 80
        /// and every other point at 30.
        /// </summary>
        public void init(Dictionary<string, object> deployData, Dictionary<string, object> adData, Dictionary<string, object> policyData)
        {
            if (adData != null)
            {
                List<object> spaceIds = adData["spaceids"] as List<object>;
                if (spaceIds != null)
                {
                    foreach (object item in spaceIds)
                    {
                        Dictionary<string, object> entry = item as Dictionary<string, object>;
                        if (entry != null)
                        {
                            try
                            {
                                AdPoint point = new AdPoint();
                                point.name = (string)entry["name"];
                                point.type = AdUtils.AdTypeFromInt((int)((long)entry["type"]));
                                point.code = (string)entry["spaceID"];
                                // Default ratio when no policy is given: with 100, the check in
                                // showAd always passes.
                                point.showRatio = 100;
                                m_adPoints.Add(point);
                                // Reports each point's type and code to the tracker once per
                                // parsed entry.
                                AdTracker.Instance.recordEvent(point.type, point.code);
                                MyDebug.Log("广告: " + point.name + " 类型: " + point.type + " 广告ID: " + point.code + " 初始化OK");
                            }
                            catch (Exception e)
                            {
                                MyDebug.LogError("解析广告数据出错:" + e.ToString());
                            }
                        }
                    }
                }
            }
            if (policyData != null)
            {
                // If parsing fails partway through, any ratios already assigned stay in place.
                try
                {
                    int rate = (int)((long)policyData["ratio"]);
                    MyDebug.Log("广告的默认展示比例为: " + rate);
                    // Sets the global ratio on every point first, so the per-type strategy entries
                    // below can override it.
                    foreach (AdPoint point in m_adPoints)
                    {
                        point.showRatio = rate;
                    }
                    List<object> strategy = policyData["strategy"] as List<object>;
                    if (strategy != null)
                    {
                        foreach (object item in strategy)
                        {
                            Dictionary<string, object> entry = item as Dictionary<string, object>;
                            if (entry != null)
                            {
                                AdType adType = AdUtils.AdTypeFromInt((int)((long)entry["type"]));
                                int ratio = (int)((long)entry["ratio"]);
                                for (int k = 0; k < m_adPoints.Count; k++)
                                {
                                    AdPoint p = m_adPoints[k];
                                    if (p.type == adType)
                                    {
                                        p.showRatio = ratio;
                                        MyDebug.Log("广告: " + p.name + " 的展示比例为: " + ratio);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    MyDebug.LogError("解析广告策略出错:" + e.ToString());
                }
            }
        }

        /// <summary>
        /// If the scene is already registered, only its position changes. New entries with a null
        /// or empty name are not added. Registering AdPosition.None makes onSceneChanged hide the
        /// banner for that scene.
        /// </summary>
        public void registerBannerAd(string sceneName, AdPosition position)
        {
            foreach (BannerAd banner in m_banners)
            {
                if (banner.sceneName == sceneName)
                {
                    banner.pos = position;
                    return;
                }
            }
            if (!string.IsNullOrEmpty(sceneName))
            {
                m_banners.Add(new BannerAd(sceneName, position));
            }
        }

        /// <summary>
        /// Removes only the first entry with a matching name, which is enough because registration
        /// keeps names unique.
        /// </summary>
        public void unregisterBannerAd(string sceneName)
        {
            if (!string.IsNullOrEmpty(sceneName))
            {
                for (int i = 0; i < m_banners.Count; i++)
                {
                    if (m_banners[i].sceneName == sceneName)
                    {
                        m_banners.RemoveAt(i);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// A registered scene with a position shows the banner there. A registered scene with None,
        /// or an unregistered scene, hides it. A null or empty name changes nothing.
        /// </summary>
        public void onSceneChanged(string sceneName)
        {
            if (!string.IsNullOrEmpty(sceneName))
            {
                MyDebug.Log("当前场景为: " + sceneName);
                foreach (BannerAd banner in m_banners)
                {
                    if (banner.sceneName == sceneName)
                    {
                        if (banner.pos == AdPosition.None)
                        {
                            hideBanner();
                            return;
                        }
                        showBanner(banner.pos, null);
                        return;
                    }
                }
                hideBanner();
            }
        }

        public void setTutorialState(bool enabled)
        {
            MyDebug.Log("设置是否是新手引导状态: " + enabled);
            PlatformManager.Instance.setTutorialState(enabled);
        }

        public bool enterScene(string name)
        {
            return PlatformManager.Instance.enterScene(name);
        }

        public bool openDialog(string name)
        {
            return PlatformManager.Instance.openDialog(name);
        }

        public bool closeDialog(string name)
        {
            return PlatformManager.Instance.closeDialog(name);
        }

        public bool clickButton(string name)
        {
            return PlatformManager.Instance.clickButton(name);
        }

        /// <summary>
        /// The checks run in order: network, a configured reward-video point, then platform
        /// readiness. The first one that fails shows a dialog, and onResult(false) runs only when
        /// that dialog is confirmed. This path calls PlatformManager directly, not showAd, so no
        /// ratio roll happens and no tracker counts are recorded.
        /// </summary>
        public void showRewardVideoAd(Action<bool> onResult)
        {
            DialogCallbackDelegate onAlertOk = (bool result) =>
            {
                if (onResult != null)
                {
                    onResult(false);
                }
            };

            AdCallbackDelegate call = (AdResult result) =>
            {
                // Only Click and Reward count as earned; any other result, such as Close or Fail,
                // reports false.
                bool reward = result == AdResult.Click || result == AdResult.Reward;
                MyDebug.Log("激励视频广告可以播放了,播放结果为:" + result + " | " + reward);
                if (onResult != null)
                {
                    onResult(reward);
                }
            };

            if (!PlatformManager.Instance.isNetworkConnected())
            {
                PlatformManager.Instance.showMessageDialog(SdkService.translateText("提示"), SdkService.translateText("没有网络链接，请检查当前网络连接!"), SdkService.translateText("确定"), onAlertOk);
                return;
            }
            // A missing reward-video point blocks playback only while the SDK service reports
            // itself enabled.
            if (SdkService.Instance.isServiceEnabled() && string.IsNullOrEmpty(getAdType(AdType.RewardVideo)))
            {
                PlatformManager.Instance.showMessageDialog(SdkService.translateText("提示"), SdkService.translateText("没有激励视频广告!"), SdkService.translateText("确定"), onAlertOk);
                return;
            }
            if (!PlatformManager.Instance.isRewardVideoAdReady())
            {
                PlatformManager.Instance.showMessageDialog(SdkService.translateText("提示"), SdkService.translateText("暂时没有可播放的广告，请稍后重试!"), SdkService.translateText("确定"), onAlertOk);
                return;
            }
            PlatformManager.Instance.showRewardVideoAd(call);
        }

        public bool isRewardVideoAdReady()
        {
            if (SdkService.Instance.isServiceEnabled() && string.IsNullOrEmpty(getAdType(AdType.RewardVideo)))
            {
                MyDebug.LogWarning("没有配置激励视频广告");
                return false;
            }
            return PlatformManager.Instance.isRewardVideoAdReady();
        }

        /// <summary>
        /// Uses the first configured Banner point. If none exists, the call is logged and the
        /// callback is never invoked.
        /// </summary>
        public void showBanner(AdPosition pos, AdCallbackDelegate callback)
        {
            string name = getAdType(AdType.Banner);
            if (!string.IsNullOrEmpty(name))
            {
                showAd(name, callback, pos);
            }
            else
            {
                MyDebug.LogWarning("BANNER类型的广告未配置,无法显示!");
            }
        }

        public void hideBanner()
        {
            string name = getAdType(AdType.Banner);
            if (!string.IsNullOrEmpty(name))
            {
                hideAd(name);
            }
            else
            {
                MyDebug.LogWarning("BANNER类型的广告未配置,无法隐藏!");
            }
        }

        /// <summary>
        /// Goes through showAd, so the point's show ratio can silently skip the interstitial.
        /// </summary>
        public void showInterstitial(AdCallbackDelegate callback)
        {
            string adName = getAdType(AdType.Interstitial);
            if (!string.IsNullOrEmpty(adName))
            {
                showAd(adName, callback, AdPosition.None);
            }
            else
            {
                MyDebug.LogWarning("INTERSTITIAL类型的广告未配置,无法显示!");
            }
        }

        /// <summary>
        /// True only for a non-empty name that matches a configured point and that the platform
        /// reports as ready.
        /// </summary>
        public bool isAdReady(string name)
        {
            return !string.IsNullOrEmpty(name) && getAdPoint(name) != null && PlatformManager.Instance.isAdReady(name);
        }

        /// <summary>
        /// Returns the name, not the type, of the first point whose type matches, or null when none
        /// does.
        /// </summary>
        private string getAdType(AdType type)
        {
            for (int i = 0; i < m_adPoints.Count; i++)
            {
                if (type == m_adPoints[i].type)
                {
                    return m_adPoints[i].name;
                }
            }
            return null;
        }

        private bool isShowAd(string adName)
        {
            AdPoint p = getAdPoint(adName);
            if (p == null)
            {
                MyDebug.LogError("非配置广告点位:" + adName + "，无法展示！");
                return false;
            }
            // Next(0, 100) yields 0 to 99, so a ratio of 0 never passes, 100 always does, and each
            // step between passes one time more in a hundred.
            return p.showRatio > (new System.Random()).Next(0, 100);
        }

        /// <summary>
        /// An unconfigured name calls back Fail straight away. A non-reward point that loses the
        /// ratio roll returns without any callback. Example: with showRatio 30, Next(0, 100) must
        /// return 0 to 29 for the ad to show.
        /// </summary>
        public void showAd(string adName, AdCallbackDelegate callback, AdPosition position = AdPosition.None)
        {
            AdPoint p = getAdPoint(adName);

            // Wraps the caller's callback so clicks, rewards and closes are counted against the
            // point's code before every result is forwarded.
            AdCallbackDelegate call = (AdResult result) =>
            {
                switch (result)
                {
                    case AdResult.Click:
                    case AdResult.Reward:
                        AdTracker.Instance.recordEvent(p.code, AdTracker.AdCountKey.click_count, 1);
                        break;
                    case AdResult.Close:
                        AdTracker.Instance.recordEvent(p.code, AdTracker.AdCountKey.close_count, 1);
                        break;
                }
                if (null != callback)
                {
                    callback(result);
                }
            };

            if (p == null)
            {
                MyDebug.LogError("非配置广告点位:" + adName + "，无法展示！");
                if (callback != null)
                {
                    callback(AdResult.Fail);
                }
                return;
            }
            if (p.type != AdType.RewardVideo && p.showRatio <= (new System.Random()).Next(0, 100))
            {
                MyDebug.Log("展示广告:" + adName + ",但是没有展示!");
                return;
            }
            MyDebug.Log("可以展示广告:" + adName);
            // Load count is recorded before the platform call, so it counts requests rather than
            // successful displays.
            AdTracker.Instance.recordEvent(p.code, AdTracker.AdCountKey.load_count, 1);
            PlatformManager.Instance.showAd(adName, position, call);
        }

        /// <summary>
        /// Unlike showAd, this does not check that the name is a configured point before asking the
        /// platform to hide it.
        /// </summary>
        public void hideAd(string adName)
        {
            if (!string.IsNullOrEmpty(adName))
            {
                MyDebug.Log("可以隐藏广告:" + adName);
                PlatformManager.Instance.hideAd(adName);
            }
        }

        public void addProduct(AdProduct product)
        {
            m_products.Add(product);
        }

        public void clearAllProducts()
        {
            m_products.Clear();
        }

        public AdProduct getProduct(string product_id)
        {
            foreach (AdProduct product in m_products)
            {
                if (product.id == product_id)
                {
                    return product;
                }
            }
            return null;
        }
    }
}
