/*
 * Sort choices for article lists, with None as the default value.
 */
namespace MelraDex.Core.Web.UI.Articles
{
    public enum SortOrder
    {
        None,
        Ascending,
        Descending,
        Random
    }
}
