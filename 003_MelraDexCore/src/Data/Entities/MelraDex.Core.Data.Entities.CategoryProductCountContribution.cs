namespace MelraDex.Core.Data.Entities
{

    /// <summary>
    /// Represents an CategoryProductCountContribution entity in VP.
    /// </summary>
    public class CategoryProductCountContribution : EntityBase
    {
        /// <summary>
        /// Gets and sets the CategoryId.
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// Gets and sets the SubCategoryId.
        /// </summary>
        public int? SubcategoryId { get; set; }

        /// <summary>
        /// Gets and sets the ProductId.
        /// </summary>
        public int? ProductId { get; set; }
    }
}
