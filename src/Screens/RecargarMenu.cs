/*
 * Provider picker. Each of five logo buttons writes its key into the "telefonica" extra and starts
 * RecargarMovil through one shared intent. When offline, an alert is shown but the buttons are
 * still wired; acknowledging the alert closes the menu. Because the activity is NoHistory, the
 * menu leaves the back stack once RecargarMovil opens.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SelnoFen.Clientes.Helpers;
using Android.Views;

namespace SelnoFen.Clientes.Screens
{
    [Activity(NoHistory = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class RecargarMenu : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.RecargarMenu);

            var device = new DeviceHelper(this);
            // Show() does not block, so the setup below still runs while the alert is visible.
            if (!device.IsConnectedToInternet())
                new AlertDialog.Builder(this)
                    .SetIcon(Resource.Drawable.ic_launcher)
                    .SetMessage("Verifique su conexión a internet")
                    .SetTitle("CONEXION")
                    .SetPositiveButton("Aceptar", (sender, args) =>
                    {
                        Finish();
                    })
                    .Show();

            var logoClaro = FindViewById<ImageButton>(Resource.Id.recargarmenu_logo_claro);
            var logoAltice = FindViewById<ImageButton>(Resource.Id.recargarmenu_logo_altice);
            var logoViva = FindViewById<ImageButton>(Resource.Id.recargarmenu_logo_viva);
            var logoDigicel = FindViewById<ImageButton>(Resource.Id.recargarmenu_logo_digicel);
            var logoNatcom = FindViewById<ImageButton>(Resource.Id.recargarmenu_logo_natcom);

            // This button id is looked up in the RecargarMenu layout, which must define it.
            FindViewById<Button>(Resource.Id.cambiarclave_button_back).Click += delegate
            {
                Finish();
            };

            // One intent serves every handler. Each PutExtra replaces the previous "telefonica"
            // value, so the key sent is always the one from the logo just tapped.
            var recargarMovil = new Intent(this, typeof(RecargarMovil));

            logoClaro.Click += delegate {
                // The key written here is what ConfirmarRecarga later matches to choose the logo
                // shown.
                recargarMovil.PutExtra("telefonica","claro");
                StartActivity(recargarMovil);
            };

            logoAltice.Click += delegate {
                recargarMovil.PutExtra("telefonica", "altice");
                StartActivity(recargarMovil);
            };

            logoViva.Click += delegate {
                recargarMovil.PutExtra("telefonica", "viva");
                StartActivity(recargarMovil);
            };

            logoDigicel.Click += delegate {
                recargarMovil.PutExtra("telefonica", "digicel");
                StartActivity(recargarMovil);
            };

            logoNatcom.Click += delegate {
                recargarMovil.PutExtra("telefonica", "natcom");
                StartActivity(recargarMovil);
            };
        }
    }
}
