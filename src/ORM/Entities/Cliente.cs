/*
 * Maps the stored client to the Cliente table. Id is the primary key, and the Usuario, Clave and
 * Nombre columns are limited to 50, 50 and 150 characters.
 */
using SQLite;
using System.Security;

namespace SelnoFen.Clientes.ORM.Entities
{
    [Table("Cliente")]
    public class Cliente
    {
        [PrimaryKey, Column("Id")]
        public int Id { get; set; }

        [Column("Usuario"), MaxLength(50)]
        public string Usuario { get; set; }

        [Column("Clave"), MaxLength(50)]
        public string Clave { get; set; }

        [Column("Nombre"), MaxLength(150)]
        public string Nombre { get; set; }

    }
}
