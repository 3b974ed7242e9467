/*
 * Internal plugin contract producing HTML for an article on a site page.
 */
namespace MelraDex.Core.Web.UI.Articles.Plugin
{
    internal interface IArticlePlugin
    {
        string GenerateHTML(int articleId, Core.Web.Dto.Articles.Resource resource, int siteId, string pageName, string pageTitle);
    }
}
