namespace MelraDex.Core.Helpers
{
    public static class MediaFolders
    {
        /// <summary>
        /// in use: editor base url
        /// </summary>
        public const string ArticleSectionFolder = @"Article\Section";
        public const string SiteFolder = "Site";

        /// <summary>
        /// in use: ui
        /// </summary>
        public const string ProductFolder = "Product";

        /// <summary>
        /// In use: ui
        /// </summary>
        public const string VendorFolder = "Vendor";
        
        public const string ArticleFolder = "Article";
        /// <summary>
        /// The verbatim @ prefix has no effect here because the string has no backslashes.
        /// </summary>
        public const string ExhibitionFolderName = @"Exhibition";
        public const string SponsorFolder = @"Sponsor";
    }
}
