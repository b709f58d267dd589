/*
 * Holds an AndroidJavaClass handle, either built from a class name or taken ready-made.
 * GetInstance creates a new Java object by class name through its no-argument constructor.
 */
using UnityEngine;

namespace GalvaNor.Android.Base
{
    public class ClassBase
    {
        private AndroidJavaClass _javaClass;
        private string _className;

        public ClassBase(string classPath)
        {
            if (this._javaClass == null)
            {
                this._javaClass = new AndroidJavaClass(classPath);
                this._className = classPath;
            }
        }


        public ClassBase(AndroidJavaClass clazz)
        {
            this._javaClass = clazz;
        }

        public AndroidJavaClass GetClass()
        {
            return this._javaClass;
        }

        public AndroidJavaObject GetInstance()
        {
            return new AndroidJavaObject(this._className, new object[0]);
        }
    }
}
