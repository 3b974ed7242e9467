/*
 * Setting names, each value equal to its constant name. They are grouped for lead download,
 * category override and product override.
 */
namespace MelraDex.Core.Services
{
    public static class ContentToContentSettingKey
    {
        public const string IsRequiredToSubmitLeadToDownload = "IsRequiredToSubmitLeadToDownload";
        public const string IsDefaultArticleForCategory = "IsDefaultArticleForCategory";
        /// <summary>
        /// By their names, the category override keys are a flag followed by the value it
        /// overrides.
        /// </summary>
        public const string IsOverrideCategoryDetails = "IsOverrideCategoryDetails";
        public const string CategoryDescription = "CategoryDescription";
        /// <summary>
        /// The product override flag is followed by the image, title and description keys.
        /// </summary>
        public const string IsOverrideProductDetails = "IsOverrideProductDetails";
        public const string ProductImage = "ProductImage";
        public const string ProductTitle = "ProductTitle";
        public const string ProductDescription = "ProductDescription";
        /// <summary>
        /// ArticleSectionId and ContentBasedArticle close the list, outside the override groups.
        /// </summary>
        public const string ArticleSectionId = "ArticleSectionId";
        public const string ContentBasedArticle = "ContentBasedArticle";
        
    }
}
