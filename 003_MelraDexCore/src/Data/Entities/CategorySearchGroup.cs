using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable]
    public class CategorySearchGroup : EntityBase
    {
        public int CategoryId { get; set; }
        public int SearchGroupId { get; set; }
        public bool Searchable { get; set; }
        public int SearchSortOrder { get; set; }
        public string MatrixPrefix { get; set; }
        public string MatrixSuffix { get; set; }
        public bool IncludeAllOptions { get; set; }
        public bool ExpandOnLoad { get; set; }
        /// <summary>
        /// When set, the options under this group are hidden or filtered.
        /// </summary>
        public bool FilterSearchOptions { get; set; } // to hide or filter search options under search group
        public string DisplayName { get; set; }
        /// <summary>
        /// DisplayOptions is a plain int; its values are not set here.
        /// </summary>
        public int DisplayOptions { get; set; }

        /// <summary>
        /// Config option for how wide the search group should be within the module (from 0.1 to 1)
        /// </summary>
        public double CssWidth { get; set; }

        ///<summary>
        /// Big list of Antibodies, with sub-antibody options pass-through. 
        /// Pass the list to Antibody Matrix, who will unpack the sub-options.
        ///</summary>
        public bool SendToMatrix { get; set; }
    }
}
