/*
 * Wraps a java.io.BufferedReader built over an InputStreamReader's Java object, forwarding
 * readLine and close to it.
 */
using GalvaNor.Android.Base;

namespace GalvaNor.Android.io
{
    public class BufferedReader : ObjectBase
    {
        public BufferedReader(InputStreamReader ir) : base("java.io.BufferedReader", ir.GetObject())
        {
        }

        public string readLine()
        {
            return GetObject().Call<string>("readLine");
        }

        public void close()
        {
            GetObject().Call("close");
        }
    }
}
