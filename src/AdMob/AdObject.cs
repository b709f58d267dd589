/*
 * Holds the plain data types the ad manager stores: configured ad points, products and per-scene
 * banner entries. It also provides helpers that turn raw integers and strings from configuration
 * or the platform into the AdType and AdResult enums.
 */
using System;
using GalvaNor.Common;

namespace GalvaNor.AdMob
{
    public class AdPoint
    {
        public string name;
        public AdType type;
        public string code;
        /// <summary>
        /// Percentage from 0 to 100, compared against a random number from 0 to 99 when an ad is
        /// about to show.
        /// </summary>
        public int showRatio;
        public AdPoint()
        {
        }
    }

    public class AdProduct
    {
        public string id;
        public string name;
        public int amount;
        public int priceCount;
        public int viewCount;

        /// <summary>
        /// The parameter order (id, amount, price, name) differs from the field order, and _price
        /// is stored in priceCount; viewCount starts at zero.
        /// </summary>
        public AdProduct(string _id, int _amount, int _price, string _name)
        {
            id = _id;
            amount = _amount;
            priceCount = _price;
            name = _name;
            viewCount = 0;
        }
    }

    public static class AdUtils
    {
        public static AdType AdTypeFromInt(int value)
        {
            try
            {
                return (AdType)value;
            }
            catch (Exception)
            {
                MyDebug.LogError("转化枚举到AdType时出错，值为" + value);
                return AdType.InvalidType;
            }
        }

        /// <summary>
        /// Matches exact lowercase strings only; any other value, including null, maps to Ignored.
        /// </summary>
        public static AdResult AdResultFromString(string value)
        {
            switch (value)
            {
                case "fail":
                    return AdResult.Fail;
                case "loaded":
                    return AdResult.Loaded;
                case "show":
                    return AdResult.Show;
                case "click":
                    return AdResult.Click;
                case "reward":
                    return AdResult.Reward;
                case "close":
                    return AdResult.Close;
                default:
                    break;
            }
            return AdResult.Ignored;
        }
    }

    public class BannerAd
    {
        public string sceneName;
        public AdPosition pos;

        public BannerAd(string _sceneName, AdPosition _pos)
        {
            sceneName = _sceneName;
            pos = _pos;
        }
    }
}
