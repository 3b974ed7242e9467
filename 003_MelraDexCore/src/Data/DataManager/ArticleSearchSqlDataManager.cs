/*
 * Serves the same article search calls from the SQL side by passing each one unchanged to an
 * ArticleService obtained from ServiceFactory when the instance is created. Results, empty cases
 * and errors are whatever that service returns.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Web.UI.Articles;
using MelraDex.Core.Services;
using MelraDex.Elastic.Core;
using MelraDex.Elastic.Core.QueryBuilders.Document;
using System.Collections.Specialized;

namespace MelraDex.Core.Data.DataManager
{
  public class ArticleSearchSqlDataManager : IArticleSearchDataManager
  {
    private int _siteId;
    /// <summary>
    /// One ArticleService per manager instance, created by the field initializer and reused by
    /// every method.
    /// </summary>
    private ArticleService _articleService = ServiceFactory.CreateService<ArticleService>();

    public ArticleSection GetArticleSection(int articleSectionId)
    {
      return _articleService.GetArticleSection(articleSectionId);
    }

    public ListArticleInformationCollection GetArticleCollection(ArticleListQueryParameter parameter, bool isRandomized, int pageSize)
    {
      return _articleService.GetArticleCollection(parameter, isRandomized, pageSize);
    }

    public AuthorInformationCollection GetAuthorInformation(string articleIds)
    {
      return _articleService.GetAuthorInformation(articleIds);
    }

    public ArticleCollection GetArticles(int articleTypeId, int contentTypeId, int contentId)
    {
      return _articleService.GetArticles(articleTypeId, contentTypeId, contentId);
    }

    public ArticleCustomPropertyCollection GetArticleCustomProperties(string articleIds, NameValueCollection articleListDisplaySetting)
    {
      return _articleService.GetArticleCustomProperties(articleIds, articleListDisplaySetting);
    }

    /// <summary>
    /// Rating lookup with an optional section id; null is passed through as is.
    /// </summary>
    public int GetArticleRating(int articleId, int? articleSectionId)
    {
      return _articleService.GetArticleRating(articleId, articleSectionId);
    }
  }
}
