// Stand-in for the phone itself, under the Android API stand-in: the app's activity stack, the
// launcher, the network switch, the device id, shared preferences and a crash on the main thread.
// Only the driver (stubs/Device) reaches it; the app reaches it through the Android members.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Util;

namespace Android.App
{
    internal static class Phone
    {
        internal static readonly List<Activity> Stack = new List<Activity>();
        internal static readonly Dictionary<string, Dictionary<string, string>> Preferences =
            new Dictionary<string, Dictionary<string, string>>();
        internal static volatile bool Online = true;
        internal static string AndroidId = string.Empty;
        internal static string CrashMessage;

        internal static Activity Top => Stack.LastOrDefault();

        /// <summary>
        /// The app's icon: brings the running app to the front, or starts its launcher activity
        /// when the app is closed. The app's data folder is made first, as at install.
        /// </summary>
        internal static void Launch(Type launcher)
        {
            Looper.MainLooper.Post(() =>
            {
                if (Stack.Count > 0)
                    return;
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
                CrashMessage = null;
                Start(new Intent(null, launcher));
            }, 0);
        }

        internal static void Start(Intent intent)
        {
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            var below = Top;
            Stack.Add(activity);
            if (below != null && below.NoHistory)
                Remove(below);
            activity.Create();
        }

        internal static void Remove(Activity activity)
        {
            activity.Finished = true;
            activity.Dialogs.Clear();
            Stack.Remove(activity);
        }

        /// <summary>
        /// Back goes to a showing dialog first, which closes when it is cancelable; else to the
        /// top activity.
        /// </summary>
        internal static void Back()
        {
            Looper.MainLooper.Post(() =>
            {
                var top = Top;
                if (top == null)
                    return;
                var dialog = top.Dialogs.LastOrDefault();
                if (dialog == null)
                    top.OnBackPressed();
                else if (dialog.Cancelable)
                    dialog.Dismiss();
            }, 0);
        }

        internal static void Crash(Exception e)
        {
            Log.Error("AndroidRuntime", "FATAL EXCEPTION: main " + e);
            CrashMessage = e.Message;
            foreach (var activity in Stack.ToList())
                Remove(activity);
            Looper.MainLooper.Clear();
        }

        internal static bool ProgressShowing()
        {
            return Stack.Any(activity => activity.Dialogs.Any(dialog => dialog is ProgressDialog));
        }

        /// <summary>
        /// A new phone: no app running, no preferences, online, with the given device id.
        /// </summary>
        internal static void Reset(string androidId)
        {
            Looper.MainLooper.Post(() =>
            {
                foreach (var activity in Stack.ToList())
                    Remove(activity);
                lock (Preferences)
                    Preferences.Clear();
                Online = true;
                AndroidId = androidId;
                CrashMessage = null;
            }, 0);
        }
    }
}
