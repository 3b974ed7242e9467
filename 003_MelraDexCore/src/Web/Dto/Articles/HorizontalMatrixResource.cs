/*
 * Resource subtype configuring a horizontal product matrix: which products or category to draw
 * from and which parts of each entry to show or truncate. The constructor fixes the resource type;
 * every setting is persistable, with a same-named constant in AttributeNames.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class HorizontalMatrixResource : Resource
    {
        internal new struct AttributeNames
        {
            internal const string ProductIds = "ProductIds";

            internal const string CategoryId = "CategoryId";

            internal const string DescriptionTruncationLength = "DescriptionTruncationLength";

            internal const string DisplayCatalogNumber = "DisplayCatalogNumber";

            internal const string DisplayCategoryDescription = "DisplayCategoryDescription";

            internal const string HideProductDescription = "HideProductDescription";
        }

        public HorizontalMatrixResource()
        {
            ResourceType = ResourceType.HorizontalMatrix;
        }

        /// <summary>
        /// ProductIds, CategoryId and DescriptionTruncationLength are kept as strings, so nothing
        /// in this class checks that they hold numbers.
        /// </summary>
        [PersistableProperty]
        public string ProductIds { get; set; }

        [PersistableProperty]
        public string CategoryId { get; set; }

        [PersistableProperty]
        public string DescriptionTruncationLength { get; set; }

        [PersistableProperty]
        public bool DisplayCatalogNumber { get; set; }

        [PersistableProperty]
        public bool DisplayCategoryDescription { get; set; }

        [PersistableProperty]
        public bool HideProductDescription { get; set; }
    }
}
