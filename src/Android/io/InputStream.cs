/*
 * Adopts an existing Java input stream reference so InputStreamReader can wrap it.
 */
using GalvaNor.Android.Base;
using UnityEngine;

namespace GalvaNor.Android.io
{
    public class InputStream : ObjectBase
    {
        public InputStream(AndroidJavaObject obj) : base(obj)
        {
        }
    }
}
