/*
 * Each test starts on a new phone against a new server, with the seeded account colmado (password
 * 1234, balance $1,000.00). It drives the app through E, which runs its commands in order and
 * returns only the last screen's text, and then matches that text: "== Activity ==" for the top
 * screen, "id: ViewType \"text\"" for each view, and "-- Title: Message [buttons]" for each
 * dialog. A tap is refused while a dialog shows, so most command lists start with "press Aceptar"
 * to close the previous step's dialog.
 */
using System.Diagnostics;
using Android.App;
using Android.OS;
using Android.Widget;
using Device;
using Xunit;

namespace SelnoFen.Clientes.Tests
{
    /// <summary>
    /// Each job driven from the device through the app's own screens, against the server.
    /// </summary>
    public class PantallasTests : TelefonoDePrueba
    {
        /// <summary>
        /// Opens the top-up menu, picks the carrier by the suffix of its logo's id and fills phone
        /// and amount. It then taps Recargar to reach the confirmation screen, whose confirm button
        /// also has the id home_button_recargar. It returns the screen with the result dialog.
        /// </summary>
        static string Recargar(string telefonica, string telefono, string monto)
        {
            return E("tap home_button_recargar", "tap recargarmenu_logo_" + telefonica,
                "type recargarMovilTelefonoEditText " + telefono, "type recargarMovilMontoEditText " + monto,
                "tap recargarMovilRecargarButton", "tap home_button_recargar");
        }

        [Fact]
        public void Splash_abre_Login_sin_cliente_y_Home_con_cliente()
        {
            // E waits until the phone is idle, so the stopwatch covers the whole splash; Login may
            // show no sooner than 1.5 seconds after launch.
            var reloj = Stopwatch.StartNew();
            Assert.StartsWith("== Login ==", E("launch"));
            Assert.True(reloj.ElapsedMilliseconds >= 1500);

            Assert.StartsWith("== Home ==", E("type login_textbox_user colmado", "type login_textbox_password 1234", "tap login_button_entrar"));
            // A new process: the app's statics are gone, the stored client stays.
            Telefono.Reiniciar(string.Empty);
            // Telefono.Reiniciar leaves Constants and the XDG_DATA_HOME folder alone, so the test
            // clears the client by hand, and Home must come from the client stored by the sign-in
            // above.
            Constants.Cliente = null;
            Assert.StartsWith("== Home ==", E("launch"));
        }

        [Fact]
        public void Probar_conexion_con_servidor_sin_servidor_y_sin_red()
        {
            Assert.Contains("-- Probar Conexión: Conexión Exitosa [Aceptar] (icon ic_launcher_success)", E("launch", "tap login_button_probarconexion"));
            // With the server stopped, the same tap gives a connection error and not the success
            // dialog.
            Servidor.StopAsync().Wait();
            Assert.Contains("-- Probar Conexión: Error de conexión", E("press Aceptar", "tap login_button_probarconexion"));
            // "offline" sets Phone.Online to false, and the app then shows the CONEXION dialog
            // instead of the connection-error one.
            Assert.Contains("-- CONEXION: Verifique su conexión a internet", E("press Aceptar", "offline", "tap login_button_probarconexion"));
        }

        [Fact]
        public void Entrar_pide_usuario_y_clave_rechaza_un_par_errado_y_abre_Home()
        {
            Assert.Contains("-- Entrar: Debe ingresar el usuario", E("launch", "tap login_button_entrar"));
            // The checks run in order: user, then password, then the server's check of the pair
            // (9999 fails).
            Assert.Contains("-- Entrar: Debe ingresar la clave", E("press Aceptar", "type login_textbox_user colmado", "tap login_button_entrar"));
            Assert.Contains("-- Entrar: Usuario o clave inválido", E("press Aceptar", "type login_textbox_password 9999", "tap login_button_entrar"));
            // Back on Login asks before leaving; "No" below keeps Login with the user field still
            // holding colmado.
            Assert.Contains("-- Salir: Esta seguro que quiere salir? [Si] [No]", E("press Aceptar", "back"));

            var home = E("press No", "type login_textbox_password 1234", "tap login_button_entrar");
            Assert.Contains("home_textview_clientename: TextView \"COLMADO LA ESQUINA\"", home);
        }

