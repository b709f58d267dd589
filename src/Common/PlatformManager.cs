using GalvaNor.Android;
using GalvaNor.Common.Interface;

namespace GalvaNor.Common
{
    /// <summary>
    /// The phone platform that games call, made on first use.
    /// </summary>
    public static class PlatformManager
    {
        private static IPlatformManager _instance;

        public static IPlatformManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AndroidPlatformManager();
                }
                return _instance;
            }
        }
    }
}
