/*
 * Positions 0 to 3 of the four article list filters. Code indexing by them depends on this order.
 */
namespace MelraDex.Core.Helpers
{
    public static class ArticleListFilterIndex
    {
        public const int ArticleTypeFilterIndex = 0;
        public const int CategoryFilterIndex = 1;
        public const int FeaturedLevelFilterIndex = 2;
        public const int SearchOptionFilterIndex = 3;
    }
}
