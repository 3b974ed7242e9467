/*
 * Search group as an id paired with its option names in one string.
 */
namespace MelraDex.Elastic.Core.SearchModels
{
    public class SearchSearchGroupModel
    {
        #region Properties

        public int Id { get; set; }

        public string SearchOptionNames { get; set; }

        #endregion
    }
}
