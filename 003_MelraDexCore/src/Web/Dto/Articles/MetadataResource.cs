/*
 * Holds display flags and review details for an article metadata resource. The constructor sets
 * ResourceType to Metadata, and all nine values carry PersistableProperty.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class MetadataResource : Resource
    {
        /// <summary>
        /// Each constant matches a property name. The first group names the show flags and the
        /// second names the review strings.
        /// </summary>
        internal struct AttributeNames
        {
            internal const string IsShowArticleTitle = "IsShowArticleTitle";
            internal const string IsShowArticleSubTitle = "IsShowArticleSubTitle";
            internal const string IsShowAuthorDetails = "IsShowAuthorDetails";
            internal const string IsShowDatePublished = "IsShowDatePublished";
            internal const string IsShowArticleType = "IsShowArticleType";

            internal const string ReviewProductName = "ReviewProductName";
            internal const string ReviewVendorName = "ReviewVendorName";
            internal const string ReviewAuthorName = "ReviewAuthorName";
            internal const string ReviewAuthorEmail = "ReviewAuthorEmail";
        }

        /// <summary>
        /// Initializes a new instance of the MetadataResource class.
        /// </summary>
        public MetadataResource()
        {
            // Set in the constructor so a new instance reports Metadata without the caller
            // assigning ResourceType.
            ResourceType = ResourceType.Metadata;
        }

        /// <summary>
        /// All IsShow flags start false until they are set.
        /// </summary>
        [PersistableProperty]
        public bool IsShowArticleTitle { get; set; }

        [PersistableProperty]
        public bool IsShowArticleSubTitle { get; set; }

        [PersistableProperty]
        public bool IsShowAuthorDetails { get; set; }

        [PersistableProperty]
        public bool IsShowDatePublished { get; set; }

        [PersistableProperty]
        public bool IsShowArticleType { get; set; }

        /// <summary>
        /// The review strings start null until they are assigned.
        /// </summary>
        [PersistableProperty]
        public string ReviewProductName { get; set; }

        [PersistableProperty]
        public string ReviewVendorName { get; set; }

        [PersistableProperty]
        public string ReviewAuthorName { get; set; }

        [PersistableProperty]
        public string ReviewAuthorEmail { get; set; }
    }
}
