using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data access for links between article types and templates.
    /// </summary>
    public interface IArticleTypeTemplateDao : IDao<ArticleTypeTemplate>
    {
        ArticleTypeTemplate GetArticleTypeTemplate(int articleTypeId, int templateId);

        ArticleTypeTemplateCollection GetArticleTypeTemplates(int articleTypeId);

        /// <summary>
        /// Gets the article type template for the pageId
        /// </summary>
        /// <param name="pageId">The page id.</param>
        /// <returns>An article type.</returns>
        ArticleTypeTemplate GetArticleTypeTemplate(int pageId);

        /// <summary>
        /// Returns every type-to-template link for a site.
        /// </summary>
        ArticleTypeTemplateCollection GetArticleTypeTemplatesForSite(int siteId);
    }
}
