/*
 * Article-level setting names for locked sections and section reordering.
 */
namespace MelraDex.Core.Services
{
    public static class ArticleSettingKeys
    {
        public const string LockedSections = "LockedSections";
        public const string EnableSectionReordering = "EnableSectionReordering";
    }
}
