/*
 * An Entity Framework context that takes its connection from the configuration entry named
 * cookingEntities1 and exposes the user, recipe and rating tables.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace ngoseng.Models
{
    public class cookingEntities1 : DbContext
    {
        public cookingEntities1() : base("name=cookingEntities1")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // With the pluralizing convention removed, each table name equals its entity class
            // name; resep maps to table resep and is not pluralized.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }

        public DbSet<pengguna> penggunas { get; set; }
        public DbSet<resep> reseps { get; set; }
        public DbSet<rating_resep> rating_resep { get; set; }
    }
}
