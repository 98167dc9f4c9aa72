/*
 * Lets the user change their password. The change button checks connectivity, then validates the
 * fields in order: current password present, new password present and at least four characters,
 * confirmation present, confirmation equal to the new one. It stops at the first failure with an
 * alert and moves focus to the field concerned. When all checks pass, SolicitarCambiarClave calls
 * the web service on a background thread. PresentarResultado then shows the server's description
 * on the UI thread and closes the screen.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SelnoFen.Clientes.Helpers;
using System;
using System.Threading;
using SelnoFen.Clientes.WebService;
using SelnoFen.Clientes.WebService.ResponseObjects;
using Android.Views;

namespace SelnoFen.Clientes.Screens
{
    [Activity(Label = "Home", NoHistory = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CambiarClave : Activity
    {
        /// <summary>
        /// Shown by SolicitarCambiarClave and dismissed by PresentarResultado.
        /// </summary>
        ProgressDialog progressDialog;
        /// <summary>
        /// Written on the worker thread before PresentarResultado is posted to the UI thread, so it
        /// is set by the time it is read.
        /// </summary>
        CambiarClaveResponse result;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.CambiarClave);

            FindViewById<Button>(Resource.Id.cambiarclave_button_back).Click += delegate
            {
                Finish();
            };

            FindViewById<Button>(Resource.Id.cambiarclave_button_cambiar).Click += delegate
            {
                // Connectivity is checked before validation, so an offline user sees the
                // connection alert even with empty fields.
                var device = new DeviceHelper(this);
                if (device.IsConnectedToInternet())
                {
                    var claveActual = FindViewById<EditText>(Resource.Id.cambiarclave_textbox_clave).Text;
                    var nuevaClave = FindViewById<EditText>(Resource.Id.cambiarclave_textbox_nuevaclave).Text;
                    var confirmarClave = FindViewById<EditText>(Resource.Id.cambiarclave_textbox_confirmarclave).Text;

                    // IsNullOrEmpty rejects only null or "", so a value made of spaces passes and
                    // is sent as typed.
                    if (string.IsNullOrEmpty(claveActual))
                    {
                        new AlertDialog.Builder(this)
                                    .SetIcon(Resource.Drawable.ic_launcher)
                                    .SetTitle("Cambiar Clave")
                                    .SetMessage("Debe ingresar la clave actual")
                                    .SetCancelable(false)
                                    .SetPositiveButton("Aceptar", (s, args) =>
                                    {
                                        // This return only ends the button callback; the click
                                        // handler itself exits through the return after the focus
                                        // change.
                                        return;
                                    })
                                    .Show();

                        // Show() does not block, so focus moves while the alert is still open.
                        FindViewById<EditText>(Resource.Id.cambiarclave_textbox_clave).RequestFocus();
                        return;
                    }

                    if (string.IsNullOrEmpty(nuevaClave))
                    {
                        new AlertDialog.Builder(this)
                                    .SetIcon(Resource.Drawable.ic_launcher)
                                    .SetTitle("Cambiar Clave")
                                    .SetMessage("Debe ingresar la nueva clave")
                                    .SetCancelable(false)
                                    .SetPositiveButton("Aceptar", (s, args) =>
                                    {
                                        return;
                                    })
                                    .Show();
                            
                        FindViewById<EditText>(Resource.Id.cambiarclave_textbox_nuevaclave).RequestFocus();
                        return;

                    }

                    // Checks length only. For example, "abc" (3) is rejected and "abcd" (4)
                    // passes, whatever the characters are.
                    if (nuevaClave.Length < 4)
                    {
                        new AlertDialog.Builder(this)
                                    .SetIcon(Resource.Drawable.ic_launcher)
                                    .SetTitle("Cambiar Clave")
                                    .SetMessage("La nueva clave debe tener al menos 4 letras")
                                    .SetCancelable(false)
                                    .SetPositiveButton("Aceptar", (s, args) =>
                                    {
                                        return;
                                    })
                                    .Show();

                        // Clears both new-password fields so the pair is typed again; the current
                        // password is kept.
                        FindViewById<EditText>(Resource.Id.cambiarclave_textbox_nuevaclave).Text = string.Empty;
                        FindViewById<EditText>(Resource.Id.cambiarclave_textbox_confirmarclave).Text = string.Empty;
                        FindViewById<EditText>(Resource.Id.cambiarclave_textbox_nuevaclave).RequestFocus();
                        return;
                    }

                    if (string.IsNullOrEmpty(confirmarClave))
                    {
                        
                        new AlertDialog.Builder(this)
                                    .SetIcon(Resource.Drawable.ic_launcher)
                                    .SetTitle("Cambiar Clave")
                                    .SetMessage("Debe confirmar la nueva clave")
                                    .SetCancelable(false)
                                    .SetPositiveButton("Aceptar", (s, args) =>
                                    {
                                        return;
                                    })
                                    .Show();

                        FindViewById<EditText>(Resource.Id.cambiarclave_textbox_confirmarclave).RequestFocus();
                        return;
                    }

                    // string.Equals is ordinal and case-sensitive, so "Abcd" and "abcd" count as
                    // different.
                    if (!nuevaClave.Equals(confirmarClave))
                    {
                        new AlertDialog.Builder(this)
                                    .SetIcon(Resource.Drawable.ic_launcher)
                                    .SetTitle("Cambiar Clave")
                                    .SetMessage("La nueva clave y la confirmación no son las mismas")
                                    .SetCancelable(false)
                                    .SetPositiveButton("Aceptar", (s, args) =>
                                    {
                                        return;
                                    })
                                    .Show();

                        // Same reset as the short-password case: both new fields are emptied and
                        // focus returns to the first one.
                        FindViewById<EditText>(Resource.Id.cambiarclave_textbox_nuevaclave).Text = string.Empty;
                        FindViewById<EditText>(Resource.Id.cambiarclave_textbox_confirmarclave).Text = string.Empty;
                        FindViewById<EditText>(Resource.Id.cambiarclave_textbox_nuevaclave).RequestFocus();
                        return;
                    }

                    // The confirmation is passed along with the new password even though the two
                    // were just found equal.
                    SolicitarCambiarClave(claveActual, nuevaClave, confirmarClave);
                    
                }
                else
                    new AlertDialog.Builder(this)
                        .SetIcon(Resource.Drawable.ic_launcher)
                        .SetMessage("Verifique su conexión a internet")
                        .SetTitle("CONEXION")
                        .SetPositiveButton("Aceptar", (sender, args) =>
                        {
                            // When offline, the alert just closes and the screen stays open for
                            // another try.
                            return;
                        })
                        .Show();
            };
        }

        private void SolicitarCambiarClave(string claveActual, string nuevaClave, string confirmarClave)
        {
            progressDialog = ProgressDialog.Show(this, string.Empty, "Cargando...");
            new Thread(new ThreadStart(() =>
            {
                // The three strings are captured by the lambda, so the worker thread uses the
                // values read at click time.
                result = (new RecargasWebService()).CambiarClave(claveActual, nuevaClave, confirmarClave);
                RunOnUiThread(PresentarResultado);
            })).Start();
        }

        private void PresentarResultado()
        {
            progressDialog.Dismiss();
            // Codigo 99 counts as success here and gets the success icon; any other code gets the
            // plain icon. Both branches show result.Descripcion and close the screen on Aceptar.
            if (result.Codigo == 99)
            {
                new AlertDialog.Builder(this)
                                .SetIcon(Resource.Drawable.ic_launcher_success)
                                .SetTitle("Cambiar Clave")
                                .SetMessage(result.Descripcion)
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
                                .SetTitle("Cambiar Clave")
                                .SetMessage(result.Descripcion)
                                .SetCancelable(false)
                                .SetPositiveButton("Aceptar", (s, args) =>
                                {
                                    Finish();
                                })
                                .Show();
            }
        }


        /// <summary>
        /// Back closes the screen. With NoHistory it is not kept in the back stack either way.
        /// </summary>
        public override void OnBackPressed()
        {
            Finish();
        }
    }
}
