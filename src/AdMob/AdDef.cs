/*
 * Shared ad vocabulary: the kind of ad, the outcome an ad callback reports, and where on screen an
 * ad is placed.
 */
using UnityEngine;

namespace GalvaNor.AdMob
{
    public enum AdType
    {
        InvalidType = 0,
        Banner = 1,
        Interstitial = 2,
        RewardVideo = 3,
        Native = 4,
        FullScreenVideo = 5,
        NativeBanner = 6,
        NativeInterstitial = 7,
        Splash = 8,
        NativeFloat = 9,
    }

    public enum AdResult
    {
        Ignored = 0,
        Fail = 1,
        Loaded = 2,
        Show = 3,
        Click = 4,
        Reward = 5,
        Close = 6,
    }

    public enum AdPosition
    {
        /// <summary>
        /// None sits at -1 so the nine positions keep 0 to 8 as a three-by-three grid read row by
        /// row, with value equal to row times three plus column; BottomCenter is 2*3+1 = 7.
        /// </summary>
        None = -1,

        TopLeft = 0,
        TopCenter = 1,
        TopRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        BottomLeft = 6,
        BottomCenter = 7,
        BottomRight = 8,
    }
}
