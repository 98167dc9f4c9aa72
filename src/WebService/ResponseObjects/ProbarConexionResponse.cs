/*
 * Connection test reply; ProbarConexion reports success only when Codigo is above zero.
 */
namespace SelnoFen.Clientes.WebService.ResponseObjects
{
    public class ProbarConexionResponse
    {
        public int Codigo { get; set; }
    }
}
