/*
 * Maps Url to the rapid_url table with an identity key and links it to its ProductToUrls entries.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using DALMELIO.Rapid.Domain.Products;

namespace DALMELIO.Rapid.Persistence.Common.Configuration
{
    public class UrlConfiguration : EntityTypeConfiguration<Url>
    {
        public UrlConfiguration()
        {
            ToTable("rapid_url");
            HasKey(url => url.Id);
            Property(url => url.Id)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(url => url.Id).HasColumnName("url_id");
            Property(url => url.UrlName).HasColumnName("url_name");
            Property(url => url.ProductUrl).HasColumnName("url");

            // Each ProductToUrls entry must reference one Url through UrlId, which makes Url the
            // one side of a one-to-many link.
            HasMany(url => url.ProductToUrls)
               .WithRequired(ptu => ptu.Url)
               .HasForeignKey(ptu => ptu.UrlId);
        }
    }
}
