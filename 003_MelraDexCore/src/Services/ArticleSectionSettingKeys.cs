/*
 * Section setting names. EnableResourceReordering has the same string as in
 * ArticleResourceSettingKeys, while DisabledResourceTypes is plural.
 */
namespace MelraDex.Core.Services
{
    public static class ArticleSectionSettingKeys
    {
        public const string EnableResourceReordering = "EnableResourceReordering";
        public const string DisabledResourceTypes = "DisabledResourceTypes";
        public const string Locked = "Locked";
        public const string EnableChangeCssClass = "EnableChangeCssClass";
        public const string IsTitleOptional = "IsTitleOptional";
    }
}
