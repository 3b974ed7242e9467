/*
 * Configures a fixed guided browse for a category: name, prefix, suffix and naming rules, an
 * optional segment size and a set of boolean switches.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class FixedGuidedBrowse : EntityBase
    {
        public int CategoryId { get; set; }
        /// <summary>
        /// Nullable, so a browse may have no segment size; the booleans below are false when never
        /// set.
        /// </summary>
        public int? SegmentSize { get; set; }
        public string Name { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public string NamingRule { get; set; }
        public bool BuildOptionList { get; set; }
        public bool IsDynamic { get; set; }
        public bool IsClean { get; set; }
        public bool IncludeInSitemap { get; set; }
        public bool Prebuilt { get; set; }
        public string SecondaryNamingRule { get; set; }
        public bool ExcludePrimaryOptions { get; set; }
       
    }


}
