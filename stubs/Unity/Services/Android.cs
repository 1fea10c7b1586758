// Stand-in for the Unity engine's Android bridge (UnityEngine.AndroidJavaObject, AndroidJavaClass, AndroidJNI,
// AndroidJNIHelper, jvalue). There is no Java VM here: objects are inert, every call does nothing and every
// value read is the type's default.
using System;

namespace UnityEngine
{
    public struct jvalue
    {
        public IntPtr l;
    }

    public class AndroidJavaObject : IDisposable
    {
        internal AndroidJavaObject()
        {
        }

        public T Get<T>(string fieldName) => default;
        public IntPtr GetRawObject() => IntPtr.Zero;
        public IntPtr GetRawClass() => IntPtr.Zero;

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args) => default;
        public T GetStatic<T>(string fieldName) => default;
    }

    public static class AndroidJNI
    {
        public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
        {
        }
    }

    public static class AndroidJNIHelper
    {
        public static bool debug { get; set; }
        public static IntPtr ConvertToJNIArray(Array array) => IntPtr.Zero;
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName) => IntPtr.Zero;
    }
}
