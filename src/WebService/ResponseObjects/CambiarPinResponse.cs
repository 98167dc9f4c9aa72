/*
 * Reply shape holding a numeric result code, a description and a new PIN string.
 */
namespace SelnoFen.Clientes.WebService.ResponseObjects
{
    public class CambiarPinResponse
    {
        public int Codigo { get; set; }
        public string Descripcion { get; set; }
        public string NuevoPin { get; set; }
    }
}
