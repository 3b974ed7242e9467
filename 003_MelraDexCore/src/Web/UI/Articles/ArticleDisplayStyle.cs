namespace MelraDex.Core.Web.UI.Articles
{
	/// <summary>
	/// Defines the Xhtml display styles for articles
	/// </summary>
	public static class ArticleDisplayStyle
	{
		#region Article Author

        /// <summary>
        /// The CSS style name of the article author
        /// </summary>
		public const string ArticleAuthor = "author";

        /// <summary>
        /// The CSS style name of the author name
        /// </summary>
        public const string AuthorName = "name";

        /// <summary>
        /// The CSS style name of the author link
        /// </summary>
        public const string AuthorLink = "authorArticleLink";

        /// <summary>
        /// The CSS style name of the author position
        /// </summary>
        public const string AuthorPosition = "position";

        /// <summary>
        /// The CSS style name of the author department
        /// </summary>
        public const string AuthorDepartment = "department";

        /// <summary>
        /// The CSS style name of the author organization
        /// </summary>
        public const string AuthorOrganization = "organization";

        /// <summary>
        /// The CSS style name of the about author panel on the 
        /// author profile page
        /// </summary>
        public const string AboutAuthor = "aboutAuthor";

        /// <summary>
        /// The CSS style name of the Author description
        /// </summary>
        public const string AuthorDescription = "description";

        /// <summary>
        /// The CSS style name of the printer friendly site image
        /// </summary>
        public const string PrinterFriendlySiteImage = "PrinterFriendlySiteImage";

        /// <summary>
        /// The CSS style name of the printer friendly article title
        /// </summary>
        public const string PrinterFriendlyArticleTitle = "PrinterFriendlyArticleTitle";

        /// <summary>
        /// The CSS style name of the printer friendly article type
        /// </summary>
        public const string PrinterFriendlyArticleType = "PrinterFriendlyArticleType";

        /// <summary>
        /// The CSS style name of the printer friendly date
        /// </summary>
        public const string PrinterFriendlyDate = "PrinterFriendlyDate";

        /// <summary>
        /// The CSS style name of the printer friendly author
        /// </summary>
        public const string PrintFriendlyAuthor = "printFriendlyAuthor";

        /// <summary>
        /// These values are written out as CSS class names. They must match the stylesheet text
        /// exactly, including case.
        /// </summary>
        public const string ArticleModule = "articleModule";

        /// <summary>
        /// Holds two class names separated by a space, so elements get both classes.
        /// </summary>
        public const string PagingHolderModule = "pagingHolder module";

        public const string PreviewPage = "previewPage";

        /// <summary>
        /// Same text as the LeadForm page name, but used here as a CSS class.
        /// </summary>
        public const string LeadForm = "LeadForm";

        /// <summary>
        /// Keep this text as written, since the stylesheet selects on it.
        /// </summary>
        public const string ArticleTools = "ArtilcleToolsPreview";

        public const string PageNumber = "pageNumber";

        public const string Section = "section";

        /// <summary>
        /// Capitalised, unlike most classes here. CSS class matching is case-sensitive.
        /// </summary>
        public const string Button = "Button";

        public const string PrinterFriendlySectionTitle = "printerFriendlySectionTitle";

        public const string SectionTitle = "sectionTitle";

        public const string PrintArticleButton = "PrintArticleButton";

        public const string ArticleToolsPrint = "articleToolsPrint";

        /// <summary>
        /// Shares its text with the HorizontalMatrix page name, but serves as a class here.
        /// </summary>
        public const string HorizontalMatrix = "HorizontalMatrix";

        /// <summary>
        /// The author degree, speaker title and type classes follow the naming of the author
        /// classes above.
        /// </summary>
        public const string AuthorDegree = "authorDegree";

        public const string AuthorSpeakerTitle = "speakerTitle";

        public const string AuthorType = "authorType";

		#endregion
	}
}
