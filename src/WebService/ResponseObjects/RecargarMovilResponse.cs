/*
 * Top-up reply; ProcesarRecarga fills Codigo 5 and Respuesta text on local failure.
 */
namespace SelnoFen.Clientes.WebService.ResponseObjects
{
    public class RecargarMovilResponse
    {
        public int Codigo { get; set; }
        public string Respuesta { get; set; }
    }
}
