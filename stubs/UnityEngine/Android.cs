// Stand-in for the Unity engine: Android device calls (AndroidJavaClass/AndroidJavaObject). Nothing runs on a
// device here: each call is logged and answers the default value or a new stand-in object.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; Debug.Log("AndroidJavaObject new " + className); }

        static T Answer<T>(string what)
        {
            Debug.Log("Android call " + what);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(what);
            if (typeof(T) == typeof(string)) return (T)(object)"";
            return default(T);
        }
        public void CallStatic(string method, params object[] args) { Answer<object>(className + "." + method); }
        public T Get<T>(string field) { return Answer<T>(className + "." + field); }
        public T GetStatic<T>(string field) { return Answer<T>(className + "." + field); }
        public void Set<T>(string field, T value) { Answer<object>(className + "." + field + " = " + value); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
