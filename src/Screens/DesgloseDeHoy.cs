/*
 * Shows a report text returned by SolicitarDesglose. OnCreate checks connectivity; if connected,
 * the request runs on a background thread behind a progress dialog. PresentarDesglose then runs on
 * the UI thread to dismiss the dialog, fill the text and show the back button. If offline,
 * acknowledging the alert closes the screen.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SelnoFen.Clientes.Helpers;
using System.Threading;
using SelnoFen.Clientes.WebService;
using SelnoFen.Clientes.WebService.ResponseObjects;
using Android.Views;

namespace SelnoFen.Clientes.Screens
{
    [Activity(Label = "DesgloseDeHoy", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class DesgloseDeHoy : Activity
    {
        ProgressDialog progressDialog;
        ReporteVentasResponse result;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.DesgloseDeHoy);

            // The DesgloseDeHoy layout must contain a button with this id, or the Click
            // subscription fails on null.
            FindViewById<Button>(Resource.Id.balance_button_back).Click += delegate
            {
                Finish();
            };

            var device = new DeviceHelper(this);
            if (device.IsConnectedToInternet())
                SolicitarDesglose();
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

        private void SolicitarDesglose()
        {
            progressDialog = ProgressDialog.Show(this, string.Empty, "Cargando...");
            new Thread(new ThreadStart(() =>
            {
                // Blocking call made off the UI thread; result hands the reply to
                // PresentarDesglose.
                result = (new RecargasWebService()).SolicitarDesglose();
                RunOnUiThread(PresentarDesglose);
            })).Start();
            
        }

        private void PresentarDesglose()
        {
            progressDialog.Dismiss();
            FindViewById<TextView>(Resource.Id.desglose_textview_resultado).Text = result.Resultado;
            // Sets the back button visible after loading; its earlier visibility comes from the
            // layout.
            FindViewById<Button>(Resource.Id.balance_button_back).Visibility = ViewStates.Visible;
        }
    }
}
