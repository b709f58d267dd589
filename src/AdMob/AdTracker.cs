using System.Collections.Generic;
using GalvaNor.Common;

namespace GalvaNor.AdMob
{
    /// <summary>
    /// Counts, per space id, the loads, clicks and closes of each ad, and logs each change.
    /// </summary>
    public class AdTracker
    {
        public enum AdCountKey
        {
            load_count,
            click_count,
            close_count,
        }

        private static AdTracker _instance;
        private Dictionary<string, AdType> m_types = new Dictionary<string, AdType>();
        private Dictionary<string, int> m_counts = new Dictionary<string, int>();

        public static AdTracker Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AdTracker();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Starts tracking a space id with its type.
        /// </summary>
        public void recordEvent(AdType type, string code)
        {
            m_types[code] = type;
            MyDebug.Log("AdTracker: " + code + " (" + type + ")");
        }

        /// <summary>
        /// Adds count to the space id's counter; an id not tracked yet counts with InvalidType.
        /// </summary>
        public void recordEvent(string code, AdCountKey key, int count)
        {
            AdType type;
            m_types.TryGetValue(code, out type);
            int total;
            m_counts.TryGetValue(code + "/" + key, out total);
            m_counts[code + "/" + key] = total + count;
            MyDebug.Log("AdTracker: " + code + " (" + type + ") " + key + " = " + (total + count));
        }
    }
}
