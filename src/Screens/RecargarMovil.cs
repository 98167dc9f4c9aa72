/*
 * Collects a phone number and an amount for a mobile recharge with the carrier passed in the
 * telefonica extra. OnCreate shows that carrier's logo, caps the phone field at the length the
 * validator expects, and moves focus to the amount once the field is full. Pressing recharge
 * validates the number through Validators and then the amount, shows a dialog for the first
 * problem found, and otherwise opens ConfirmarRecarga with the amount text, phone and carrier.
 * Because of NoHistory, the screen leaves the back stack once it is left.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using SelnoFen.Clientes.Helpers;
using System;

namespace SelnoFen.Clientes.Screens
{
    /// <summary>
    /// StateAlwaysVisible shows the soft keyboard as soon as the screen opens.
    /// </summary>
    [Activity(Label = "RecargarMovil", WindowSoftInputMode = SoftInput.StateAlwaysVisible, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, NoHistory = true)]
    public class RecargarMovil : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // RequestWindowFeature must run before SetContentView, because Android rejects window
            // features requested after the content is set.
            this.RequestWindowFeature(WindowFeatures.NoTitle);
            this.SetContentView(Resource.Layout.recargar_movil);

            var imagenTelefonica = FindViewById<ImageView>(Resource.Id.recargarMovilImagenTelefonica);
            // This is null when the extra is missing; then no case of the switch below matches,
            // and every phone number fails validation.
            var telefonica = Intent.GetStringExtra("telefonica");
            var telefonoEditText = FindViewById<EditText>(Resource.Id.recargarMovilTelefonoEditText);
            var montoEditText = FindViewById<EditText>(Resource.Id.recargarMovilMontoEditText);
            var cancelarButton = FindViewById<Button>(Resource.Id.recargarMovilCancelarButton);
            var recargarButton = FindViewById<Button>(Resource.Id.recargarMovilRecargarButton);

            cancelarButton.Click += (sender, e) =>
            {
                Finish();
            };

            recargarButton.Click += (sender, e) =>
            {
                var telefono = telefonoEditText.Text.Trim();
                var montoTexto = montoEditText.Text.Trim();
                // TryParse leaves monto at 0 for empty or non-numeric text, so the zero check
                // below catches those cases as well as a literal 0. For example, "abc" gives 0 and
                // shows Monto inválido.
                int.TryParse(montoTexto, out int monto);
                var hayErrores = false;

                // Only the first failing check gets a dialog; the amount is not checked while the
                // phone is invalid.
                if (!Validators.IsValidPhoneNumber(telefono, telefonica))
                {
                    new AlertDialog.Builder(this)
                             .SetIcon(Resource.Drawable.Icon)
                             .SetTitle("Validación")
                             .SetMessage("Teléfono inválido")
                             .SetCancelable(false)
                             .SetPositiveButton("Aceptar", (s, args) => { })
                             .Show();

                    hayErrores = true;
                    telefonoEditText.RequestFocus();
                }
                else if (monto == 0)
                {
                    new AlertDialog.Builder(this)
                             .SetIcon(Resource.Drawable.Icon)
                             .SetTitle("Validación")
                             .SetMessage("Monto inválido")
                             .SetCancelable(false)
                             .SetPositiveButton("Aceptar", (s, args) => { })
                             .Show();

                    hayErrores = true;
                    montoEditText.RequestFocus();
                }

                if (!hayErrores)
                {
                    var intent = new Intent(this, typeof(SelnoFen.Clientes.Screens.ConfirmarRecarga));
                    // The trimmed text is passed rather than the parsed int, so the next screen
                    // receives a string extra.
                    intent.PutExtra("monto", montoTexto);
                    intent.PutExtra("telefono", telefono);
                    intent.PutExtra("telefonica", telefonica);
                    StartActivity(intent);
                }

            };

            // Each case sets the logo, caps input length with a filter, and subscribes a
            // TextChanged handler that moves to the amount field once the cap is reached. An
            // unknown carrier gets none of these.
            switch (telefonica)
            {
                case "claro":
                    imagenTelefonica.SetImageResource(Resource.Drawable.logo_claro);
                    // The 10-character cap matches the ten digits the validator requires for this
                    // carrier, so the focus jump fires exactly when the number is complete.
                    telefonoEditText.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(10) });

                    telefonoEditText.TextChanged += (sender, e) =>
                    {
                        if (telefonoEditText.Text.Length == 10)
                        {
                            montoEditText.RequestFocus();
                        }
                    };
                    break;

                case "altice":
                    imagenTelefonica.SetImageResource(Resource.Drawable.logo_altice);
                    telefonoEditText.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(10) });

                    telefonoEditText.TextChanged += (sender, e) =>
                    {
                        if (telefonoEditText.Text.Length == 10)
                        {
                            montoEditText.RequestFocus();
                        }
                    };
                    break;

                case "viva":
                    imagenTelefonica.SetImageResource(Resource.Drawable.logo_viva);
                    telefonoEditText.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(10) });

                    telefonoEditText.TextChanged += (sender, e) =>
                    {
                        if (telefonoEditText.Text.Length == 10)
                        {
                            montoEditText.RequestFocus();
                        }
                    };
                    break;

                case "digicel":
                    // Carriers validated with the 509 prefix use an 11-character cap instead, for
                    // example 50912345678.
                    telefonoEditText.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(11) });
                    imagenTelefonica.SetImageResource(Resource.Drawable.logo_digicel);

                    telefonoEditText.TextChanged += (sender, e) =>
                    {
                        if (telefonoEditText.Text.Length == 11)
                        {
                            montoEditText.RequestFocus();
                        }
                    };
                    break;

                case "natcom":
                    imagenTelefonica.SetImageResource(Resource.Drawable.logo_natcom);
                    telefonoEditText.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(11) });

                    telefonoEditText.TextChanged += (sender, e) =>
                    {
                        if (telefonoEditText.Text.Length == 11)
                        {
                            montoEditText.RequestFocus();
                        }
                    };

                    break;


            }
        }
    }
}
