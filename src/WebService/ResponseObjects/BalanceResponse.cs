/*
 * Balance reply; on local failure Codigo is 5 and Balance holds the error text.
 */
namespace SelnoFen.Clientes.WebService.ResponseObjects
{
    public class BalanceResponse
    {
        public int Codigo { get; set; }
        public string Balance { get; set; }

    }
}
