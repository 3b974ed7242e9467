/*
 * Carries the inputs GuidedBrowseQueryBuilder reads to build its guided browse SQL.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
    public class GuidedBrowseQueryParameter
    {
        /// <summary>
        /// Set as Character to select the search options whose names do not start with a letter.
        /// </summary>
        public const string NoneAlphaCharacters = "#";

        public string Character { get; set; }
        public int AlphabeticalIndexSearchGroupId { get; set; }
        public string AlphabeticalIndexSearchOptionIds { get; set; }
        public int CategoryId { get; set; }
        public string SelectedSearchOptionIds { get; set; }
        public int PageSize { get; set; }
        public bool PostAlphabetIndex { get; set; }
        public string PreviousAllSearchOptionIds { get; set; }
        public string FilterSearchOptionIds { get; set; }
        public bool OptionsOnly { get; set; }
    }
}