        [Fact]
        public void Salir_de_Home_olvida_el_cliente_y_el_siguiente_lanzamiento_muestra_Login()
        {
            Entrar();
            // Back does not leave Home; only Salir confirmed with Si closes the app.
            Assert.StartsWith("== Home ==", E("back"));
            Assert.Equal("(app closed)", E("tap home_button_salir", "press Si"));
            // Salir forgets the stored client, so this launch lands on Login, unlike the relaunch
            // in Splash_abre_Login_sin_cliente_y_Home_con_cliente.
            Assert.StartsWith("== Login ==", E("launch"));
        }

        [Fact]
        public void Recargar_claro_valida_confirma_y_baja_el_balance()
        {
            Entrar();
            var movil = E("tap home_button_recargar", "tap recargarmenu_logo_claro", "type recargarMovilTelefonoEditText 809555");
            Assert.Contains("recargarMovilImagenTelefonica: ImageView logo_claro", movil);
            // 809555 has 6 digits, too few for a phone.
            Assert.Contains("-- Validación: Teléfono inválido", E("tap recargarMovilRecargarButton"));

            // The length filter cuts the phone at 10 digits, and the focus moves on to the amount.
            var telefono = E("press Aceptar", "type recargarMovilTelefonoEditText 80955512345");
            Assert.Contains("recargarMovilTelefonoEditText: EditText \"8095551234\"", telefono);
            // The empty amount field shows its hint in parentheses, and it now holds the focus.
            Assert.Contains("recargarMovilMontoEditText: EditText \"\" (Monto) [focused]", telefono);
            // An amount of 0 is rejected before the confirmation screen.
            Assert.Contains("-- Validación: Monto inválido", E("type recargarMovilMontoEditText 0", "tap recargarMovilRecargarButton"));

            var confirmacion = E("press Aceptar", "type recargarMovilMontoEditText 150", "tap recargarMovilRecargarButton");
            Assert.Contains("confirmarrecarga_logo_telefonica: ImageView logo_claro", confirmacion);
            // The confirmation screen formats the phone with Formatters.GetPhoneNumber's 10-digit
            // pattern and the amount as RD$.
            Assert.Contains("\"Teléfono: (809)555-1234\"", confirmacion);
            Assert.Contains("\"Monto: RD$150.00\"", confirmacion);
            Assert.Contains("-- Recarga: Recarga realizada", E("tap home_button_recargar"));
            // 1,000.00 − 150.00 = 850.00.
            Assert.Contains("\"$850.00\"", E("press Aceptar", "tap home_button_balance"));
        }

        [Fact]
        public void Recargar_digicel_a_Haiti_y_un_monto_sobre_el_balance_da_la_razon_del_servidor()
        {
            Entrar();
            var confirmacion = E("tap home_button_recargar", "tap recargarmenu_logo_digicel",
                "type recargarMovilTelefonoEditText 50912345678", "type recargarMovilMontoEditText 100", "tap recargarMovilRecargarButton");
            Assert.Contains("confirmarrecarga_logo_telefonica: ImageView logo_digicel", confirmacion);
            // An 11-digit Haiti number is formatted as (509)1234-5678.
            Assert.Contains("\"Teléfono: (509)1234-5678\"", confirmacion);
            Assert.Contains("-- Recarga: Recarga realizada", E("tap home_button_recargar"));

            E("press Aceptar");
            // After the 100 top-up, 900 is left, so 5000 fails on the server, and its reason is
            // shown as the dialog's message.
            Assert.Contains("-- Recarga: Balance insuficiente", Recargar("viva", "8495551234", "5000"));
            // The failed top-up is not charged: 1,000.00 − 100.00 = 900.00.
            Assert.Contains("\"$900.00\"", E("press Aceptar", "tap home_button_balance"));
        }

