/*
 * Calls the remote API at Constants.ApiUrl with one GET per operation using RestSharp and parses
 * each JSON reply with Newtonsoft.Json. ActivarCliente stores the user and password locally as the
 * Cliente with Id 1, and every later operation except ProbarConexion reads that row back and sends
 * its credentials as query parameters, so activation must come first. Methods returning response
 * objects never return null: a reply that parses to null gives Codigo 5 with "Error de
 * comunicacion 1", and any exception gives Codigo 5 with "Error de comunicacion 2". Clients and
 * repositories are created per call and disposed when the method returns.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Util;
using Newtonsoft.Json;
using RestSharp;

namespace SelnoFen.Clientes.WebService
{
    public class RecargasWebService
    {
        /// <summary>
        /// Each call gets its own client; every caller passes a 30 second timeout for the request.
        /// </summary>
        static RestClient CreateClient(string baseUrl, int timeoutSeconds) =>
            new RestClient(new RestClientOptions(baseUrl) { Timeout = TimeSpan.FromSeconds(timeoutSeconds) });

        /// <summary>
        /// Returns true only when the reply parses and Codigo is above zero; a zero or negative
        /// code, an empty body or any exception gives false, and exceptions are not logged.
        /// </summary>
        public bool ProbarConexion(Context context)
        {
            try
            {
                using var client = CreateClient(Constants.ApiUrl ?? "", 30);
                var request = new RestRequest("ProbarConexion", Method.Get);
                var deviceHelper = new SelnoFen.Clientes.Helpers.DeviceHelper(context);
                // Needs only the device IMEI from DeviceHelper, not stored credentials, so it can
                // run before activation; on a GET the parameter goes into the URL-encoded query
                // string.
                request.AddParameter("Imei", deviceHelper.GetDeviceImei(), true);
                // Execute reports transport and HTTP errors in the response instead of throwing,
                // so the outcome depends on whether Content parses.
                var response = client.Execute(request);

                // An empty body parses to null; malformed JSON throws and ends in the catch.
                var probarConexionResponse = JsonConvert.DeserializeObject<ResponseObjects.ProbarConexionResponse>(response.Content);
                if (probarConexionResponse == null)
                {
                    return false;
                }
                if (probarConexionResponse.Codigo > 0)
                {
                    return true;
                }
            }
            catch {}

            return false;
        }

        /// <summary>
        /// Success means the service returned an Id above zero; the returned name is saved with the
        /// given credentials. A null parse or a non-positive Id returns false silently, while
        /// exceptions are logged under "ActivarCliente".
        /// </summary>
        public bool ActivarCliente(string usuario, string clave)
        {
            try
            {
                using var client = CreateClient(Constants.ApiUrl ?? "", 30);
                var request = new RestRequest("ActivarCliente", Method.Get);
                request.AddParameter("Usuario", usuario, true);
                request.AddParameter("Clave", clave, true);
                var response = client.Execute(request);

                var result = JsonConvert.DeserializeObject<ResponseObjects.ActivarClienteResponse>(response.Content);
                if (result == null)
                {
                    return false;
                }
                if (result.Id > 0)
                {
                    using var rep = new ORM.DbRepository();
                    // Id is fixed at 1 because every other method reads the client back with
                    // GetClienteById(1).
                    var cliente = new ORM.Entities.Cliente()
                    {
                        Id = 1,
                        Usuario = usuario,
                        Clave = clave,
                        Nombre = result.Nombre
                    };

                    // Tables are created before the insert so activation works on a fresh
                    // database.
                    rep.CreateTables();

                    rep.InsertCliente(cliente);

                    return true;
                }
            }
            catch (Exception e)
            {
                Helpers.Logger.LogException(e, "ActivarCliente");
            }

            return false;
        }

        public ResponseObjects.BalanceResponse EstadoDeCuenta()
        {
            try
            {
                using var rep = new ORM.DbRepository();
                // If reading the stored client throws or gives null, the exception from using it
                // is caught and becomes the Codigo 5 result.
                var cliente = rep.GetClienteById(1);

                using var client = CreateClient(Constants.ApiUrl ?? "", 30);
                var request = new RestRequest("Balance", Method.Get);
                request.AddParameter("Usuario", cliente.Usuario, true);
                request.AddParameter("Clave", cliente.Clave, true);

                var response = client.Execute(request);
                var balanceResponse = JsonConvert.DeserializeObject<ResponseObjects.BalanceResponse>(response.Content);
                // The error text goes into Balance, the only text field of this reply type.
                if (balanceResponse == null)
                {
                    return new ResponseObjects.BalanceResponse()
                    {
                        Codigo = 5,
                        Balance = "Error de comunicacion 1"
                    };
                }
                return balanceResponse;
            }
            catch (Exception e)
            {
                return new ResponseObjects.BalanceResponse()
                {
                    Codigo = 5,
                    Balance = "Error de comunicacion 2"
                };
            }
        }

        /// <summary>
        /// Carrier, phone and amount are sent as strings exactly as given; no check is made here.
        /// </summary>
        public ResponseObjects.RecargarMovilResponse ProcesarRecarga(string telefonica, string telefono, string monto)
        {
            try
            {
                using var rep = new ORM.DbRepository();
                var cliente = rep.GetClienteById(1);

                using var client = CreateClient(Constants.ApiUrl ?? "", 30);
                var request = new RestRequest("RecargarMovil", Method.Get);
                request.AddParameter("Usuario", cliente.Usuario, true);
                request.AddParameter("Clave", cliente.Clave, true);
                request.AddParameter("Telefonica", telefonica, true);
                request.AddParameter("Telefono", telefono, true);
                request.AddParameter("Monto", monto, true);

                var response = client.Execute(request);
                var recargaResponse = JsonConvert.DeserializeObject<ResponseObjects.RecargarMovilResponse>(response.Content);
                if (recargaResponse == null)
                {
                    return new ResponseObjects.RecargarMovilResponse()
                    {
                        Codigo = 5,
                        Respuesta = "Error de comunicacion 1"
                    };
                }
                return recargaResponse;
            }
            catch (Exception e)
            {
                return new ResponseObjects.RecargarMovilResponse()
                {
                    Codigo = 5,
                    Respuesta = "Error de comunicacion 2"
                };
            }
        }

        public ResponseObjects.TransaccionesResponse TransaccionesHoy()
        {
            try
            {
                using var rep = new ORM.DbRepository();
                var cliente = rep.GetClienteById(1);

                using var client = CreateClient(Constants.ApiUrl ?? "", 30);
                var request = new RestRequest("TransaccionesHoy", Method.Get);
                request.AddParameter("Usuario", cliente.Usuario, true);
                request.AddParameter("Clave", cliente.Clave, true);

                var response = client.Execute(request);
                var transaccionesResponse = JsonConvert.DeserializeObject<ResponseObjects.TransaccionesResponse>(response.Content);
                // Error results carry an empty Recargas array rather than null so callers can
                // iterate it; a parsed reply keeps whatever array the service sent.
                if (transaccionesResponse == null)
                {
                    return new ResponseObjects.TransaccionesResponse()
                    {
                        Codigo = 5,
                        Descripcion = "Error de comunicacion 1",
                        Recargas = new ResponseObjects.Recarga[0]
                    };
                }
                return transaccionesResponse;
            }
            catch (Exception e)
            {
                return new ResponseObjects.TransaccionesResponse()
                {
                    Codigo = 5,
                    Descripcion = "Error de comunicacion 2",
                    Recargas = new ResponseObjects.Recarga[0]
                };
            }
        }

        /// <summary>
        /// The AnularRecarga activity, which calls this, treats Codigo 99 as success.
        /// </summary>
        public ResponseObjects.AnularRecargaResponse AnularRecarga(int id)
        {
            try
            {
                using var rep = new ORM.DbRepository();
                var cliente = rep.GetClienteById(1);

                using var client = CreateClient(Constants.ApiUrl ?? "", 30);
                var request = new RestRequest("AnularRecarga", Method.Get);
                request.AddParameter("Id", id, true);
                request.AddParameter("Usuario", cliente.Usuario, true);
                request.AddParameter("Clave", cliente.Clave, true);

                var response = client.Execute(request);
                var anularRecargaResponse = JsonConvert.DeserializeObject<ResponseObjects.AnularRecargaResponse>(response.Content);
                if (anularRecargaResponse == null)
                {
                    return new ResponseObjects.AnularRecargaResponse()
                    {
                        Codigo = 5,
                        Respuesta = "Error de comunicacion 1"
                    };
                }
                return anularRecargaResponse;
            }
            catch (Exception e)
            {
                return new ResponseObjects.AnularRecargaResponse()
                {
                    Codigo = 5,
                    Respuesta = "Error de comunicacion 2"
                };
            }
        }

        public ResponseObjects.ReporteVentasResponse SolicitarDesglose()
        {
            try
            {
                using var rep = new ORM.DbRepository();
                var cliente = rep.GetClienteById(1);

                using var client = CreateClient(Constants.ApiUrl ?? "", 30);
                var request = new RestRequest("DesgloseDeVentas", Method.Get);
                request.AddParameter("Usuario", cliente.Usuario, true);
                request.AddParameter("Clave", cliente.Clave, true);

                var response = client.Execute(request);
                var reporteVentasResponse = JsonConvert.DeserializeObject<ResponseObjects.ReporteVentasResponse>(response.Content);
                if (reporteVentasResponse == null)
                {
                    // Both Descripcion and Resultado carry the same error text.
                    return new ResponseObjects.ReporteVentasResponse()
                    {
                        Codigo = 5,
                        Descripcion = "Error de comunicacion 1",
                        Resultado = "Error de comunicacion 1"
                    };
                }
                return reporteVentasResponse;
            }
            catch (Exception e)
            {
                return new ResponseObjects.ReporteVentasResponse()
                {
                    Codigo = 5,
                    Descripcion = "Error de comunicacion 2",
                    Resultado = "Error de comunicacion 2"
                };
            }
        }

        public ResponseObjects.MisPorcientosResponse SolicitarMisPorcientos()
        {
            try
            {
                using var rep = new ORM.DbRepository();
                var cliente = rep.GetClienteById(1);

                using var client = CreateClient(Constants.ApiUrl ?? "", 30);
                var request = new RestRequest("MisPorcientos", Method.Get);
                request.AddParameter("Usuario", cliente.Usuario, true);
                request.AddParameter("Clave", cliente.Clave, true);

                var response = client.Execute(request);
                var misPorcientosResponse = JsonConvert.DeserializeObject<ResponseObjects.MisPorcientosResponse>(response.Content);
                if (misPorcientosResponse == null)
                {
                    // The error text goes into Porcientos, the only text field of this reply type.
                    return new ResponseObjects.MisPorcientosResponse()
                    {
                        Codigo = 5,
                        Porcientos = "Error de comunicacion 1"
                    };
                }
                return misPorcientosResponse;
            }
            catch (Exception e)
            {
                return new ResponseObjects.MisPorcientosResponse()
                {
                    Codigo = 5,
                    Porcientos = "Error de comunicacion 2"
                };
            }
        }

        /// <summary>
        /// Authenticates with the stored password and also sends the three values the user typed;
        /// whether the new and confirmed passwords match is not checked here.
        /// </summary>
        public ResponseObjects.CambiarClaveResponse CambiarClave(string claveActual, string nuevaClave, string confirmarClave)
        {
            try
            {
                using var rep = new ORM.DbRepository();
                var cliente = rep.GetClienteById(1);

                using var client = CreateClient(Constants.ApiUrl ?? "", 30);
                var request = new RestRequest("CambiarClave", Method.Get);
                request.AddParameter("Usuario", cliente.Usuario, true);
                request.AddParameter("Clave", cliente.Clave, true);
                request.AddParameter("ClaveActual", claveActual, true);
                request.AddParameter("NuevaClave", nuevaClave, true);
                request.AddParameter("ConfirmarClave", confirmarClave, true);

                var response = client.Execute(request);
                var cambiarClaveResponse = JsonConvert.DeserializeObject<ResponseObjects.CambiarClaveResponse>(response.Content);
                if (cambiarClaveResponse == null)
                {
                    return new ResponseObjects.CambiarClaveResponse()
                    {
                        Codigo = 5,
                        Descripcion = "Error de comunicacion 1"
                    };
                }
                else
                {
                    // On Codigo 99 the new password replaces the stored one so later calls
                    // authenticate with it; any other code leaves local data untouched.
                    if (cambiarClaveResponse.Codigo == 99)
                    {
                        cliente.Clave = nuevaClave;
                        // If this local update throws, the caller receives Codigo 5 with "Error de
                        // comunicacion 2" although the service already reported success.
                        rep.ActualizarCliente(cliente);
                    }
                }
                return cambiarClaveResponse;
            }
            catch (Exception e)
            {
                return new ResponseObjects.CambiarClaveResponse()
                {
                    Codigo = 5,
                    Descripcion = "Error de comunicacion 2"
                };
            }
        }
    }






}
