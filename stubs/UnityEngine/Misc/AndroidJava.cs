// Stand-in for UnityEngine.AndroidJavaClass and AndroidJavaObject (engine stand-in): there is no Java VM and no vendor Java
// class; static calls answer nothing.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        internal AndroidJavaObject(string className) { this.className = className; }

        /// <summary>An object field is a blank Java object (the Unity activity, for one); any other field reads as its default.</summary>
        public T GetStatic<T>(string fieldName)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default(T);
        }
        public void CallStatic(string methodName, params object[] args) { }
        public void Dispose() { }
        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
