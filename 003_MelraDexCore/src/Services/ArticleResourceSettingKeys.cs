/*
 * Resource setting names. DisabledResourceType here is singular, unlike the plural key in
 * ArticleSectionSettingKeys.
 */
namespace MelraDex.Core.Services
{
    public static class ArticleResourceSettingKeys
    {
        public const string EnableResourceReordering = "EnableResourceReordering";
        public const string DisabledResourceType = "DisabledResourceType";
    }
}
