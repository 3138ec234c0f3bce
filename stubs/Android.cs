// Stand-in for the engine's Java bridge on Android (UnityEngine.AndroidJavaClass/AndroidJavaObject),
// for the package manager calls that MyAds.IsAppInstalled makes. The device has no other app
// installed; only a test's own call to Install puts a package on it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal static readonly HashSet<string> installed = new HashSet<string>();
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        /// <summary>For tests: installs a package on the stand-in device.</summary>
        public static void Install(string package) { installed.Add(package); }

        public T GetStatic<T>(string field)
        {
            if (field == "currentActivity") return (T)(object)new AndroidJavaObject("android.app.Activity");
            throw new Exception("java.lang.NoSuchFieldError: " + className + "." + field);
        }

        public T Call<T>(string method, params object[] args)
        {
            if (method == "getPackageManager") return (T)(object)new AndroidJavaObject("android.content.pm.PackageManager");
            if (method == "getLaunchIntentForPackage")
                return installed.Contains((string)args[0]) ? (T)(object)new AndroidJavaObject("android.content.Intent") : default(T);
            throw new Exception("java.lang.NoSuchMethodError: " + className + "." + method);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
