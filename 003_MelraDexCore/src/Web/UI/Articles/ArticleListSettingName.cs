/*
 * Declares a delegate mapping an integer setting id to its display string.
 */
namespace MelraDex.Core.Web.UI.Articles
{
    public delegate string ArticleListSettingName(int settingId);
}
