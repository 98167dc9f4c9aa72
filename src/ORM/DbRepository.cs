/*
 * Wraps a SQLite connection to the app database file in local data storage and exposes operations
 * on the Cliente table. Each instance opens its own connection in the constructor and closes it in
 * Dispose, so callers create one in a using block per operation. The signed-in client is kept as
 * the row with Id 1, and DeleteCliente removes exactly that row.
 */
using SelnoFen.Clientes.ORM.Entities;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelnoFen.Clientes.ORM
{
    public class DbRepository : IDisposable
    {
        /// <summary>
        /// One connection per repository instance; each helper call opens its own and closes it
        /// when it disposes the repository.
        /// </summary>
        readonly SQLiteConnection dbConnection;

        public DbRepository()
        {
            var dbPath = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            Constants.DbName
            );

            dbConnection = new SQLiteConnection(dbPath);
        }

        public void CreateTables()
        {
            try
            {
                dbConnection.CreateTable<Cliente>();
            }
            catch { }

        }

        public void InsertCliente(Cliente cliente)
        {
            dbConnection.InsertOrReplace(cliente);
        }

        public IList<Cliente> GetClientes()
        {
            return dbConnection.Table<Cliente>().ToList();
        }

        /// <summary>
        /// Get throws when no row matches; the catch turns that into null, which EstaLogeado reads
        /// as not logged in.
        /// </summary>
        public Cliente GetClienteById(int id)
        {
            try
            {
                return dbConnection.Get<Cliente>(id);
            }
            catch
            {
                return null;
            }
        }
        public void ActualizarCliente(Cliente cliente)
        {
            dbConnection.Update(cliente);
        }

        public void DeleteCliente()
        {
            dbConnection.Delete<Cliente>(1);
        }

        public void Dispose()
        {
            dbConnection.Dispose();
        }

    }

}
