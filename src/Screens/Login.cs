/*
 * Login screen with two actions: a connection test and sign-in. Each one checks connectivity,
 * shows a progress dialog, and calls RecargasWebService on a background thread. The boolean reply
 * goes into a field, and a result method posted to the UI thread dismisses the dialog and reports
 * the outcome. A successful sign-in opens Home, and NoHistory keeps Login out of the back stack
 * behind it.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using SelnoFen.Clientes.Helpers;
using SelnoFen.Clientes.WebService;
using Android.Views;
namespace SelnoFen.Clientes.Screens
{
    [Activity(Label = "Login", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, NoHistory = true, WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class Login : Activity
    {
        /// <summary>
        /// Shared by both requests. Each result method dismisses the dialog its own request
        /// created.
        /// </summary>
        ProgressDialog progressDialog;
        /// <summary>
        /// Written by the worker thread in ProbarConexion and read in ProbarConexionResult.
        /// </summary>
        Boolean probarConexion;
        /// <summary>
        /// Written in ActivandoCliente and read in VerificarActivacion. False leads to the
        /// invalid-credentials alert.
        /// </summary>
        Boolean logeado;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.Login);
			
            // The connection test does not need the user or password fields.
            FindViewById<Button>(Resource.Id.login_button_probarconexion).Click += delegate
            {
                var device = new DeviceHelper(this);
                if (device.IsConnectedToInternet())
                    ProbarConexion();
                else
                    new AlertDialog.Builder(this)
                        .SetIcon(Resource.Drawable.ic_launcher)
                        .SetMessage("Verifique su conexión a internet")
                        .SetTitle("CONEXION")
                        .SetPositiveButton("Aceptar", (sender, args) =>
                        {
                            return;
                        })
                        .Show();
            };

            FindViewById<Button>(Resource.Id.login_button_entrar).Click += delegate
            {
                var usuario = FindViewById<EditText>(Resource.Id.login_textbox_user).Text;
                // The password is sent trimmed. The user name is trimmed only for the emptiness
                // check and sent as typed, so " user1 " passes and keeps its spaces.
                var clave = FindViewById<EditText>(Resource.Id.login_textbox_password).Text.Trim();

                // For example, "   " trims to length 0 and is rejected with focus on the user
                // field.
                if (usuario.Trim().Length == 0)
                {
                    new AlertDialog.Builder(this)
                                    .SetIcon(Resource.Drawable.ic_launcher)
                                    .SetTitle("Entrar")
                                    .SetMessage("Debe ingresar el usuario")
                                    .SetCancelable(false)
                                    .SetPositiveButton("Aceptar", (s, args) =>
                                    {
                                        return;
                                    })
                                    .Show();
                    FindViewById<EditText>(Resource.Id.login_textbox_user).RequestFocus();
                    return;
                }


                // Rejects an empty or spaces-only password, since clave was trimmed when read.
                if (clave.Trim().Length == 0)
                {
                    new AlertDialog.Builder(this)
                                    .SetIcon(Resource.Drawable.ic_launcher)
                                    .SetTitle("Entrar")
                                    .SetMessage("Debe ingresar la clave")
                                    .SetCancelable(false)
                                    .SetPositiveButton("Aceptar", (s, args) =>
                                    {
                                        return;
                                    })
                                    .Show();
                    FindViewById<EditText>(Resource.Id.login_textbox_password).RequestFocus();
                    return;
                }

                // Here validation runs before the connectivity check, so empty fields are reported
                // even when offline.
                var device = new DeviceHelper(this);
                if (device.IsConnectedToInternet())
                    ActivandoCliente(usuario, clave);
                else
                    new AlertDialog.Builder(this)
                        .SetIcon(Resource.Drawable.ic_launcher)
                        .SetMessage("Verifique su conexión a internet")
                        .SetTitle("CONEXION")
                        .SetPositiveButton("Aceptar", (sender, args) =>
                        {
                            return;
                        })
                        .Show();
            };
        }

        private void ProbarConexion()
        {
            progressDialog = ProgressDialog.Show(this, string.Empty, "Probando conexión...");
            new Thread(new ThreadStart(()=> {
                // The activity is passed in as an argument to ProbarConexion.
                probarConexion = (new RecargasWebService()).ProbarConexion(this);
                RunOnUiThread(ProbarConexionResult);
            })).Start();
        }

        private void ProbarConexionResult()
        {
            progressDialog.Dismiss();
            if (probarConexion)
            {
                new AlertDialog.Builder(this)
                                .SetIcon(Resource.Drawable.ic_launcher_success)
                                .SetTitle("Probar Conexión")
                                .SetMessage("Conexión Exitosa")
                                .SetCancelable(false)
                                .SetPositiveButton("Aceptar", (s, args) =>
                                {
                                    return;
                                })
                                .Show();
            }
            else
            {
                new AlertDialog.Builder(this)
                                .SetIcon(Resource.Drawable.ic_launcher)
                                .SetTitle("Probar Conexión")
                                .SetMessage("Error de conexión")
                                .SetCancelable(false)
                                .SetPositiveButton("Aceptar", (s, args) =>
                                {
                                    return;
                                })
                                .Show();
            }
        }

        private void ActivandoCliente(string nombreUsuario, string password)
        {
            progressDialog = ProgressDialog.Show(this, string.Empty, "Procesando...");
            new Thread(new ThreadStart(() => {
                logeado = (new RecargasWebService()).ActivarCliente(nombreUsuario, password);
                RunOnUiThread(VerificarActivacion);
            })).Start();           
        }

        private void VerificarActivacion()
        {
            progressDialog.Dismiss();
            if (logeado)
            {
                // Finish is not called; because Login is NoHistory, it is removed once Home takes
                // over.
                StartActivity(typeof(Home));
                return;
            }
            else
            {
                // Any false result shows this message, and the fields keep their text for another
                // try.
                new AlertDialog.Builder(this)
                                .SetIcon(Resource.Drawable.ic_launcher)
                                .SetTitle("Entrar")
                                .SetMessage("Usuario o clave inválido")
                                .SetCancelable(false)
                                .SetPositiveButton("Aceptar", (s, args) =>
                                {
                                    return;
                                })
                                .Show();
            }
        }

        /// <summary>
        /// Back opens a confirmation; only "Si" closes the screen.
        /// </summary>
        public override void OnBackPressed()
        {
            new AlertDialog.Builder(this)
                    .SetIcon(Resource.Drawable.ic_launcher)
                    .SetMessage("Esta seguro que quiere salir?")
                    .SetTitle("Salir")
                    .SetPositiveButton("Si", (sender, args) =>
                    {
                        Finish();
                    })
                    .SetNegativeButton("No", (sender, args) =>
                    {
                        return;
                    })
                    .Show();
        }
    }
}
