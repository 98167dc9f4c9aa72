// Replacement for the reseller server ClientesApi: the nine GET calls that the app makes, under
// /ClientesApi/, answering JSON with the field names of the app's response objects. Accounts come
// from cuentas.json beside it; they and their top-ups live in memory for the server's life.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace ClientesApi
{
    public class ServidorClientes
    {
        const string CredencialesInvalidas = "Usuario o clave inválido";
        static readonly string[] Telefonicas = { "claro", "altice", "viva", "digicel", "natcom" };

        readonly List<Cuenta> cuentas;
        readonly List<RecargaHecha> recargas = new List<RecargaHecha>();

        ServidorClientes(List<Cuenta> cuentas)
        {
            this.cuentas = cuentas;
        }

        /// <summary>
        /// Builds the server with fresh accounts; --urls in args says where it listens.
        /// </summary>
        public static WebApplication Crear(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Services.ConfigureHttpJsonOptions(opciones => opciones.SerializerOptions.PropertyNamingPolicy = null);
            var app = builder.Build();
            var servidor = new ServidorClientes(JsonSerializer.Deserialize<List<Cuenta>>(
                File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "cuentas.json"))));

            var api = app.MapGroup("/ClientesApi");
            api.MapGet("/ProbarConexion", (HttpRequest r) => new { Codigo = Valor(r, "Imei").Length > 0 ? 1 : 0 });
            api.MapGet("/ActivarCliente", (HttpRequest r) => servidor.Atender(servidor.ActivarCliente, r));
            api.MapGet("/Balance", (HttpRequest r) => servidor.Atender(servidor.Balance, r));
            api.MapGet("/RecargarMovil", (HttpRequest r) => servidor.Atender(servidor.RecargarMovil, r));
            api.MapGet("/TransaccionesHoy", (HttpRequest r) => servidor.Atender(servidor.TransaccionesHoy, r));
            api.MapGet("/AnularRecarga", (HttpRequest r) => servidor.Atender(servidor.AnularRecarga, r));
            api.MapGet("/DesgloseDeVentas", (HttpRequest r) => servidor.Atender(servidor.DesgloseDeVentas, r));
            api.MapGet("/MisPorcientos", (HttpRequest r) => servidor.Atender(servidor.MisPorcientos, r));
            api.MapGet("/CambiarClave", (HttpRequest r) => servidor.Atender(servidor.CambiarClave, r));
            return app;
        }

        object Atender(Func<HttpRequest, Cuenta, object> llamada, HttpRequest r)
        {
            lock (cuentas)
            {
                var cuenta = cuentas.FirstOrDefault(c => c.Usuario == Valor(r, "Usuario") && c.Clave == Valor(r, "Clave"));
                return llamada(r, cuenta);
            }
        }

        static string Valor(HttpRequest r, string nombre)
        {
            return r.Query[nombre].ToString();
        }

        static string Dinero(decimal monto)
        {
            return "$" + monto.ToString("N2", CultureInfo.InvariantCulture);
        }

        IEnumerable<RecargaHecha> RecargasDeHoy(Cuenta cuenta)
        {
            return recargas.Where(x => x.CuentaId == cuenta.Id && x.Hora.Date == DateTime.Today);
        }

        object ActivarCliente(HttpRequest r, Cuenta cuenta)
        {
            return new { Id = cuenta?.Id ?? 0, Nombre = cuenta?.Nombre };
        }

        object Balance(HttpRequest r, Cuenta cuenta)
        {
            if (cuenta == null)
                return new { Codigo = 2, Balance = CredencialesInvalidas };
            return new { Codigo = 99, Balance = Dinero(cuenta.Balance) };
        }

        object RecargarMovil(HttpRequest r, Cuenta cuenta)
        {
            var telefonica = Valor(r, "Telefonica");
            string razon = null;
            if (cuenta == null)
                razon = CredencialesInvalidas;
            else if (!int.TryParse(Valor(r, "Monto"), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var monto) || monto <= 0)
                razon = "Monto inválido";
            else if (monto > cuenta.Balance)
                razon = "Balance insuficiente";
            else if (!Telefonicas.Contains(telefonica))
                razon = "Telefónica inválida";
            else
            {
                recargas.Add(new RecargaHecha
                {
                    Secuencia = recargas.Count + 1,
                    CuentaId = cuenta.Id,
                    Telefonica = telefonica,
                    Telefono = Valor(r, "Telefono"),
                    Monto = monto,
                    Hora = DateTime.Now
                });
                cuenta.Balance -= monto;
                return new { Codigo = 1, Respuesta = "Recarga realizada" };
            }
            return new { Codigo = 2, Respuesta = razon };
        }

        object TransaccionesHoy(HttpRequest r, Cuenta cuenta)
        {
            if (cuenta == null)
                return new { Codigo = 2, Descripcion = CredencialesInvalidas, Recargas = new object[0] };
            var hoy = RecargasDeHoy(cuenta).OrderByDescending(x => x.Secuencia).Select(x => new
            {
                x.Secuencia,
                x.Telefonica,
                x.Telefono,
                Monto = Dinero(x.Monto),
                Fecha = x.Hora.ToString("HH:mm:ss", CultureInfo.InvariantCulture),
                Anular = !x.Anulada
            });
            return new { Codigo = 99, Descripcion = string.Empty, Recargas = hoy.ToArray<object>() };
        }

        object AnularRecarga(HttpRequest r, Cuenta cuenta)
        {
            if (cuenta == null)
                return new { Codigo = 2, Respuesta = CredencialesInvalidas };
            var recarga = recargas.FirstOrDefault(x => x.CuentaId == cuenta.Id && x.Secuencia.ToString(CultureInfo.InvariantCulture) == Valor(r, "Id"));
            if (recarga == null)
                return new { Codigo = 2, Respuesta = "Recarga no encontrada" };
            if (recarga.Anulada)
                return new { Codigo = 2, Respuesta = "La recarga ya fue anulada" };
            recarga.Anulada = true;
            cuenta.Balance += recarga.Monto;
            return new { Codigo = 99, Respuesta = "Recarga anulada" };
        }

        object DesgloseDeVentas(HttpRequest r, Cuenta cuenta)
        {
            if (cuenta == null)
                return new { Codigo = 2, Descripcion = CredencialesInvalidas, Resultado = CredencialesInvalidas };
            var vigentes = RecargasDeHoy(cuenta).Where(x => !x.Anulada).ToList();
            var lineas = Telefonicas
                .Select(t => Linea(t.ToUpperInvariant(), vigentes.Where(x => x.Telefonica == t).ToList()))
                .Append(Linea("TOTAL", vigentes));
            return new { Codigo = 99, Descripcion = string.Empty, Resultado = string.Join("\n", lineas) };
        }

        static string Linea(string nombre, List<RecargaHecha> hechas)
        {
            return nombre + ": " + hechas.Count + " recargas, " + Dinero(hechas.Sum(x => x.Monto));
        }

        object MisPorcientos(HttpRequest r, Cuenta cuenta)
        {
            if (cuenta == null)
                return new { Codigo = 2, Porcientos = CredencialesInvalidas };
            var lineas = Telefonicas.Select(t =>
                t.ToUpperInvariant() + ": " + cuenta.Porcientos.GetValueOrDefault(t).ToString("0.##", CultureInfo.InvariantCulture) + "%");
            return new { Codigo = 99, Porcientos = string.Join("\n", lineas) };
        }

        object CambiarClave(HttpRequest r, Cuenta cuenta)
        {
            var nueva = Valor(r, "NuevaClave");
            string razon;
            if (cuenta == null)
                razon = CredencialesInvalidas;
            else if (Valor(r, "ClaveActual") != cuenta.Clave)
                razon = "La clave actual no es correcta";
            else if (nueva != Valor(r, "ConfirmarClave"))
                razon = "La nueva clave y la confirmación no son las mismas";
            else if (nueva.Length < 4)
                razon = "La nueva clave debe tener al menos 4 letras";
            else
            {
                cuenta.Clave = nueva;
                return new { Codigo = 99, Descripcion = "Clave cambiada" };
            }
            return new { Codigo = 2, Descripcion = razon };
        }

        class Cuenta
        {
            public int Id { get; set; }
            public string Usuario { get; set; }
            public string Clave { get; set; }
            public string Nombre { get; set; }
            public decimal Balance { get; set; }
            public Dictionary<string, decimal> Porcientos { get; set; }
        }

        class RecargaHecha
        {
            public int Secuencia;
            public int CuentaId;
            public string Telefonica;
            public string Telefono;
            public int Monto;
            public DateTime Hora;
            public bool Anulada;
        }
    }
}
