/*
 * Maps the Product entity onto the rapid_product table through Entity Framework's fluent API. The
 * constructor names the table, sets a database-generated key and renames each mapped property to a
 * snake_case column. It also ties five child collections back to their product. All of this
 * happens in the constructor, so the mappings take effect once an instance is added to a model
 * builder.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using DALMELIO.Rapid.Domain.Products;

namespace DALMELIO.Rapid.Persistence.Common.Configuration
{
    public class ProductConfiguration : EntityTypeConfiguration<Product>
    {
        public ProductConfiguration()
        {
            ToTable("rapid_product");
            // Id alone is the key. The database assigns it on insert and Entity Framework reads it
            // back, so a value set on a new product is not sent.
            HasKey(p => p.Id);
            Property(p => p.Id)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Configuring Id again adds the column name to the same property settings above and
            // keeps the identity option.
            Property(p => p.Id).HasColumnName("rapid_product_id");
            Property(p => p.ProductId).HasColumnName("product_id");
            Property(p => p.ProductName).HasColumnName("product_name");
            Property(p => p.ProductType).HasColumnName("product_type");
            Property(p => p.ParentProductName).HasColumnName("parent_product");
            Property(p => p.HasImage).HasColumnName("has_image");
            Property(p => p.CatalogNumber).HasColumnName("catalog_number");
            Property(p => p.Enabled).HasColumnName("enabled");
            Property(p => p.Rank).HasColumnName("rank");
            Property(p => p.RowStatus).HasColumnName("row_status");
            Property(p => p.SiteId).HasColumnName("site_id");
            Property(p => p.SourceRowId).HasColumnName("source_row_id");
            Property(p => p.Status).HasColumnName("status");
            Property(p => p.TaskId).HasColumnName("task_id");
            Property(p => p.VendorBucketId).HasColumnName("bucket_id");
            Property(p => p.VendorId).HasColumnName("vendor_id");
            Property(p => p.SearchRank).HasColumnName("search_rank");
            Property(p => p.ParentProductId).HasColumnName("parent_id");
            Property(p => p.ParentRowId).HasColumnName("parent_row_id");

            // Each child collection is one-to-many. Every child row must reference exactly one
            // product through its own ProductId, so a child cannot be saved without a product.
            HasMany(p => p.Categories)
                .WithRequired(c => c.Product)
                .HasForeignKey(pc => pc.ProductId);

            HasMany(p => p.Prices)
                .WithRequired(pr => pr.Product)
                .HasForeignKey(pr => pr.ProductId);

            HasMany(p => p.ProductUrls)
                .WithRequired(pu => pu.Product)
                .HasForeignKey(pu => pu.ProductId);

            HasMany(p => p.CompressionGroups)
                .WithRequired(ptcg => ptcg.Product)
                .HasForeignKey(ptcg => ptcg.ProductId);

            HasMany(p => p.ExecutionException)
                .WithRequired(ee => ee.Product)
                .HasForeignKey(ee => ee.ProductId);
        }
    }
}
