/*
 * Process-wide static settings: current client, local database file name, device IMEI and the API
 * base URL.
 */
using SelnoFen.Clientes.ORM.Entities;

namespace SelnoFen.Clientes
{
    public static class Constants
    {
        public static Cliente Cliente;
        public static string DbName = "selnofen.db3";
        public static string DeviceImei = string.Empty;
        public static string ApiUrl = "https://selnofen.example/ClientesApi/";

    }
}
