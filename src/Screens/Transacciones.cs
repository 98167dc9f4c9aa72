/*
 * Lists today's recharge transactions. With connectivity, OnCreate shows a progress dialog and
 * fetches from RecargasWebService on a background thread, storing the response in a field.
 * PresentarTransacciones then runs on the UI thread, closes the dialog, reports any code other
 * than 99 in a dialog that finishes the screen, and binds the mapped rows to the list. Without
 * connectivity, only an alert is shown, and accepting it closes the screen.
 */
using Android.App;
using Android.OS;
using SelnoFen.Clientes.Helpers;
using SelnoFen.Clientes.WebService;
using SelnoFen.Clientes.WebService.ResponseObjects;
using System.Linq;
using System.Threading;
using Android.Views;
using Android.Widget;

namespace SelnoFen.Clientes.Screens
{
    [Activity(Label = "Transacciones", NoHistory = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class Transacciones : Activity
    {
        private ProgressDialog progressDialog;
        private TransaccionesResponse result;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.RequestWindowFeature(WindowFeatures.NoTitle);
            this.SetContentView(Resource.Layout.transacciones);

            var deviceHelper = new DeviceHelper(this);

            if (deviceHelper.IsConnectedToInternet())
            {
                this.SolicitandoTransacciones();
            }
            else
            {
                new AlertDialog.Builder(this)
                    .SetIcon(Resource.Drawable.Icon)
                    .SetMessage("Verifique su conexión a internet")
                    .SetTitle("CONEXION")
                    .SetPositiveButton("Aceptar", (s, @params) =>
                    {
                        this.Finish();
                    })
                    .Show();
            }
        }

        private void SolicitandoTransacciones()
        {
            this.progressDialog = Android.App.ProgressDialog.Show(this, string.Empty, "Cargando...");

            new Thread(() =>
            {
                // The web call blocks, so it runs off the UI thread; result is written here and
                // read only after RunOnUiThread hands control back.
                result = new RecargasWebService().TransaccionesHoy();
                this.RunOnUiThread(this.PresentarTransacciones);
            }).Start();
        }

        private void PresentarTransacciones()
        {
            // The progress dialog is dismissed before any branch, so it does not stay up over the
            // result.
            this.progressDialog.Dismiss();

            if (result.Codigo != 99)
            {
                new AlertDialog.Builder(this)
                                .SetIcon(Resource.Drawable.Icon)
                                .SetMessage(result.Descripcion)
                                .SetTitle("Transacciones")
                                .SetPositiveButton("Aceptar", (s, @params) =>
                                {
                                    this.Finish();
                                }).Show();
            }

            // Each web response item is copied into a Transaccion, with Secuencia becoming Id, for
            // TransaccionesCustomListAdapter.
            var transacciones = result.Recargas.Select(recarga => new Transaccion
            {
                Id = recarga.Secuencia,
                Monto = recarga.Monto,
                Telefono = recarga.Telefono,
                Telefonica = recarga.Telefonica,
                Fecha = recarga.Fecha,
                Anular = recarga.Anular
            }).ToList();

            FindViewById<ListView>(Resource.Id.transaccionesListView).Adapter = new TransaccionesCustomListAdapter(this, transacciones);
        }
    }
}
