/*
 * Maps Specification rows to the rapid_product_specification table with a two-part key.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using DALMELIO.Rapid.Domain.Products;

namespace DALMELIO.Rapid.Persistence.Common.Configuration
{
    public class SpecificationConfiguration : EntityTypeConfiguration<Specification>
    {
        public SpecificationConfiguration()
        {
            ToTable("rapid_product_specification");
            // The key is the pair Id and ContentId, in that order, so key lookups such as Find
            // need both values in this order. The database still generates Id on its own.
            HasKey(s => new { s.Id, s.ContentId });
            Property(s => s.Id)
            .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(s => s.Id).HasColumnName("specification_id");
            Property(s => s.ContentId).HasColumnName("content_id");
            Property(s => s.SpecificationTypeId).HasColumnName("spec_type_id");
            Property(s => s.SpecificationValue).HasColumnName("specification");
            Property(s => s.ItemType).HasColumnName("item_type");
        }
    }
}
