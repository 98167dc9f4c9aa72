/*
 * Activation reply; ActivarCliente treats an Id above zero as success and stores Nombre.
 */
namespace SelnoFen.Clientes.WebService.ResponseObjects
{
    public class ActivarClienteResponse
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
    }
}
