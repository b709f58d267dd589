using System;
using GalvaNor.Android.Base;
using UnityEngine;

namespace GalvaNor.Android.Platform
{
    internal static class Wrapped
    {
        /// <summary>
        /// Wraps what Java answered, or gives null where Java answered null.
        /// </summary>
        internal static T Of<T>(AndroidJavaObject obj) where T : ObjectBase
        {
            return obj == null ? null : (T)Activator.CreateInstance(typeof(T), obj);
        }
    }
}
