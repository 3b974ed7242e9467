using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using System.Collections.Generic;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data access for article sections.
    /// </summary>
    public interface IArticleSectionDao : IDao<ArticleSection>
    {

        /// <summary>
        /// Method that gets all of the articleSectionss
        /// </summary>
        /// <returns>ArticleSection collection.</returns>
        ArticleSectionCollection GetArticleSections(int articleId);

        /// <summary>
        /// Deletes the article sections given the article id.
        /// </summary>
        /// <param name="articleId">The article id.</param>
        void DeleteByArticleId(int articleId);

        /// <summary>
        /// Removes sections for a whole site.
        /// </summary>
        void DeleteArticleSections(int siteId);

        /// <summary>
        /// Returns the sections of each article grouped by article id.
        /// </summary>
        Dictionary<int, ArticleSectionCollection> GetArticleSections(string articleIds);

        /// <summary>
        /// Returns text per section id, from ids passed as one string.
        /// </summary>
        Dictionary<int, string> GetArticleTextByArticleSections(string articleSectionIds);

        /// <summary>
        /// Saves a section whose id is set by the caller, not generated.
        /// </summary>
        void SaveArticleSectionWithIdentity(ArticleSection articleSection);
    }
}
