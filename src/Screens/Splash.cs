/*
 * Shows the splash layout for 1.5 seconds, then opens Home when a stored client is found and Login
 * otherwise, and finishes itself. The check runs inside the delayed callback on the main looper,
 * so it happens after the layout is shown.
 */
using Android.App;
using Android.OS;
using SelnoFen.Clientes.Helpers;
using System;

namespace SelnoFen.Clientes.Screens
{
    [Activity(MainLauncher = true, NoHistory = true, Label = "Recargas", Exported = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class Splash : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.splash);

            try
            {
                // The try covers only the posting of the callback; code inside the callback runs
                // later, outside this try block.
                new Handler(Looper.MainLooper).PostDelayed(() =>
                {
                    if (RecarguitasHelpers.EstaLogeado())
                        StartActivity(typeof(SelnoFen.Clientes.Screens.Home));
                    else
                        StartActivity(typeof(SelnoFen.Clientes.Screens.Login));

                    Finish();
                }, 1500);
            }
            catch (Exception ex)
            {
                SelnoFen.Clientes.Helpers.Logger.LogException(ex, null);
                Android.Util.Log.Error("SPLASH", ex.ToString());

                RunOnUiThread(() =>
                {
                    new Android.App.AlertDialog.Builder(this)
                        .SetTitle("Error")
                        .SetMessage(ex.Message)
                        .SetCancelable(false)
                        .SetPositiveButton("Cerrar", (s, e) => Finish())
                        .Show();
                });
            }
        }
    }
}
