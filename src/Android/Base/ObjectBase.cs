/*
 * Base for the Java wrappers: it holds one AndroidJavaObject, either constructed from a class name
 * and arguments or adopted from an existing reference, and exposes it through GetObject.
 */
using UnityEngine;

namespace GalvaNor.Android.Base
{
    public class ObjectBase
    {
        private AndroidJavaObject _object;

        public ObjectBase(string classPath, params object[] paramList)
        {
            this._object = new AndroidJavaObject(classPath, paramList);
        }

        public ObjectBase(AndroidJavaObject obj)
        {
            this._object = obj;
        }

        public AndroidJavaObject GetObject()
        {
            return this._object;
        }
    }
}