        [Fact]
        public void Recientes_lista_las_recargas_de_hoy_y_anula_una()
        {
            Entrar();
            // Recargar's commands all run while the argument is built, so when E runs, its "press
            // Aceptar" closes the result dialog.
            E(Recargar("claro", "8095551234", "150"), "press Aceptar");
            var lista = E("tap home_button_recientes");
            // List rows are numbered from 0, and a row's views are indented two spaces under their
            // "row n:" line.
            Assert.Contains("row 0:\n  txtTelefono: TextView \"8095551234 (CLARO)\"\n  txtMonto: TextView \"$150.00\"", lista);
            Assert.Contains("btnAnular: Button", lista);

            // "btnAnular 0" taps the button inside row 0 and opens the void screen, and Cancelar
            // returns to Home.
            Assert.StartsWith("== Home ==", E("tap btnAnular 0", "tap btnCancelar"));
            // The second "tap btnAnular" has no row, so it hits the void screen's own button,
            // which confirms the void.
            Assert.Contains("-- Anular: Recarga anulada [Aceptar] (icon iconok)", E("tap home_button_recientes", "tap btnAnular 0", "tap btnAnular"));
            // Voiding the 150 top-up returns it to the balance.
            Assert.Contains("\"$1,000.00\"", E("press Aceptar", "tap home_button_balance"));
            // A voided top-up's row has no visible Anular button.
            Assert.DoesNotContain("btnAnular", E("back", "tap home_button_recientes"));

            // As the list scrolls, the phone binds row 0's view again: to the voided top-up, whose
            // button hides, then to the new one, whose AnularRecarga a tap opens.
            E("back");
            E(Recargar("viva", "8295551234", "200"), "press Aceptar", "tap home_button_recientes");
            var vista = Phone.Top.FindViewById<ListView>(Resource.Id.transaccionesListView);
            // The rebind is posted to the main looper, as the app's views are touched there.
            // Position 1 is the voided claro top-up, because the newer viva one is at position 0.
            // Row 0's own view is passed in for reuse.
            Looper.MainLooper.Post(() => vista.Adapter.GetView(1, vista.Children[0], vista), 0);
            // An empty command does nothing but wait for idle and print the screen, so the posted
            // rebind has run by then.
            Assert.DoesNotContain("btnAnular", E(""));
            Looper.MainLooper.Post(() => vista.Adapter.GetView(0, vista.Children[0], vista), 0);
            // The screen after this tap is the void screen for the viva top-up, which shows the
            // bare number.
            Assert.Contains("txtTelefono: TextView \"8295551234\"", E("", "tap btnAnular 0"));
            // Back from the void screen returns to Home, not to the list.
            Assert.StartsWith("== Home ==", E("back"));
        }

        [Fact]
        public void Balance_muestra_el_balance_y_luego_el_boton_atras()
        {
            Entrar();
            var balance = E("tap home_button_balance");
            // The balance line is directly followed by the back button, with no other view with an
            // id between them.
            Assert.Contains("balance_textview_balance: TextView \"$1,000.00\"\nbalance_button_back: Button", balance);
            Assert.StartsWith("== Home ==", E("tap balance_button_back"));
        }

        [Fact]
        public void Desglose_de_hoy_cuenta_las_recargas_vigentes()
        {
            Entrar();
            E(Recargar("claro", "8095551234", "150"), "press Aceptar");
            var desglose = E("tap home_button_desglose");
            Assert.Contains("CLARO: 1 recargas, $150.00", desglose);
            // The total line ends the text view, which is directly followed by the same back
            // button as the balance screen.
            Assert.Contains("TOTAL: 1 recargas, $150.00\"\nbalance_button_back: Button", desglose);
        }

