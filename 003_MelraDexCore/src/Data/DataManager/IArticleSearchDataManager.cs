using System.Collections.Specialized;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Web.UI.Articles;
using MelraDex.Core.Data.Dao.Interfaces;
using NLog;
using MelraDex.Elastic.Core;

namespace MelraDex.Core.Data.DataManager
{
    /// <summary>
    /// Provides article searching functionality
    /// </summary> 
    public interface IArticleSearchDataManager
    {
        /// <summary>
        /// Get custom properties for each article.  Custom properties are defined as those defined for a article type and that are set to display in article list views.
        /// </summary>
        /// <param name="articleListDisplaySetting">Custom properties are defined as those defined for a article  type and that are .</param>
        /// <param name="articleIds">Comma delimited string of valid article ids.</param>
        ArticleCustomPropertyCollection GetArticleCustomProperties(string articleIds, NameValueCollection articleListDisplaySetting);

        /// <summary>
        /// Retrieves information on the Section a article is found in.
        /// </summary>
        /// <param name="articleSectionId">An valid articleSectionId.</param>
        /// <returns>
        /// Instance of <see cref="ArticleSection"/>.
        /// </returns>
        ArticleSection GetArticleSection(int articleSectionId);

        /// <summary>
        /// Retrieves information on authors for a collection of articles.
        /// </summary>
        /// <param name="articleIds">Comma delimited string of valid article ids.</param>
        /// <returns>
        /// Instance of <see cref="AuthorInformationCollection"/>.
        /// </returns>
        AuthorInformationCollection GetAuthorInformation(string articleIds);

        /// <summary>
        /// Retrieves information on a collection of articles.
        /// </summary>
        /// <param name="parameter">Component for querying database for a set of articles.</param>
        /// <param name="pageSize">Number of articles to be necessary on each page of pagination should one exist.</param>
        /// <returns>
        /// Instance of <see cref="ListArticleInformationCollection"/>.
        /// </returns>
        ListArticleInformationCollection GetArticleCollection(ArticleListQueryParameter parameter, bool isRandomized, int pageSize);

        /// <summary>
        /// Returns the articles of one article type tied to a single piece of content, named by its
        /// content type and id.
        /// </summary>
        ArticleCollection GetArticles(int articleTypeId, int contentTypeId, int contentId);
    }
}
