using SelnoFen.Clientes.ORM;
using SelnoFen.Clientes.ORM.Entities;

namespace SelnoFen.Clientes.Helpers
{
    public static class RecarguitasHelpers
    {
        /// <summary>
        /// The first call loads client 1 from the database; later calls use the static cache.
        /// </summary>
        public static bool EstaLogeado()
        {
            if (Constants.Cliente == null)
            {
                using var repositorio = new DbRepository();
                Constants.Cliente = repositorio.GetClienteById(1);
            }
            return Constants.Cliente != null;
        }

        /// <summary>
        /// The stored row is deleted and the cached Constants.Cliente cleared, so EstaLogeado is
        /// false from then on.
        /// </summary>
        public static void Deslogearse()
        {
            using var repositorio = new DbRepository();
            repositorio.DeleteCliente();
            Constants.Cliente = null;
        }

    }
}
