/*
 * Maps the Task entity to the rapid_task table, with a database-generated key and plain column
 * renames for its other properties.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using DALMELIO.Rapid.Domain.Tasks;

namespace DALMELIO.Rapid.Persistence.Common.Configuration
{
    public class TaskConfiguration: EntityTypeConfiguration<Task>
    {
        public TaskConfiguration()
        {
            ToTable("rapid_task");
            // Id is the only key, and the database fills it in on insert.
            HasKey(t => t.Id);
            Property(t => t.Id)
            .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(t => t.Id).HasColumnName("task_id");
            Property(t => t.Name).HasColumnName("name");
            Property(t => t.Status).HasColumnName("status");
            Property(t => t.Created).HasColumnName("created");
            Property(t => t.SiteId).HasColumnName("site_id");
            Property(t => t.VendorId).HasColumnName("vendor_id");
            // The Email property lives in user_email, not in a column named email.
            Property(t => t.Email).HasColumnName("user_email");
            Property(t => t.UserId).HasColumnName("user_id");
        }
    }
}
