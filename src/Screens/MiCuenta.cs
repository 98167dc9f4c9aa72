/*
 * Account submenu that holds no data of its own. One button opens MisPorcientos, another opens
 * CambiarClave, and a third closes the screen, as Back does. Because the activity is NoHistory,
 * opening either subscreen removes it from the back stack.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;

namespace SelnoFen.Clientes.Screens
{
    [Activity(Label = "Home", NoHistory = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MiCuenta : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.MiCuenta);

            FindViewById<Button>(Resource.Id.home_button_porcientos).Click += delegate
            {
                StartActivity(typeof(MisPorcientos));
            };

            FindViewById<Button>(Resource.Id.cambiarclave_button_cambiar).Click += delegate
            {
                StartActivity(typeof(CambiarClave));
            };

            FindViewById<Button>(Resource.Id.home_button_salir).Click += delegate
            {
                Finish();
            };
        }

        public override void OnBackPressed()
        {
            Finish();
        }
    }
}
