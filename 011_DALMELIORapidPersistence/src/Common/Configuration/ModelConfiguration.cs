/*
 * Maps the Model entity onto the rapid_model table for Entity Framework, giving each property its
 * column name and making Id a database-generated identity key. RapidContext registers this class
 * when it builds the model.
 */
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using DALMELIO.Rapid.Domain.Products;

namespace DALMELIO.Rapid.Persistence.Common.Configuration
{
    public class ModelConfiguration : EntityTypeConfiguration<Model>
    {
        public ModelConfiguration()
        {
            ToTable("rapid_model");

            Expression<System.Func<Model, object>> expression = p => new { p.Id };
            HasKey(expression);
            // Identity leaves the key value to the database on insert, which fits Repository.Store
            // treating an Id of 0 as a new row.
            Property(p => p.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(p => p.Id).HasColumnName("rapid_model_id");
            Property(p => p.ModelId).HasColumnName("model_id");
            Property(p => p.ModelName).HasColumnName("name");
            Property(p => p.ParentProductName).HasColumnName("product_name");
            Property(p => p.DisplayOrder).HasColumnName("display_order");
            Property(p => p.CatelogNumber).HasColumnName("catalog_number");
            Property(p => p.TaskId).HasColumnName("task_id");
            Property(p => p.RowStatus).HasColumnName("row_status");
            Property(p => p.Enabled).HasColumnName("enabled");
        }
    }
}
