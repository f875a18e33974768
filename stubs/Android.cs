// Stand-in for Unity's Java bridge and the Android device behind it, which can't be had here: a few device
// classes, reached by their Java names, that answer with the package that the host installs. Not Android's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected Type mClass;
        protected object mObject;

        internal AndroidJavaObject(object obj)
        {
            mObject = obj;
            mClass = obj == null ? null : obj.GetType();
        }

        public T Call<T>(string methodName, params object[] args) => Wrap<T>(mClass.GetMethod(methodName).Invoke(mObject, args));

        public T Get<T>(string fieldName) => Wrap<T>(mClass.GetField(fieldName).GetValue(mObject));

        public T GetStatic<T>(string fieldName) => Wrap<T>(mClass.GetField(fieldName).GetValue(null));

        static T Wrap<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(value);
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null)
        {
            if (AndroidDevice.sPackageName == null)
                throw new InvalidOperationException("Java classes are only there on Android");
            // Only com.unity3d.player.UnityPlayer is known; any other name throws
            // KeyNotFoundException, whereas Unity's bridge looks the class up in Java.
            mClass = AndroidDevice.sClasses[className];
        }
    }

    public static class AndroidDevice
    {
        internal static string sPackageName;
        static int sVersionCode;
        static string sVersionName;
        internal static Dictionary<string, Type> sClasses = new Dictionary<string, Type> { { "com.unity3d.player.UnityPlayer", typeof(UnityPlayer) } };

        // The host's call: this machine becomes an Android device with that package installed; a null name undoes it
        public static void Install(string packageName, int versionCode, string versionName)
        {
            sPackageName = packageName;
            sVersionCode = versionCode;
            sVersionName = versionName;
        }

        class UnityPlayer
        {
            public static Activity currentActivity = new Activity();
        }

        class Activity
        {
            public JavaString getPackageName()
            {
                return new JavaString { mValue = sPackageName };
            }

            public PackageManager getPackageManager() => new PackageManager();
        }

        class JavaString
        {
            public string mValue;

            public string toString() => mValue;
        }

        class PackageManager
        {
            public static int GET_SIGNATURES = 64;

            public PackageInfo getPackageInfo(string packageName, int flags)
            {
                // An unknown package throws ArgumentException in this stub; through Unity's
                // bridge, Java's NameNotFoundException arrives as an AndroidJavaException.
                if (packageName != sPackageName)
                    throw new ArgumentException("NameNotFoundException: " + packageName);
                return new PackageInfo { versionCode = sVersionCode, versionName = sVersionName };
            }
        }

        class PackageInfo
        {
            public int versionCode;
            public string versionName;
        }
    }
}
