/*
 * Maps the five entity types to database tables through Entity Framework, using the connection
 * named MyDatabaseEntities in the application's configuration.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace Jalvitec.Models
{
    public class MyDatabaseEntities : DbContext
    {
        public MyDatabaseEntities() : base("name=MyDatabaseEntities")
        {
        }

        public DbSet<Item> Items { get; set; }
        public DbSet<Photo> Photos { get; set; }
        public DbSet<Cart> Carts { get; set; }
        public DbSet<Company> Companies { get; set; }
        public DbSet<Message> Messages { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Keeps table names singular, so Item maps to an Item table, not Items.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }
    }
}
