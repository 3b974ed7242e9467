/*
 * Defines a named, titled product compression group on a site with display flags, a default flag
 * and a sort order, and prints the title, flags and site in ToString.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ProductCompressionGroup : EntityBase
    {
        public string GroupName { get; set; }
        public string GroupTitle { get; set; }
        public int SiteId { get; set; }
        public bool ShowInMatrix { get; set; }
        public bool ShowProductCount { get; set; }
        public bool ExpandProducts { get; set; }
        public bool IsDefault { get; set; }
        public int SortOrder { get; set; }

        public override string ToString()
        {
            // Each value follows a line feed after the base class text; booleans print as True or
            // False, since bool formats that way in every culture.
            StringBuilder str = new StringBuilder(base.ToString());
            str.AppendFormat("\nGroupTitle = {0}", GroupTitle);
            str.AppendFormat("\nShowProductCount = {0}", ShowProductCount);
            str.AppendFormat("\nShowInMatrix = {0}", ShowInMatrix);
            str.AppendFormat("\nExpandProducts = {0}", ExpandProducts);
            str.AppendFormat("\nSiteId = {0}", SiteId);
            str.AppendFormat("\nIsDefault = {0}", IsDefault);
            return str.ToString();
        }
    }
}
