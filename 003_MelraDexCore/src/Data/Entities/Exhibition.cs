/*
 * Describes an exhibition on a site, with name, title, description, logo, date range and article
 * id, and writes the values out one per line in ToString for diagnostics.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class Exhibition : EntityBase
    {
        public int SiteId { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string LogoName { get; set; }
        public int ArticleId { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(base.ToString());
            sb.AppendLine();
            // AppendLine ends each line with Environment.NewLine; a null Name, Title or
            // Description prints as an empty value because string concatenation treats null as
            // empty.
            sb.AppendLine("SiteId = " + this.SiteId.ToString());
            sb.AppendLine("Name = " + this.Name);
            sb.AppendLine("Title = " + this.Title);
            sb.AppendLine("Description = " + this.Description);
            sb.AppendLine("StartDate = " + this.StartDate.ToString());
            sb.AppendLine("EndDate = " + this.EndDate.ToString());
            sb.AppendLine("ArticleId = " + this.ArticleId.ToString());
            return sb.ToString();
        }
    }
}
