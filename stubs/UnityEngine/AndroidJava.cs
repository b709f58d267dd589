// Stands in for Unity's Java bridge: a Java class name reaches the stand-in class of this assembly
// whose C# full name is that name, and its members are called by reflection.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance;
        protected const BindingFlags Fields = BindingFlags.GetField | BindingFlags.GetProperty;

        private readonly Type _type;
        private readonly object _object;

        public AndroidJavaObject(string className, params object[] args)
        {
            this._type = FindClass(className);
            this._object = Run(() => Activator.CreateInstance(this._type, Unwrap(args)));
        }

        internal AndroidJavaObject(Type type, object obj)
        {
            this._type = type;
            this._object = obj;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, BindingFlags.InvokeMethod | Members, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Result<T>(Invoke(methodName, BindingFlags.InvokeMethod | Members, args));
        }

        public T Get<T>(string fieldName)
        {
            return Result<T>(Invoke(fieldName, Fields | Members, new object[0]));
        }

        protected object Invoke(string name, BindingFlags flags, object[] args)
        {
            return Run(() => this._type.InvokeMember(name, flags, null, this._object, Unwrap(args)));
        }

        /// <summary>
        /// Runs a reflected call so that what the stand-in throws reaches the caller as it was thrown.
        /// </summary>
        internal static object Run(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// As Unity's bridge: primitives and strings come back as they are, any other Java value
        /// wrapped as an AndroidJavaObject, and other return types are refused.
        /// </summary>
        protected static T Result<T>(object result)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)(result == null || result is AndroidJavaObject ? result : new AndroidJavaObject(result.GetType(), result));
            }
            if (!typeof(T).IsPrimitive && typeof(T) != typeof(string))
            {
                throw new Exception("JNI: Unknown return type '" + typeof(T) + "'");
            }
            return (T)result;
        }

        internal static Type FindClass(string className)
        {
            Type type = typeof(AndroidJavaObject).Assembly.GetType(className);
            if (type == null)
            {
                throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
            }
            return type;
        }

        private static object[] Unwrap(object[] args)
        {
            object[] unwrapped = (object[])args.Clone();
            for (int i = 0; i < unwrapped.Length; i++)
            {
                if (unwrapped[i] is AndroidJavaObject javaObject)
                {
                    unwrapped[i] = javaObject._object;
                }
            }
            return unwrapped;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private const BindingFlags Statics = BindingFlags.Public | BindingFlags.Static;

        public AndroidJavaClass(string className) : base(FindClass(className), null)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Result<T>(Invoke(methodName, BindingFlags.InvokeMethod | Statics, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Result<T>(Invoke(fieldName, Fields | Statics, new object[0]));
        }
    }

    /// <summary>
    /// A C# object that Java calls as one of its interfaces: Invoke runs the proxy's own method of that name.
    /// </summary>
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }

        public virtual object Invoke(string methodName, object[] args)
        {
            return AndroidJavaObject.Run(() => GetType().InvokeMember(methodName,
                BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, this, args));
        }
    }
}
