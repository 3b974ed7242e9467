using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data access for resources attached to article sections.
    /// </summary>
    public interface IArticleResourceDao : IDao<ArticleResource>
    {
        /// <summary>
        /// Gets the Articleresource for ArticleSection.
        /// </summary>
        /// <param name="sectionId">Article section id.</param>
        /// <returns>Returns the article resource based on the section id.</returns>
        ArticleResourceCollection GetArticleResource(int sectionId);

        /// <summary>
        /// Gets the article resource collection by the parent article resource id
        /// </summary>
        /// <param name="parentResourceId">The parent article resource id</param>
        /// <returns>Article Resource collection</returns>
        ArticleResourceCollection GetArticleResourceByParentResourceId(int parentResourceId);

        /// <summary>
        /// Gets the article resource by ArticleSection Id and TemplateParentResourceId
        /// </summary>
        /// <param name="secctionId">Article Template section Id.</param>
        /// <param name="templateParentResourceId">Article template Resource for the section</param>
        /// <returns>Returns Resource given template section id.</returns>
        ArticleResource GetArticleResourceBySectionIdAndTemplateParentResourceId(int secctionId, int templateParentResourceId);

        /// <summary>
        /// Deletes the article resources given the article id.
        /// </summary>
        /// <param name="articleId">The article id.</param>
        void DeleteByArticleId(int articleId);

        /// <summary>
        /// Removes resources for a whole site, unlike DeleteByArticleId, which removes one
        /// article's.
        /// </summary>
        void DeleteArticleResource(int siteId);

        /// <summary>
        /// Gets the article resources.
        /// </summary>
        /// <param name="articleId">The article id.</param>
        /// <param name="resourceType">Type of the resource.</param>
        ArticleResourceCollection GetArticleResources(int articleId, ResourceType resourceType);
    }
}
