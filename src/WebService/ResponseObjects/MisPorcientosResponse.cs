/*
 * Percentages reply; on local failure Codigo is 5 and Porcientos holds the error text.
 */
namespace SelnoFen.Clientes.WebService.ResponseObjects
{
    public class MisPorcientosResponse
    {
        public int Codigo { get; set; }
        public string Porcientos { get; set; }
    }
}
