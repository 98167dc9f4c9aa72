/*
 * Password change reply; Codigo 99 makes CambiarClave store the new password locally.
 */
namespace SelnoFen.Clientes.WebService.ResponseObjects
{
    public class CambiarClaveResponse
    {
        public int Codigo { get; set; }
        public string Descripcion { get; set; }
    }
}
