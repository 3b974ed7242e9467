/*
 * Configures a guided browse for a category: name, prefix, suffix and naming rule, page size, sort
 * order, a starting method and flags for sitemap inclusion and prebuilt state.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class GuidedBrowse : EntityBase
    {
        public int CategoryId { get; set; }
        public string Name { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public string NamingRule { get; set; }
        public int PageSize { get; set; }
        public int SortOrder { get; set; }
        public GuidedBrowseStartingMethod  StartingMethod { get; set; }
        public bool IncludeInSitemap { get; set; }
        public bool Prebuilt { get; set; }
       
    }
}