        [Fact]
        public void Mis_porcientos_desde_Mi_cuenta_muestra_los_del_cliente()
        {
            Entrar();
            var porcientos = E("tap home_button_mascuenta", "tap home_button_porcientos");
            // The seeded client's percentages, one carrier a line.
            Assert.Contains("CLARO: 5%\nALTICE: 5.5%", porcientos);
            Assert.Contains("balance_button_back: Button", porcientos);
            Assert.StartsWith("== Home ==", E("back"));
        }

        [Fact]
        public void Mi_cuenta_abre_Cambiar_clave_y_Salir_la_cierra()
        {
            Entrar();
            // The Mi cuenta screen's button reuses the id cambiarclave_button_cambiar, and it
            // opens Cambiar clave.
            Assert.StartsWith("== CambiarClave ==", E("tap home_button_mascuenta", "tap cambiarclave_button_cambiar"));
            // Mi cuenta's Salir returns to Home and leaves the app open.
            Assert.StartsWith("== Home ==", E("back", "tap home_button_mascuenta", "tap home_button_salir"));
        }

        [Fact]
        public void Cambiar_clave_valida_en_orden_y_guarda_la_nueva()
        {
            Entrar();
            E("tap home_button_mascuenta", "tap cambiarclave_button_cambiar");
            Assert.Contains("-- Cambiar Clave: Debe ingresar la clave actual", E("tap cambiarclave_button_cambiar"));
            Assert.Contains("-- Cambiar Clave: Debe ingresar la nueva clave", E("press Aceptar", "type cambiarclave_textbox_clave 9999", "tap cambiarclave_button_cambiar"));
            // "abc" has 3 characters, one short of the 4 required.
            Assert.Contains("-- Cambiar Clave: La nueva clave debe tener al menos 4 letras", E("press Aceptar", "type cambiarclave_textbox_nuevaclave abc", "tap cambiarclave_button_cambiar"));
            Assert.Contains("-- Cambiar Clave: Debe confirmar la nueva clave", E("press Aceptar", "type cambiarclave_textbox_nuevaclave abcd", "tap cambiarclave_button_cambiar"));
            var distintas = E("press Aceptar", "type cambiarclave_textbox_confirmarclave abce", "tap cambiarclave_button_cambiar");
            Assert.Contains("-- Cambiar Clave: La nueva clave y la confirmación no son las mismas", distintas);
            // On a mismatch the new-password field is emptied and gets the focus, so its hint
            // shows.
            Assert.Contains("cambiarclave_textbox_nuevaclave: EditText \"\" (Nueva clave) [focused]", distintas);

            // The local checks pass here, so the server checks the current password and rejects
            // 9999.
            Assert.Contains("-- Cambiar Clave: La clave actual no es correcta", E("press Aceptar",
                "type cambiarclave_textbox_nuevaclave abcd", "type cambiarclave_textbox_confirmarclave abcd", "tap cambiarclave_button_cambiar"));
            // After that failure, the steps go back through Mi cuenta to Cambiar clave and type
            // the right current password.
            Assert.Contains("-- Cambiar Clave: Clave cambiada [Aceptar] (icon ic_launcher_success)", E("press Aceptar", "tap home_button_mascuenta", "tap cambiarclave_button_cambiar",
                "type cambiarclave_textbox_clave 1234", "type cambiarclave_textbox_nuevaclave abcd", "type cambiarclave_textbox_confirmarclave abcd", "tap cambiarclave_button_cambiar"));
            // Changing the password leaves the balance untouched.
            Assert.Contains("\"$1,000.00\"", E("press Aceptar", "tap home_button_balance"));
        }

        [Fact]
        public void Sin_red_una_pantalla_de_red_pide_verificar_la_conexion()
        {
            Entrar();
            Assert.Contains("-- CONEXION: Verifique su conexión a internet", E("offline", "tap home_button_balance"));
            // Closing the CONEXION dialog leaves the app on Home.
            Assert.StartsWith("== Home ==", E("press Aceptar"));
        }
    }
}
