/*
 * Pending invoices reply with a result code, a description, a list of rows and a total kept as
 * text.
 */
namespace SelnoFen.Clientes.WebService.ResponseObjects
{
    public class FacturasPendientesResponse
    {
        public int Codigo { get; set; }
        public string Descripcion { get; set; }
        public FacturaCliente[] Facturas { get; set; }

        public string TotalPendiente { get; set; }
    }

    /// <summary>
    /// One invoice row; date, amount, sales and balance are all strings as received.
    /// </summary>
    public class FacturaCliente
    {
        public string Fecha { get; set; }
        public string Monto { get; set; }
        public string Ventas { get; set; }

        public string Balance { get; set; }
    }
}
