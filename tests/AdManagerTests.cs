using System.Collections.Generic;
using GalvaNor.AdMob;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace GalvaNor.Tests
{
    public class AdManagerTests : Phone
    {
        /// <summary>
        /// Builds one ad point the way the configuration holds it. The type is an object so a test
        /// can pass the wrong kind, for example the string "1" in place of the long 1.
        /// </summary>
        private static Dictionary<string, object> Point(string name, object type, string spaceID)
        {
            return new Dictionary<string, object> { { "name", name }, { "type", type }, { "spaceID", spaceID } };
        }

        private static AdManager Configured(params Dictionary<string, object>[] points)
        {
            AdManager ads = new AdManager();
            // The points are wrapped in a List<object>, the null policy means no display ratios
            // apply, and the first argument is not used by these tests.
            ads.init(null, new Dictionary<string, object> { { "spaceids", new List<object>(points) } }, null);
            return ads;
        }

        /// <summary>
        /// The test expects a second product with an id already held to be dropped: getProduct
        /// gives back the first instance by reference, and an unknown id gives null.
        /// </summary>
        [Fact]
        public void ProductsFirstOfAnIdWins()
        {
            AdManager ads = new AdManager();
            AdProduct gems = new AdProduct("gems", 10, 99, "Gems");
            ads.addProduct(gems);
            ads.addProduct(new AdProduct("gems", 20, 199, "More gems"));

            Assert.Same(gems, ads.getProduct("gems"));
            Assert.Null(ads.getProduct("coins"));
            ads.clearAllProducts();
            Assert.Null(ads.getProduct("gems"));
        }

        [Fact]
        public void ConfigurationSkipsBadEntriesAndAppliesThePolicy()
        {
            AdManager ads = new AdManager();
            // The top-level ratio 0 applies to every type that has no strategy, and type 1 gets a
            // ratio of 100 from its strategy. That is why the log gives "top" (type 1) a ratio of
            // 100.
            Dictionary<string, object> policy = new Dictionary<string, object>
            {
                { "ratio", 0L },
                { "strategy", new List<object> { new Dictionary<string, object> { { "type", 1L }, { "ratio", 100L } } } },
            };
            string log = Logs(() => ads.init(null, new Dictionary<string, object>
            {
                { "spaceids", new List<object> { Point("top", 1L, "cfg-b"), Point("bad", "1", "cfg-x"), Point("pause", 2L, "cfg-i") } },
            }, policy));

            Assert.Contains("解析广告数据出错", log);
            Assert.Contains("广告: top 的展示比例为: 100", log);
            Assert.True(ads.isAdReady("top"));
            Assert.True(ads.isAdReady("pause"));
            Assert.False(ads.isAdReady("bad"));

            // After 1000 tries, the type 2 "pause" point at ratio 0 has never shown, while "top"
            // at 100 has.
            for (int i = 0; i < 1000; i++)
            {
                ads.showAd("top", null);
                ads.showAd("pause", null);
            }
            Assert.Equal(new[] { "top" }, sdk.adsShowing.Keys);
            // An empty policy, with no "ratio" or "strategy", is expected to log a strategy parse
            // error.
            Assert.Contains("解析广告策略出错", Logs(() => ads.init(null, null, new Dictionary<string, object>())));
        }

        [Fact]
        public void BannersFollowTheScene()
        {
            AdManager ads = Configured(Point("top", 1L, "scene-b1"), Point("second", 1L, "scene-b2"));
            ads.registerBannerAd("Menu", AdPosition.TopCenter);
            ads.registerBannerAd("Game", AdPosition.None);

            // Positions reach the SDK as numbers: TopCenter arrives as 1. The empty scene name
            // that follows leaves the Menu banner showing.
            ads.onSceneChanged("Menu");
            ads.onSceneChanged("");
            Assert.Equal(new Dictionary<string, int> { { "top", 1 } }, sdk.adsShowing);
            // A scene registered with AdPosition.None hides the banner, and so does a scene with
            // no registration, such as "Shop".
            ads.onSceneChanged("Game");
            Assert.Empty(sdk.adsShowing);
            ads.onSceneChanged("Menu");
            ads.onSceneChanged("Shop");
            Assert.Empty(sdk.adsShowing);
            ads.unregisterBannerAd("Menu");
            ads.onSceneChanged("Menu");
            Assert.Empty(sdk.adsShowing);

            SdkService service = SdkService.Instance;
            AdManager.Instance.init(null, new Dictionary<string, object> { { "spaceids", new List<object> { Point("top", 1L, "scene-b3") } } }, null);
            AdManager.Instance.registerBannerAd("Lobby", AdPosition.BottomCenter);
            // On the shared instance, SceneManager.LoadScene drives the scene change, and
            // BottomCenter arrives as 7.
            SceneManager.LoadScene("Lobby");
            Assert.Equal(7, sdk.adsShowing["top"]);
            // While UseCustomSceneEvent is true, loaded scenes are ignored and the banner stays.
            // Once it is false again, loading "Level", which has no registration, hides the
            // banner.
            AdManager.Instance.UseCustomSceneEvent = true;
            SceneManager.LoadScene("Level");
            Assert.Equal(7, sdk.adsShowing["top"]);
            AdManager.Instance.UseCustomSceneEvent = false;
            SceneManager.LoadScene("Level");
            Assert.Empty(sdk.adsShowing);
        }

        [Fact]
        public void ShowingAdsCountsAndAnswers()
        {
            AdManager ads = Configured(Point("top", 1L, "show-b"), Point("pause", 2L, "show-i"));
            List<AdResult> results = new List<AdResult>();
            sdk.adAnswers = new[] { "show", "click", "close" };

            string log = Logs(() =>
            {
                ads.showInterstitial(results.Add);
                SdkService.Instance.Update();
            });
            Assert.Equal(new[] { AdResult.Show, AdResult.Click, AdResult.Close }, results);
            // The log counts each result under the point's spaceID and type name.
            Assert.Contains("show-i (Interstitial) load_count = 1", log);
            Assert.Contains("show-i (Interstitial) click_count = 1", log);
            Assert.Contains("show-i (Interstitial) close_count = 1", log);

            // showBanner uses the type 1 point "top", and BottomLeft arrives as 6.
            ads.showBanner(AdPosition.BottomLeft, null);
            Assert.Equal(6, sdk.adsShowing["top"]);
            ads.hideBanner();
            ads.hideAd("pause");
            Assert.Empty(sdk.adsShowing);

            Assert.True(ads.isAdReady("pause"));
            Assert.False(ads.isAdReady("unknown"));
            ads.showAd("unknown", results.Add);
            // An unknown name answers Fail at once and becomes the fourth result.
            Assert.Equal(AdResult.Fail, results[3]);
            sdk.adReady = false;
            // Readiness of a known point also depends on the SDK's own answer.
            Assert.False(ads.isAdReady("pause"));
        }

        [Fact]
        public void RewardVideoAnswersOnceTheVideoRewards()
        {
            AdManager ads = Configured(Point("video", 3L, "reward-v"));
            List<bool> answers = new List<bool>();
            Assert.True(ads.isRewardVideoAdReady());
            ads.showRewardVideoAd(answers.Add);
            SdkService.Instance.Update();
            Assert.Equal(new[] { false, true, false }, answers);

            sdk.rewardVideoReady = false;
            Assert.False(ads.isRewardVideoAdReady());
            Assert.Contains("No ad is ready to play right now, please try again later!", Logs(() => ads.showRewardVideoAd(answers.Add)));
            // A manager with no type 3 point logs "No reward video ad!".
            Assert.Contains("No reward video ad!", Logs(() => new AdManager().showRewardVideoAd(answers.Add)));
            phone.online = false;
            // Switching the system language picks the Chinese offline message, and Phone sets
            // English again for the next test.
            Application.systemLanguage = SystemLanguage.ChineseSimplified;
            Assert.Contains("没有网络链接，请检查当前网络连接!", Logs(() => ads.showRewardVideoAd(answers.Add)));
            // The three failed calls each queue a false answer. None of them is delivered until
            // Update runs, which moves the count from 3 to 6.
            Assert.Equal(3, answers.Count);
            SdkService.Instance.Update();
            Assert.Equal(new[] { false, true, false, false, false, false }, answers);

            sdk.serviceEnabled = false;
            sdk.rewardVideoReady = true;
            // The test expects an unconfigured manager to report a video as ready when the SDK
            // service is disabled.
            Assert.True(new AdManager().isRewardVideoAdReady());
        }

        [Fact]
        public void GameEventsReachTheSdk()
        {
            AdManager ads = new AdManager();
            ads.setTutorialState(true);

            // Each of these game-event calls should return true and reach the SDK in the order
            // made.
            Assert.True(ads.enterScene("Level1"));
            Assert.True(ads.openDialog("Shop"));
            Assert.True(ads.closeDialog("Shop"));
            Assert.True(ads.clickButton("Buy"));
            Assert.True(sdk.tutorial);
            Assert.Equal(new[] { "enterScene Level1", "openDialog Shop", "closeDialog Shop", "clickButton Buy" }, sdk.events);
        }
    }
}
