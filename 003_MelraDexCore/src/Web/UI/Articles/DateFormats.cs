namespace MelraDex.Core.Web.UI.Articles
{
    /// <summary>
    /// Defines the date formats for most of the pages in here
    /// </summary>
    public static class DateFormats
    {
        /// <summary>
        /// The date format
        /// </summary>
        public const string DateFormat = "MM-dd-yyyy";

        /// <summary>
        /// The date format to be used in RSS feed and sitemap
        /// </summary>
        public const string DateFormatArticle = "D";

        /// <summary>
        /// The time format to be used in RSS feed
        /// </summary>
        public const string TimeFormatArticle = "h:m:ss tt";

        /// <summary>
        ///  The long date format to be used on the public articles
        /// </summary>
        public const string DateFormatPublic = @"dddd, MMMM dd, yyyy";

        /// <summary>
        ///  The long date format to be used on the public site articles
        /// </summary>
        public const string PublicSiteArticleListDateFormat = @"dddd, MMMM dd, yyyy";

        /// <summary>
        /// The long date format for public site in abbreviation and culture-specific format
        /// </summary>
        public const string PublicSiteArticleListDateFormatForAbbr = @"o";
    }

}
