/*
 * Cancel reply; Codigo 99 shows the ok icon and Respuesta becomes the dialog text.
 */
namespace SelnoFen.Clientes.WebService.ResponseObjects
{
    public class AnularRecargaResponse
    {
        public int Codigo { get; set; }
        public string Respuesta { get; set; }
    }
}
