/*
 * Reply shape holding a numeric result code and a description text.
 */
namespace SelnoFen.Clientes.WebService.ResponseObjects
{
    public class DesactivarClienteResponse
    {
        public int Codigo { get; set; }
        public string Descripcion { get; set; }
    }
}
