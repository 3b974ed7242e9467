using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents the relationship between Products.
    /// </summary>
    [Serializable]
    public class ProductToProduct : EntityBase
    {
        /// <summary>
        /// Links a child product to its parent; SortOrder sets the order among the children of one
        /// parent.
        /// </summary>
        public int ParentProductId { get; set; }
        public int ProductId { get; set; }
        public int SortOrder { get; set; }
    }
}
