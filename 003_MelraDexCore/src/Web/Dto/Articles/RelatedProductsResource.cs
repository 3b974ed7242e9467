/*
 * Holds settings for a related-products resource. All twelve values are marked
 * PersistableProperty, and the constructor fixes ResourceType to RelatedProduct.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class RelatedProductsResource : Resource
    {
        /// <summary>
        /// The constants are listed in a different order from the properties. Each one's text still
        /// equals a property name, so the order does not matter.
        /// </summary>
        internal struct AttributeNames
        {
            internal const string SpecificationLength = "SpecificationLength";
            internal const string ProductTitleLength = "ProductTitleLength";
            internal const string NavigateUrl = "NavigateUrl";
            internal const string DisplaySettings = "DisplaySettings";
            internal const string EnableRandomization = "EnableRandomization";
            internal const string TotalSlots = "TotalSlots";
            internal const string AssociatedSlots = "AssociatedSlots";
            internal const string EnableCompareButton = "EnableCompareButton";
            internal const string EnableCustomText = "EnableCustomText";
            internal const string CompareButtonCustomText = "CompareButtonCustomText";
            internal const string HideLearnMoreText = "HideLearnMoreText";
            internal const string ShowGetInfoLink = "ShowGetInfoLink";
        }

        public RelatedProductsResource()
        {
            ResourceType = ResourceType.RelatedProduct;
        }

        /// <summary>
        /// Both length limits are nullable, so an absent value stays distinct from 0.
        /// </summary>
        [PersistableProperty]
        public int? SpecificationLength { get; set; }

        [PersistableProperty]
        public int? ProductTitleLength { get; set; }

        [PersistableProperty]
        public string NavigateUrl { get; set; }

        [PersistableProperty]
        public string DisplaySettings { get; set; }

        /// <summary>
        /// TotalSlots and AssociatedSlots are also nullable. This class sets no relation between
        /// them, such as AssociatedSlots not exceeding TotalSlots.
        /// </summary>
        [PersistableProperty]
        public int? TotalSlots { get; set; }

        [PersistableProperty]
        public int? AssociatedSlots { get; set; }

        /// <summary>
        /// The bool switches here all start false.
        /// </summary>
        [PersistableProperty]
        public bool EnableRandomization { get; set; }

        [PersistableProperty]
        public bool EnableCompareButton { get; set; }

        [PersistableProperty]
        public bool EnableCustomText { get; set; }

        /// <summary>
        /// CompareButtonCustomText is a plain string beside EnableCustomText, and this class does
        /// not link the two values.
        /// </summary>
        [PersistableProperty]
        public string CompareButtonCustomText { get; set; }

        [PersistableProperty]
        public bool HideLearnMoreText { get; set; }

        [PersistableProperty]
        public bool ShowGetInfoLink { get; set; }    
    }
}
