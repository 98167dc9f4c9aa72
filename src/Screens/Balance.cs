/*
 * Loads and shows the account balance. OnCreate first checks connectivity. If connected,
 * SolicitandoEstadoDeCuentas shows a progress dialog and calls EstadoDeCuenta on a background
 * thread, storing the reply in result. PresentarEstado then runs on the UI thread to dismiss the
 * dialog and write the balance text. If offline, acknowledging the alert closes the screen.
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
    [Activity(Label = "Balance", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class Balance : Activity
    {
        /// <summary>
        /// Created in SolicitandoEstadoDeCuentas and dismissed in PresentarEstado, so
        /// PresentarEstado must only run after that request has started.
        /// </summary>
        ProgressDialog progressDialog;
        BalanceResponse result;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.Balance);

            FindViewById<Button>(Resource.Id.balance_button_back).Click += delegate
            {
                Finish();
            };

            var device = new DeviceHelper(this);
            if (device.IsConnectedToInternet())
                SolicitandoEstadoDeCuentas();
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

        private void SolicitandoEstadoDeCuentas()
        {
            progressDialog = ProgressDialog.Show(this, string.Empty, "Cargando...");
            new Thread(new ThreadStart(() =>
            {
                // The web call blocks, so it runs off the UI thread; the result field carries the
                // reply across to PresentarEstado.
                result = (new RecargasWebService()).EstadoDeCuenta();
                // RunOnUiThread is used because Android views may only be changed on the UI
                // thread.
                RunOnUiThread(PresentarEstado);
            })).Start();
        }

        private void PresentarEstado()
        {
            progressDialog.Dismiss();
            FindViewById<TextView>(Resource.Id.balance_textview_balance).Text = result.Balance;
            FindViewById<Button>(Resource.Id.balance_button_back).Visibility = ViewStates.Visible;
        }
    }
}
