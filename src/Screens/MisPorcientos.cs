/*
 * Shows a percentages text returned by SolicitarMisPorcientos. OnCreate checks connectivity; if
 * connected, the request runs on a background thread behind a progress dialog. PresentarPorcientos
 * then runs on the UI thread to dismiss the dialog, fill the text and reveal the back button. If
 * offline, acknowledging the alert closes the screen.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SelnoFen.Clientes.Helpers;
using SelnoFen.Clientes.WebService;
using SelnoFen.Clientes.WebService.ResponseObjects;
using System.Threading;
using Android.Views;

namespace SelnoFen.Clientes.Screens
{
    [Activity(Label = "Home", NoHistory = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MisPorcientos : Activity
    {
        /// <summary>
        /// Created in SolicitandoMisPorcientos and dismissed in PresentarPorcientos.
        /// </summary>
        ProgressDialog progressDialog;
        /// <summary>
        /// Set by the worker thread before PresentarPorcientos is posted, so it is filled when
        /// read.
        /// </summary>
        MisPorcientosResponse result;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.MisPorcientos);

            FindViewById<Button>(Resource.Id.balance_button_back).Click += delegate
            {
                Finish();
            };

            var device = new DeviceHelper(this);
            if (device.IsConnectedToInternet())
                SolicitandoMisPorcientos();
            else
                new AlertDialog.Builder(this)
                    .SetIcon(Resource.Drawable.ic_launcher)
                    .SetMessage("Verifique su conexión a internet")
                    .SetTitle("CONEXION")
                    .SetPositiveButton("Aceptar", (sender, args) =>
                    {
                        Finish();
                    })
                    .Show();
        }

        private void SolicitandoMisPorcientos()
        {
            progressDialog = ProgressDialog.Show(this, string.Empty, "Cargando...");
            new Thread(new ThreadStart(() =>
            {
                result = (new RecargasWebService()).SolicitarMisPorcientos();
                RunOnUiThread(PresentarPorcientos);
            })).Start();
        }

        private void PresentarPorcientos()
        {
            progressDialog.Dismiss();
            // Writes the server's text as returned, with no extra formatting.
            FindViewById<TextView>(Resource.Id.porcientos_textview_resultado).Text = result.Porcientos;
            FindViewById<Button>(Resource.Id.balance_button_back).Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Back closes the screen; NoHistory also keeps it out of the back stack.
        /// </summary>
        public override void OnBackPressed()
        {
            Finish();
        }
    }
}
