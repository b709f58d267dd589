/*
 * Wraps an Android Resources object: reads strings and pixel sizes by resource id, looks up an id
 * from a name, type and package, and hands out the display metrics wrapped.
 */
using GalvaNor.Android.Base;
using UnityEngine;

namespace GalvaNor.Android.Platform
{
    public class Resources : ObjectBase
    {
        public Resources(AndroidJavaObject obj) : base(obj)
        {
        }

        public string getString(int id)
        {
            return GetObject().Call<string>("getString", id);
        }

        public DisplayMetrics getDisplayMetrics()
        {
            return Wrapped.Of<DisplayMetrics>(GetObject().Call<AndroidJavaObject>("getDisplayMetrics"));
        }

        /// <summary>
        /// 0 when there is no such resource.
        /// </summary>
        public int getIdentifier(string name, string defType, string defPackage)
        {
            return GetObject().Call<int>("getIdentifier", name, defType, defPackage);
        }

        /// <summary>
        /// Gives the dimension in whole pixels at the current density; an id of 0, as getIdentifier
        /// gives for a missing name, makes Android throw Resources.NotFoundException.
        /// </summary>
        public int getDimensionPixelSize(int id)
        {
            return GetObject().Call<int>("getDimensionPixelSize", id);
        }
    }
}
