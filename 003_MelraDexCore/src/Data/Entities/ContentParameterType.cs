/*
 * Groups fixed string keys for content parameter types, plus one date pattern. Because these are
 * const, their values are compiled into any assembly that uses them.
 */
namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a parameter type for module, category, product, page or media
    /// </summary>
    public class ContentParameterType 
    {
        /// <summary>
        /// Changing any value here needs every dependent assembly rebuilt, or those assemblies keep
        /// the old text.
        /// </summary>
        public const string SpecificationTypeHelpHtml = "SpecificationType.HelpHTML";
        public const string SpecificationTypeHelpLink = "SpecificationType.HelpLink";
        public const string GuidedBrowseModuleTitleRule = "GuidedBrowse.ModuleTitleRule";
        public const string FixedGuidedBrowseModuleTitleRule = "FixedGuidedBrowse.ModuleTitleRule";
        public const string ReviewArticleStatus = "ReviewArticleStatus";
        public const string ReviewArticleMessage = "ReviewArticleMessage";
        /// <summary>
        /// A .NET custom date format of two-digit month, two-digit day and four-digit year, so a
        /// date formats as 03/07/2021.
        /// </summary>
        public const string DisableDate = "MM/dd/yyyy";
        public const string SearchOptionChildren = "SearchOption.Children";
        public const string FixedGuidedBrowseHasImage = "FixedGuidedBrowse.HasImage";
    }
}
