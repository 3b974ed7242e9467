/*
 * Collects the attribute names, property names and schema.org type URLs used for microdata markup,
 * and maps a SchemaType to its type URL and item property. Both lookups return an empty string for
 * values they do not handle, so callers test for empty rather than catch an error. The rating
 * bounds are strings, ready to be written as attribute values.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Helpers
{
    public class SearchEngineMarkupVocabulary
    {
        public const string ReviewBodyAttributeValue = "reviewBody";
        public const string DescriptionAttributeValue = "description";
        public const string ItemReviewedAttributeValue = "itemReviewed";
        public const string DatePublishedAttributeValue = "datePublished";
        public const string AuthorAttributeValue = "author";
        public const string ReviewAttributeValue = "review";
        public const string ImageAttributeValue = "image";
        /// <summary>
        /// Ratings run from 1 to 5; these are the texts written for bestRating and worstRating.
        /// </summary>
        public const string BestRatingAttributeValue = "5";
        public const string WorstRatingAttributeValue = "1";

        public const string AggregateRatingAttribute = "aggregateRating";
        public const string DateModifiedAttribute = "dateModified";
        public const string ReviewCountAttribute = "reviewCount";
        public const string SameAsAttribute = "sameAs";
        public const string SkuAttribute = "sku";
        public const string ManufacturerAttribute = "manufacturer";
        public const string NameAttribute = "name";
        public const string LogoAttribute = "logo";
        public const string BestRatingAttribute = "bestRating";
        public const string WorstRatingAttribute = "worstRating";
        public const string RatingValueAttribute = "ratingValue";

        /// <summary>
        /// These are the three microdata attribute names; most of the other constants are values
        /// written into them.
        /// </summary>
        public const string ItemPropAttribute = "itemprop";
        public const string ItemScopeAttribute = "itemscope";
        public const string ItemTypeAttribute = "itemtype";

        public const string AggregateRatingSchemaLink = "http://schema.org/AggregateRating";
        public const string ProductSchemaLink = "http://schema.org/Product";
        public const string WebpageSchemaLink = "http://schema.org/WebPage";
        public const string RatingSchemaLink = "http://schema.org/Rating";
        public const string ReviewSchemaLink = "http://schema.org/Review";
        public const string ArticleSchemaLink = "http://schema.org/Article";

        /// <summary>
        /// Author and Image hold the same text as AuthorAttributeValue and ImageAttributeValue.
        /// </summary>
        public const string Author = "author";
        public const string Image = "image";
        public const string ArticleBody = "articleBody";

        public static string GetSchemaTypeUrl(SchemaType schemaType)
        {
            switch (schemaType)
            {
                case SchemaType.Product:
                    return ProductSchemaLink;
                case SchemaType.WebPage:
                    return WebpageSchemaLink;
                case SchemaType.AggreageRating:
                    return AggregateRatingSchemaLink;
                case SchemaType.Review:
                    return ReviewSchemaLink;
                case SchemaType.Article:
                    return ArticleSchemaLink;
                // Any SchemaType without a case falls through to here. For example,
                // SchemaType.Review gives ReviewSchemaLink, while an unmapped value gives an empty
                // string.
                default:
                    return string.Empty;
            }
        }

        public static string GetItemProperty(SchemaType schemaType)
        {
            // Only AggreageRating maps to a property name, aggregateRating; every other type gives
            // an empty string.
            if (schemaType == SchemaType.AggreageRating)
            {
                return AggregateRatingAttribute;
            }

            return string.Empty;
        }
    }
}
