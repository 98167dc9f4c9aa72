// Stand-in for Android.App: Activity, its [Activity] attribute, AlertDialog and ProgressDialog, as the
// app in src/ calls them, run on the phone stand-in's main thread and activity stack (Phone.cs).
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// Only NoHistory is read by this stub. The label, launcher flag, export flag, orientation and
    /// soft-input mode are kept, but nothing acts on them as Android would.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    public class Activity : Context
    {
        internal readonly List<Dialog> Dialogs = new List<Dialog>();
        internal View Content;
        internal bool Finished;

        public virtual Intent Intent { get; set; }

        public LayoutInflater LayoutInflater => new LayoutInflater(this);

        internal bool NoHistory => GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true;

        /// <summary>
        /// Only OnCreate runs here, and with a null bundle. Android goes on to OnStart and
        /// OnResume.
        /// </summary>
        internal void Create()
        {
            OnCreate(null);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// This stub always returns true and leaves the window unchanged.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId)
        {
            return true;
        }

        public void SetContentView(int layoutResID)
        {
            Content = LayoutInflater.Inflate(layoutResID, null, false);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return Content?.FindViewById<T>(id);
        }

        public void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }

        public void StartActivity(Intent intent)
        {
            Phone.Start(intent);
        }

        /// <summary>
        /// The activity leaves the stack at once, its dialogs are cleared, and no pause or destroy
        /// callbacks run, unlike Android.
        /// </summary>
        public virtual void Finish()
        {
            Phone.Remove(this);
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
                action();
            else
                Looper.MainLooper.Post(action, 0);
        }
    }

    public class Dialog
    {
        internal Activity Owner;
        internal bool Cancelable = true;

        internal void Attach(Context context)
        {
            Owner = context as Activity;
            if (Owner != null && !Owner.Finished)
                Owner.Dialogs.Add(this);
        }

        public void Dismiss()
        {
            Owner?.Dialogs.Remove(this);
        }
    }

    public class AlertDialog : Dialog
    {
        internal int Icon;
        internal string Title;
        internal string Message;
        internal readonly List<(string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons =
            new List<(string, EventHandler<DialogClickEventArgs>)>();

        /// <summary>
        /// A tap on one of the dialog's buttons: the dialog closes and the button's handler runs.
        /// </summary>
        internal void Press(int index)
        {
            var button = Buttons[index];
            Dismiss();
            button.Handler?.Invoke(this, new DialogClickEventArgs());
        }

        public class Builder
        {
            readonly Context context;
            readonly AlertDialog dialog = new AlertDialog();

            public Builder(Context context)
            {
                this.context = context;
            }

            public Builder SetIcon(int iconId)
            {
                dialog.Icon = iconId;
                return this;
            }

            public Builder SetTitle(string title)
            {
                dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                dialog.Message = message;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                dialog.Cancelable = cancelable;
                return this;
            }

            /// <summary>
            /// Each call appends a button in call order, so a second positive button is added
            /// rather than replacing the first as on Android.
            /// </summary>
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons.Add((text, handler));
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons.Add((text, handler));
                return this;
            }

            public AlertDialog Show()
            {
                dialog.Attach(context);
                return dialog;
            }
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public static ProgressDialog Show(Context context, string title, string message)
        {
            var dialog = new ProgressDialog { Title = title, Message = message, Cancelable = false };
            dialog.Attach(context);
            return dialog;
        }
    }
}
