/*
 * Today's transactions reply; local failures give Codigo 5 with an empty Recargas array instead of
 * null.
 */
namespace SelnoFen.Clientes.WebService.ResponseObjects
{
    public class TransaccionesResponse
    {
        public int Codigo { get; set; }
        public string Descripcion { get; set; }
        public Recarga[] Recargas { get; set; }
    }

    /// <summary>
    /// One transaction row from the service; its fields match Transaccion, with Secuencia in place
    /// of Id.
    /// </summary>
    public class Recarga
    {
        public int Secuencia { get; set; }
        public string Telefonica { get; set; }
        public string Telefono { get; set; }
        public string Monto { get; set; }
        public string Fecha { get; set; }
        public bool Anular { get; set; }
    }
}
