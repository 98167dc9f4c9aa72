/*
 * Main menu after login. OnCreate requires a logged-in session, then shows the stored client's
 * name in upper case. Each button opens another screen. The exit button asks for confirmation,
 * then logs out through RecarguitasHelpers.Deslogearse and closes. Back is ignored, so the exit
 * button is the way to leave.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SelnoFen.Clientes.Helpers;
using SelnoFen.Clientes.ORM;
using SelnoFen.Clientes.ORM.Entities;
using Android.Views;

namespace SelnoFen.Clientes.Screens
{
    [Activity(Label = "Home", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class Home : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.Home);

            if (!RecarguitasHelpers.EstaLogeado())
                Finish();

            using DbRepository dbRepository = new DbRepository();
            // Reads the client with id 1. The using declaration disposes the repository when
            // OnCreate returns.
            Cliente cliente = dbRepository.GetClienteById(1);
            // Needs a stored client whose Nombre is not null, because ToUpper is called on it
            // directly.
            FindViewById<TextView>(Resource.Id.home_textview_clientename).Text = cliente.Nombre.ToUpper();

            FindViewById<Button>(Resource.Id.home_button_recargar).Click += delegate
            {
                StartActivity(typeof(RecargarMenu));
            };

            FindViewById<Button>(Resource.Id.home_button_recientes).Click += delegate
            {
                StartActivity(typeof(Transacciones));
            };

            FindViewById<Button>(Resource.Id.home_button_balance).Click += delegate
            {
                StartActivity(typeof(Balance));
            };

            FindViewById<Button>(Resource.Id.home_button_desglose).Click += delegate
            {
                StartActivity(typeof(DesgloseDeHoy));
            };

            FindViewById<Button>(Resource.Id.home_button_mascuenta).Click += delegate
            {
                StartActivity(typeof(MiCuenta));
            };

            FindViewById<Button>(Resource.Id.home_button_salir).Click += delegate
            {
                new AlertDialog.Builder(this)
                    .SetIcon(Resource.Drawable.ic_launcher)
                    .SetMessage("Esta seguro que quiere salir?")
                    .SetTitle("Salir")
                    .SetPositiveButton("Si", (sender, args) =>
                    {
                        // The session is cleared before Finish, so later EstaLogeado checks report
                        // logged out.
                        RecarguitasHelpers.Deslogearse();
                        Finish();
                    })
                    .SetNegativeButton("No", (sender, args) =>
                    {
                        // "No" just dismisses the dialog and leaves the menu open.
                        return;
                    })
                    .Show();
            };
        }

        /// <summary>
        /// The empty override swallows the back key.
        /// </summary>
        public override void OnBackPressed()
        {
        }
    }
}
