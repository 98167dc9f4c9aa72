// Stand-in for Android.Net, Android.Provider, Android.Util and the Android.Graphics namespaces, as
// the app in src/ calls them: the network follows the phone's online switch, android_id is the
// phone's device id, and log lines go to standard error as logcat would show them.
using System;
using Android.App;
using Android.Content;

namespace Android.Net
{
    public class ConnectivityManager
    {
        public NetworkInfo ActiveNetworkInfo => Phone.Online ? new NetworkInfo() : null;
    }

    public class NetworkInfo
    {
        public bool IsConnected => Phone.Online;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            public static string GetString(ContentResolver resolver, string name)
            {
                return name == AndroidId ? Phone.AndroidId : null;
            }
        }
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Error(string tag, string msg)
        {
            Console.Error.WriteLine("E/" + tag + ": " + msg);
            return 0;
        }

        public static int Info(string tag, string msg)
        {
            Console.Error.WriteLine("I/" + tag + ": " + msg);
            return 0;
        }
    }
}

// The app names these namespaces in using lines only.
namespace Android.Graphics
{
    public class Color
    {
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
    }
}
