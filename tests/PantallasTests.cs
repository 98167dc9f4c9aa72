using System;
using System.Diagnostics;
using Xunit;

namespace SelnoFen.Clientes.Tests
{
    public class PantallasTests : TelefonoDePrueba
    {
        [Fact]
        public void Splash_abre_Login_sin_cliente_y_Home_con_cliente()
        {
            var reloj = Stopwatch.StartNew();
            Assert.StartsWith("== Login ==", E("launch"));
            Assert.True(reloj.ElapsedMilliseconds >= 1500);

            Assert.StartsWith("== Home ==", E("type login_textbox_user colmado", "type login_textbox_password 1234", "tap login_button_entrar"));
            // A new process: the app's statics are gone, the stored client stays.
            Telefono_nuevo();
            Assert.StartsWith("== Home ==", E("launch"));
        }

        static void Telefono_nuevo()
        {
            Device.Telefono.Reiniciar(string.Empty);
            Constants.Cliente = null;
        }
    }
}
