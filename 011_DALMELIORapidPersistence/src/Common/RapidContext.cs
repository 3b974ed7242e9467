/*
 * Acts as the Entity Framework session and unit of work shared by the repositories. The
 * repositories only change entry states on this context; Commit then writes every pending change
 * in one SaveChanges call, and Rollback discards pending changes in memory. The model is built
 * from the configuration classes registered in OnModelCreating.
 */
using System;
using System.Linq;
using System.Data.Entity;
using DALMELIO.Rapid.Domain.Common;
using DALMELIO.Rapid.Domain.Products;
using DALMELIO.Rapid.Domain.Tasks;
using DALMELIO.Rapid.Persistence.Common;
using DALMELIO.Rapid.Persistence.Common.Configuration;

namespace DALMELIO.Rapid.Persistence.Common
{
    public class RapidContext : DbContext,IUnitOfWork 
    {
        public DbSet<Product> Product { get; set; }
        public DbSet<Task> Task { get; set; }
        public DbSet<Specification> Specification { get; set; }
        public DbSet<ProductToCategory> ProductToCategory { get; set; }
        public DbSet<Price> Price { get; set; }
        public DbSet<Url> Url { get; set; }
        public DbSet<ProductToUrl> ProductToUrl { get; set; }
        public DbSet<Model> Model { get; set; }
        public DbSet<ExecutionException> ExecutionException { get; set; }
        
        /// <summary>
        /// Nothing a repository stores or deletes reaches the database until this runs; the count
        /// of written entries that SaveChanges returns is dropped here.
        /// </summary>
        public void Commit()
        {
            SaveChanges();
        }

        /// <summary>
        /// Stops tracking added entries and marks the other tracked entries Unchanged, so a later
        /// Commit sends nothing for them; database rows and in-memory property values are left as
        /// they are.
        /// </summary>
        public void Rollback()
        {
            ChangeTracker.Entries().ToList().ForEach(entry => entry.State = entry.State == System.Data.Entity.EntityState.Added ? System.Data.Entity.EntityState.Detached : System.Data.Entity.EntityState.Unchanged);
        }

        public override int SaveChanges()
        {
            return base.SaveChanges();
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            if (modelBuilder == null)
            {
                throw new ArgumentNullException("modelBuilder");
            }

            // With the pluralizing convention removed, an entity type without a ToTable call gets
            // a table named after its class in singular form, such as Product rather than
            // Products.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();
            modelBuilder.Configurations.Add(new ProductConfiguration());
            modelBuilder.Configurations.Add(new TaskConfiguration());
            modelBuilder.Configurations.Add(new SpecificationConfiguration());
            modelBuilder.Configurations.Add(new ProductToCategoryConfiguration());
            modelBuilder.Configurations.Add(new PriceConfiguration());
            modelBuilder.Configurations.Add(new UrlConfiguration());
            modelBuilder.Configurations.Add(new ProductToUrlConfiguration());
            modelBuilder.Configurations.Add(new ModelConfiguration());
            // This entity has no DbSet property on the context, so code reaches it through
            // Set<T>() or navigation rather than a named set.
            modelBuilder.Configurations.Add(new ProductToCompressionGroupConfiguration());
            modelBuilder.Configurations.Add(new ExecutionExceptionConfiguration());
        }
    }
}
