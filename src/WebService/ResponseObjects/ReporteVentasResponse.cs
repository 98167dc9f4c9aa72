/*
 * Sales breakdown reply; local failures put the same error text in both strings.
 */
namespace SelnoFen.Clientes.WebService.ResponseObjects
{
    public class ReporteVentasResponse
    {
        public int Codigo { get; set; }
        public string Descripcion { get; set; }
        public string Resultado { get; set; }
    }
}
