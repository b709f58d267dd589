/*
 * Builds a java.io.InputStreamReader over the Java object of a wrapped InputStream.
 */
using GalvaNor.Android.Base;

namespace GalvaNor.Android.io
{
    public class InputStreamReader : ObjectBase
    {
        public InputStreamReader(InputStream i) : base("java.io.InputStreamReader", i.GetObject())
        {
        }
    }
}
