/*
 * Row model for one recarga shown by TransaccionesCustomListAdapter; Anular decides whether its
 * cancel button shows.
 */
namespace SelnoFen.Clientes
{
    public class Transaccion
    {
        public int Id { get; set; }
        public string Telefonica { get; set; }
        public string Telefono { get; set; }
        public string Monto { get; set; }
        public string Fecha { get; set; }
        public bool Anular { get; set; }
    }
}
