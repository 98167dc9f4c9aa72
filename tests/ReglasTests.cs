/*
 * Checks the rules the app's screens rest on: phone validation by carrier and phone formatting. It
 * also checks helpers with no screen of their own: the file logger, token keys and string
 * reversal.
 */
using System;
using System.IO;
using Recargas.Helpers;
using SelnoFen.Clientes.Helpers;
using Xunit;

namespace SelnoFen.Clientes.Tests
{
    /// <summary>
    /// The rules that the jobs rest on, and the helpers with no screen of their own.
    /// </summary>
    public class ReglasTests
    {
        /// <summary>
        /// A Dominican number here has 10 digits with 809 or 849. A Haiti number on digicel has 11
        /// digits starting with 509. Letters, a plus sign, a wrong length or an unknown carrier all
        /// fail.
        /// </summary>
        [Theory]
        [InlineData("8095551234", "claro", true)]
        [InlineData("8495551234", "viva", true)]
        [InlineData("7095551234", "altice", false)]
        [InlineData("809555123", "claro", false)]
        [InlineData("80955512a4", "claro", false)]
        [InlineData("50912345678", "digicel", true)]
        [InlineData("5091234567", "natcom", false)]
        [InlineData("+50912345678", "natcom", false)]
        [InlineData("8095551234", "orange", false)]
        public void IsValidPhoneNumber_sigue_las_reglas_de_cada_telefonica(string telefono, string telefonica, bool valido)
        {
            Assert.Equal(valido, Validators.IsValidPhoneNumber(telefono, telefonica));
        }

        /// <summary>
        /// Dashes and surrounding spaces are dropped first. Then 10 digits give (xxx)xxx-xxxx, 11
        /// give (xxx)xxxx-xxxx, and other lengths stay as they are.
        /// </summary>
        [Theory]
        [InlineData("809-555-1234", "(809)555-1234")]
        [InlineData("50912345678", "(509)1234-5678")]
        [InlineData(" 12345 ", "12345")]
        public void GetPhoneNumber_formatea_segun_el_largo(string telefono, string formateado)
        {
            Assert.Equal(formateado, Formatters.GetPhoneNumber(telefono));
        }

        [Fact]
        public void Logger_anota_en_el_archivo_de_GetLogFilePath()
        {
            // Pointing XDG_DATA_HOME at a new temporary folder keeps the log apart from other
            // runs; the assert below shows that the path follows it.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("selnofen").FullName);
            Logger.LogException(new InvalidOperationException("falla de prueba"), "Prueba");
            Logger.Log("mensaje de prueba");

            var anotado = File.ReadAllText(Logger.GetLogFilePath());
            Assert.StartsWith(Environment.GetEnvironmentVariable("XDG_DATA_HOME"), Logger.GetLogFilePath());
            Assert.Contains("Source: Prueba", anotado);
            Assert.Contains("falla de prueba", anotado);
            // Each entry ends with a line of 40 dashes.
            Assert.EndsWith("mensaje de prueba\n----------------------------------------\n", anotado);
        }

        [Fact]
        public void TokenClientes_genera_cinco_digitos_y_toma_el_primero_y_el_ultimo()
        {
            var clave = TokenClientes.GenerateTokenKey();
            Assert.Matches("^[0-9]{5}$", clave);
            Assert.Equal("TOKEN_VALUE_" + clave[0] + clave[4], TokenClientes.GetTokenValue(clave));
            // The value takes the key's first and last digits: "12345" gives "TOKEN_VALUE_15".
            Assert.Equal("TOKEN_VALUE_15", TokenClientes.GetTokenValue("12345"));
        }

        [Fact]
        public void Reverse_invierte_y_da_vacio_para_null()
        {
            Assert.Equal("cba", StringHelpers.Reverse("abc"));
            Assert.Equal(string.Empty, StringHelpers.Reverse(null));
        }
    }
}
