// Stand-in for Android.Content: Context, Intent, shared preferences (in memory for the phone's life)
// and the dialog click arguments, as the app in src/ calls them.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Net;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0
    }

    public class ContentResolver
    {
    }

    public class Context
    {
        public const string ConnectivityService = "connectivity";

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        /// <summary>
        /// The mode is ignored, and each call returns a new object over the phone's in-memory
        /// store.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return new SharedPreferences(name);
        }

        /// <summary>
        /// Only the connectivity service is known to this stub; any other name gives null.
        /// </summary>
        public object GetSystemService(string name)
        {
            return name == ConnectivityService ? new ConnectivityManager() : null;
        }
    }

    public class Intent
    {
        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        /// <summary>
        /// The context is ignored and only the type is kept, where Android takes the package from
        /// the context.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        internal Type Component { get; }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name)
        {
            return extras.TryGetValue(name, out var value) ? value as string : null;
        }

        public int GetIntExtra(string name, int defaultValue)
        {
            return extras.TryGetValue(name, out var value) && value is int number ? number : defaultValue;
        }
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        void Apply();
    }

    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string name;
        readonly Dictionary<string, string> pending = new Dictionary<string, string>();

        internal SharedPreferences(string name)
        {
            this.name = name;
        }

        public string GetString(string key, string defValue)
        {
            lock (Phone.Preferences)
            {
                return Phone.Preferences.TryGetValue(name, out var values) && values.TryGetValue(key, out var value) ? value : defValue;
            }
        }

        /// <summary>
        /// Edit gives back this same object, so every edit made through it shares one set of
        /// pending values.
        /// </summary>
        public ISharedPreferencesEditor Edit()
        {
            return this;
        }

        public ISharedPreferencesEditor PutString(string key, string value)
        {
            pending[key] = value;
            return this;
        }

        public void Apply()
        {
            lock (Phone.Preferences)
            {
                if (!Phone.Preferences.TryGetValue(name, out var values))
                    Phone.Preferences[name] = values = new Dictionary<string, string>();
                foreach (var entry in pending)
                    values[entry.Key] = entry.Value;
            }
            pending.Clear();
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Portrait = 1
    }
}
