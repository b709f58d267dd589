// Plays the engine's part and a game's calls: starts SdkService, configures three ad points, shows a
// banner for a scene, an interstitial and a reward video, reads the app's info, and runs the
// engine's frames so that Java's answers arrive.
using System;
using System.Collections.Generic;
using GalvaNor;
using GalvaNor.AdMob;
using GalvaNor.Common;
using GalvaNor.Common.Interface;
using UnityEngine;
using UnityEngine.SceneManagement;

SdkService service = SdkService.Instance;
List<object> points = new List<object>();
foreach ((string name, AdType type) in new[] { ("banner", AdType.Banner), ("interstitial", AdType.Interstitial), ("reward", AdType.RewardVideo) })
{
    points.Add(new Dictionary<string, object> { { "name", name }, { "type", (long)type }, { "spaceID", "space-" + name } });
}
AdManager.Instance.init(null, new Dictionary<string, object> { { "spaceids", points } }, new Dictionary<string, object> { { "ratio", 100L }, { "strategy", new List<object>() } });

AdManager.Instance.registerBannerAd("Menu", AdPosition.BottomCenter);
SceneManager.LoadScene("Menu");
AdManager.Instance.showInterstitial(result => Console.WriteLine("Game: interstitial answered " + result));
AdManager.Instance.showRewardVideoAd(rewarded => Console.WriteLine("Game: reward video rewarded " + rewarded));

IPlatformManager platform = PlatformManager.Instance;
Vector2 size = new Vector2();
platform.getScreenSize(ref size);
Console.WriteLine("Game: " + platform.getAppName() + " " + platform.getAppVersionName() + " (" + platform.getAppVersionCode() + "), screen " + size.x + "x" + size.y);

for (int frame = 1; frame <= 2; frame++)
{
    Console.WriteLine("Engine: frame " + frame);
    service.Update();
}
