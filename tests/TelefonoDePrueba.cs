using System;
using System.IO;
using System.Linq;
using ClientesApi;
using Device;
using Microsoft.AspNetCore.Builder;
using SelnoFen.Clientes;
using Xunit;

// The app keeps static state (Constants), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelnoFen.Clientes.Tests
{
    /// <summary>
    /// Each test gets a new phone with an empty data folder, and a new server on a free port of
    /// 127.0.0.1, as the app is driven from the device.
    /// </summary>
    public abstract class TelefonoDePrueba : IDisposable
    {
        protected readonly WebApplication Servidor;
        readonly string carpeta = Directory.CreateTempSubdirectory("selnofen").FullName;

        protected TelefonoDePrueba()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", carpeta);
            Constants.Cliente = null;
            Constants.DeviceImei = string.Empty;
            Telefono.Reiniciar(string.Empty);
            Servidor = ServidorClientes.Crear(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
            Servidor.StartAsync().Wait();
            Constants.ApiUrl = Servidor.Urls.First() + "/ClientesApi/";
        }

        protected static string E(params string[] comandos)
        {
            var pantalla = string.Empty;
            foreach (var comando in comandos)
                pantalla = Telefono.Ejecutar(comando);
            return pantalla;
        }

        /// <summary>
        /// Launches the app and signs in as the seeded account colmado, whose balance is $1,000.00.
        /// </summary>
        protected static string Entrar()
        {
            return E("launch", "type login_textbox_user colmado", "type login_textbox_password 1234", "tap login_button_entrar");
        }

        public void Dispose()
        {
            Telefono.Reiniciar(string.Empty);
            Servidor.StopAsync().Wait();
            ((IDisposable)Servidor).Dispose();
            Directory.Delete(carpeta, true);
        }
    }
}
