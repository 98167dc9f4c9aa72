/*
 * Confirms and submits a recharge. The "telefonica", "telefono" and "monto" extras from the
 * starting intent are displayed as a formatted phone number, a currency amount and a provider
 * logo. The recharge button checks connectivity before ProcesarRecarga calls the web service on a
 * background thread with those same three values. ResultadoRecarga then runs on the UI thread: it
 * shows a fixed success message when Codigo is 1, otherwise the server's Respuesta text, and
 * closes the screen in both cases.
 */
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SelnoFen.Clientes.Helpers;
using SelnoFen.Clientes.WebService;
using SelnoFen.Clientes.WebService.ResponseObjects;
using Android.Views;

namespace SelnoFen.Clientes.Screens
{
    [Activity(Label = "ConfirmarRecarga", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, NoHistory = true, WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class ConfirmarRecarga : Activity
    {
        ProgressDialog progressDialog;
        /// <summary>
        /// Set on the worker thread and read in ResultadoRecarga after RunOnUiThread posts it.
        /// </summary>
        RecargarMovilResponse result;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.ConfirmarRecarga);

            var telefonica_logo = FindViewById<ImageView>(Resource.Id.confirmarrecarga_logo_telefonica);
            var telefono_textview = FindViewById<TextView>(Resource.Id.confirmarrecarga_textview_telefono);
            var monto_textview = FindViewById<TextView>(Resource.Id.confirmarrecarga_textview_monto);

            // These three values are captured by the recharge click handler and passed unchanged
            // to the web service.
            var telefonica = Intent.GetStringExtra("telefonica");
            var telefono = Intent.GetStringExtra("telefono");
            var monto = Intent.GetStringExtra("monto");

            telefono_textview.Text = $"Teléfono: {Helpers.Formatters.GetPhoneNumber(telefono)}";
            // monto must be an integer string: int.Parse throws on null, empty or decimal text
            // such as "10.5". The "c" format uses the current culture, so "100" shows with the
            // device's currency symbol and decimals.
            monto_textview.Text = $"Monto: {int.Parse(monto).ToString("c")}";

            // Back leaves without submitting anything.
            FindViewById<Button>(Resource.Id.cambiarclave_button_back).Click += delegate
            {
                Finish();
            };

            FindViewById<Button>(Resource.Id.home_button_recargar).Click += delegate
            {
                var device = new DeviceHelper(this);
                if (device.IsConnectedToInternet())
                    ProcesarRecarga(telefonica, telefono, monto);
                else
                    new AlertDialog.Builder(this)
                        .SetIcon(Resource.Drawable.ic_launcher)
                        .SetMessage("Verifique su conexión a internet")
                        .SetTitle("CONEXION")
                        .SetPositiveButton("Aceptar", (sender, args) =>
                        {
                            // When offline, acknowledging the alert closes this screen, so the
                            // recharge has to be chosen again.
                            Finish();
                        })
                        .Show();
            };

            // Sets a logo only for the five listed keys; any other value, including null, leaves
            // the image the layout defines.
            switch (telefonica)
            {
                case "claro":
                    telefonica_logo.SetImageResource(Resource.Drawable.logo_claro);
                    break;
                case "altice":
                    telefonica_logo.SetImageResource(Resource.Drawable.logo_altice);
                    break;
                case "viva":
                    telefonica_logo.SetImageResource(Resource.Drawable.logo_viva);
                    break;
                case "digicel":
                    telefonica_logo.SetImageResource(Resource.Drawable.logo_digicel);
                    break;
                case "natcom":
                    telefonica_logo.SetImageResource(Resource.Drawable.logo_natcom);
                    break;
            }
        }

        private void ProcesarRecarga(string telefonica, string telefono, string monto)
        {
            progressDialog = ProgressDialog.Show(this, string.Empty, "Procesando...");
            new Thread(new ThreadStart(() =>
            {
                result = (new RecargasWebService()).ProcesarRecarga(telefonica, telefono, monto);
                RunOnUiThread(ResultadoRecarga);

            })).Start();
        }

        private void ResultadoRecarga()
        {
            progressDialog.Dismiss();
            // For example, Codigo 1 shows "Recarga realizada", and any other code shows
            // result.Respuesta as the message.
            if (result.Codigo == 1)
            {
                new AlertDialog.Builder(this)
                                .SetIcon(Resource.Drawable.ic_launcher_success)
                                .SetTitle("Recarga")
                                .SetMessage("Recarga realizada")
                                .SetCancelable(false)
                                .SetPositiveButton("Aceptar", (s, args) =>
                                {
                                    Finish();
                                })
                                .Show();
            }
            else
            {
                new AlertDialog.Builder(this)
                                .SetIcon(Resource.Drawable.ic_launcher)
                                .SetTitle("Recarga")
                                .SetMessage(result.Respuesta)
                                .SetCancelable(false)
                                .SetPositiveButton("Aceptar", (s, args) =>
                                {
                                    Finish();
                                })
                                .Show();
            }
        }
    }
}
