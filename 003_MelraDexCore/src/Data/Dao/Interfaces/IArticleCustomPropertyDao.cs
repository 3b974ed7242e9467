/*
 * Reads and deletes article custom property values per article, per property, by id or by name, in
 * bulk for articles given as an id string, and through an ArticleListQueryParameter query.
 */
using System.Collections.Generic;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Web.UI.Articles;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IArticleCustomPropertyDao : IDao<ArticleCustomProperty>
    {
        void DeleteArticleCustomProperty(int siteId);

        ArticleCustomPropertyCollection GetArticleCustomProperty(int articleId);

        void DeleteArticleCustomPropertyForArticle(int articleId);

        void DeleteArticleCustomPropertyByCustomProperty(int customPropertyId);

        /// <summary>
        /// Combines an article list query with custom property ids, and is the only member here
        /// that takes a List rather than an id string.
        /// </summary>
        ArticleCustomPropertyCollection GetArticleCustomProperties(ArticleListQueryParameter parameter, List<int> customPropertyIds);

        ArticleCustomPropertyCollection GetArticleCustomPropertiesByArticleIdsCustomPropertyIds(string articleIds, string customPropertyIds);

        /// <summary>
        /// Groups results in a dictionary keyed by int, one collection per key, instead of one flat
        /// collection.
        /// </summary>
        Dictionary<int, ArticleCustomPropertyCollection> GetArticlesCustomPropertyList(string articleIds);

        ArticleCustomProperty GetArticleCustomPropertyById(int articleId, int customPropertyId);

        ArticleCustomProperty GetArticleCustomPropertyByName(int articleId, string customPropertyName);

        /// <summary>
        /// siteId is nullable; how null is treated is up to the implementation.
        /// </summary>
        ArticleCustomPropertyCollection GetArticleOverallRatingCustomProperties(int? siteId);

        /// <summary>
        /// Takes the article ids as a single string and one property name, and returns the matches
        /// as a collection.
        /// </summary>
        ArticleCustomPropertyCollection GetArticleCustomPropertyByCustomPropertyNameArticleIdList(
                                            string articleIdList, string customPropertyName);
    }
}
