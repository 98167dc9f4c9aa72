/*
 * Shows one recarga passed in through intent extras and lets the user cancel it on the service.
 * Pressing Anular checks connectivity, then AnularRecargaConfirmada shows a progress dialog and
 * calls RecargasWebService.AnularRecarga on a worker thread. The worker stores the reply in result
 * and posts ResultadoAnularRecarga to the UI thread, which dismisses the dialog and shows the
 * service message. Each dialog's Aceptar and the Cancelar button close the screen, and NoHistory
 * keeps it out of the back stack.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelnoFen.Clientes.WebService;

namespace SelnoFen.Clientes
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateAlwaysVisible, NoHistory = true, Label = "AnularRecarga")]
    public class AnularRecarga : Activity
    {
        /// <summary>
        /// Created by AnularRecargaConfirmada and dismissed by ResultadoAnularRecarga, so the
        /// second must not run without the first.
        /// </summary>
        private ProgressDialog progressDialog;
        /// <summary>
        /// Written on the worker thread before ResultadoAnularRecarga is posted, which is its only
        /// reader.
        /// </summary>
        private WebService.ResponseObjects.AnularRecargaResponse result;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(Android.Views.WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.AnularRecarga);

            var telefonica = Intent.GetStringExtra("telefonica");
            var telefono = Intent.GetStringExtra("telefono");
            var monto = Intent.GetStringExtra("monto");
            var hora = Intent.GetStringExtra("hora");
            // A missing "id" extra yields 0, which is still sent to the service if the user
            // confirms.
            var recargaId = Intent.GetIntExtra("id", 0);

            var btnCancelar = FindViewById<Button>(Resource.Id.btnCancelar);
            var btnAnular = FindViewById<Button>(Resource.Id.btnAnular);
            btnCancelar.Click += (sender, e) => { Finish(); };
            btnAnular.Click += (sender, args) =>
            {

                var deviceHelper = new Helpers.DeviceHelper(this);
                // When offline no request is made, and the alert's Aceptar closes the screen
                // rather than allowing a retry.
                if (deviceHelper.IsConnectedToInternet())
                {

                    AnularRecargaConfirmada(recargaId);
                }
                else
                {
                  
                        new AlertDialog.Builder(this)
                            .SetIcon(Resource.Drawable.iconalert)
                            .SetMessage("Verifique su conexión a internet")
                            .SetTitle("CONEXION")
                            .SetPositiveButton("Aceptar", (sender1, args1) => { Finish(); })
                            .Show();

                    
                }
            };

            var txtTelefono = FindViewById<TextView>(Resource.Id.txtTelefono);
            var txtMonto = FindViewById<TextView>(Resource.Id.txtMonto);
            var txtHora = FindViewById<TextView>(Resource.Id.txtHora);

            txtTelefono.Text = telefono;
            // Only the amount is coalesced to an empty string; phone and time are assigned as
            // received.
            txtMonto.Text = monto ?? "";
            txtHora.Text = hora;

            var imgTelefonica = FindViewById<ImageView>(Resource.Id.imgTelefonica);

            // A null or unlisted carrier matches no case and leaves the layout's image; "altice"
            // uses the tricolor drawable.
            switch (telefonica)
            {
                case "claro":
                    imgTelefonica.SetImageResource(Resource.Drawable.claro);
                    break;
                case "altice":
                    imgTelefonica.SetImageResource(Resource.Drawable.tricolor);
                    break;

                case "viva":
                    imgTelefonica.SetImageResource(Resource.Drawable.viva);
                    break;
                case "digicel":
                    imgTelefonica.SetImageResource(Resource.Drawable.digicel);
                    break;
                case "natcom":
                    imgTelefonica.SetImageResource(Resource.Drawable.natcom);
                    break;
            }

        }

        private void AnularRecargaConfirmada(int id)
        {
            progressDialog = ProgressDialog.Show(this, string.Empty, "Procesando...");
            // The service call blocks until the reply arrives or the 30 second timeout passes, so
            // it runs off the UI thread while the dialog shows progress.
            new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                var webService = new RecargasWebService();
                result = webService.AnularRecarga(id);
                // Views and dialogs must be touched on the UI thread, so the result handler is
                // posted there.
                RunOnUiThread(ResultadoAnularRecarga);
            })).Start();
        }


        private void ResultadoAnularRecarga()
        {

            progressDialog.Dismiss();
            // Codigo 99 gets the ok icon; any other code, including the 5 the service class
            // returns on communication errors, gets the alert icon.
            new AlertDialog.Builder(this)
                .SetIcon(result.Codigo == 99 ? Resource.Drawable.iconok : Resource.Drawable.iconalert)
                .SetMessage(result.Respuesta)
                .SetTitle("Anular")
                .SetPositiveButton("Aceptar", (sender, args) => { Finish(); })
                .Show();
        }
    }
}
