/*
 * Answers article list, author, custom property and section lookups for one site by querying
 * Elasticsearch through ElasticsearchService and copying the returned hits into the core article
 * entities. Every public method creates a fresh result collection, stores it in its own field and
 * returns it, so each field holds only that method's most recent result. Hits are read from
 * Hits.Hits and mapped field by field. Nested lists such as authors or custom properties are
 * flattened into one row per item, each tagged with the hit's id.
 */
using System;
using System.Linq;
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
  public class ArticleSearchElasticsearchDataManager : IArticleSearchDataManager
  {
    /// <summary>
    /// Passed to every service call except SearchArticlesForArticleList, which receives only the
    /// query parameter.
    /// </summary>
    private int _siteId;
    private ElasticsearchService _elasticsearchService = new ElasticsearchService();
    private ArticleCustomPropertyCollection _articleCustomPropertyCollection;
    private ListArticleInformationCollection _articleInfoCollection;
    private AuthorInformationCollection _authorInformationCollection;
    private ArticleCollection _articleCollection;
    private ArticleSection _articleSection;

    public ArticleSearchElasticsearchDataManager(int siteId)
    {
      _siteId = siteId;
    }

    private int SiteId
    {
      get { return _siteId; }
    }

    public ListArticleInformationCollection GetArticleCollection(ArticleListQueryParameter parameter, bool isRandomized, int pageSize)
    {
      _articleInfoCollection = new ListArticleInformationCollection();

      // The search runs when the parameter reports valid content, when custom filters are set,
      // when the module is not hidden when empty, or when auto filtering is off; otherwise the
      // collection comes back empty.
      if (parameter.IsContentValid() || (parameter.CustomFilterParameterId.Count > 0 || ! parameter.HideModuleWhenEmpty || !parameter.AutoFilteringEnabled))
      {
        GeneralArticleResultDocument generalResult = this._elasticsearchService.SearchArticlesForArticleList(parameter);

        foreach (var hit in generalResult.Hits.Hits)
        {
          ListArticleInformation articleInfo = new ListArticleInformation();
          Article article = new Article();

          article.Id = hit.Id;
          article.Title = hit.Fields.Name;
          article.Summary = hit.Fields.Synopsis;
          article.ShortTitle = hit.Fields.ShortTitle;
          article.ThumbnailImageCode = hit.Fields.ThumbnailImageCode;
          article.FeaturedIdentifier = hit.Fields.FeaturedIdentifier;
          article.SiteId = hit.Fields.SiteId;
          article.OpenInNewWindow = hit.Fields.OpenInNewWindow;
          article.TypeId = hit.Fields.ArticleType.Id;

          // Date holds a four-digit year followed by a day-of-year number. The year becomes the
          // first day of that year and the day number minus one is added, so a day part of 1 stays
          // on that first day and 45 lands 44 days later.
          DateTime year = new DateTime(int.Parse(hit.Fields.Date.Substring(0, 4)), 1, 1);
          article.DatePublished = year.AddDays(int.Parse(hit.Fields.Date.Substring(4)) - 1);

          articleInfo.Article = article;

          _articleInfoCollection.Add(articleInfo);
        }

        // TotalCount is capped at MaxNumberOfArticles when that is set and smaller: a cap of 10
        // against 37 hits reports 10, while a cap of 50 reports 37.
        if (parameter.MaxNumberOfArticles != null && parameter.MaxNumberOfArticles < generalResult.Hits.Total)
          _articleInfoCollection.TotalCount = parameter.MaxNumberOfArticles.Value;
        else
          _articleInfoCollection.TotalCount = generalResult.Hits.Total;
      }

      return _articleInfoCollection;
    }

    public ArticleCustomPropertyCollection GetArticleCustomProperties(string articleIds, NameValueCollection articleListDisplaySetting)
    {
      _articleCustomPropertyCollection = new ArticleCustomPropertyCollection();

      GeneralArticleResultDocument generalResult = this._elasticsearchService.GetArticleCustomProperties(SiteId, articleIds, articleListDisplaySetting);

      // The service is called even for empty articleIds, but its hits are mapped only when ids
      // were given and hits came back.
      if (!String.IsNullOrEmpty(articleIds) && generalResult.Hits.Hits != null && generalResult.Hits.Hits.Count > 0)
      {
        foreach (var hit in generalResult.Hits.Hits)
        {
          // Each custom property of each hit becomes its own row carrying that hit's id as
          // ArticleId.
          foreach (var customProperty in hit.Fields.CustomProperties)
          {
            ArticleCustomProperty articleCustomProperty = new ArticleCustomProperty();

            articleCustomProperty.ArticleId = hit.Id;
            articleCustomProperty.CustomPropertyId = customProperty.CustomPropertyId;
            articleCustomProperty.CustomPropertyName = customProperty.CustomPropertyName;
            articleCustomProperty.CustomPropertyValue = customProperty.CustomPropertyValue;

            _articleCustomPropertyCollection.Add(articleCustomProperty);
          }
        }
      }

      return _articleCustomPropertyCollection;
    }

    public ArticleCollection GetArticles(int articleTypeId, int contentTypeId, int contentId)
    {
      _articleCollection = new ArticleCollection();

      // Hits are mapped like the list search, without the article type id, and each becomes an
      // Article rather than a list entry.
      GeneralArticleResultDocument generalResult = this._elasticsearchService.GetArticlesByProductId(SiteId, articleTypeId, contentId);

      foreach (var hit in generalResult.Hits.Hits)
      {
        Article article = new Article();

        article.Id = hit.Id;
        article.Title = hit.Fields.Name;
        article.Summary = hit.Fields.Synopsis;
        article.ShortTitle = hit.Fields.ShortTitle;
        article.ThumbnailImageCode = hit.Fields.ThumbnailImageCode;
        article.FeaturedIdentifier = hit.Fields.FeaturedIdentifier;
        article.SiteId = hit.Fields.SiteId;
        article.OpenInNewWindow = hit.Fields.OpenInNewWindow;

        DateTime year = new DateTime(int.Parse(hit.Fields.Date.Substring(0, 4)), 1, 1);
        article.DatePublished = year.AddDays(int.Parse(hit.Fields.Date.Substring(4)) - 1);

        _articleCollection.Add(article);
      }

      return _articleCollection;
    }

    public ArticleSection GetArticleSection(int articleSectionId)
    {
      _articleSection = new ArticleSection();

      GeneralArticleResultDocument generalResult = this._elasticsearchService.GetArticleSection(SiteId, articleSectionId);

      if (generalResult.Hits.Hits != null && generalResult.Hits.Hits.Count > 0)
      {
        // Only the first hit is examined, and within it the section whose id matches; if none
        // matches, the returned section keeps its default values.
        ArticleSectionDocument articleSectionDocument = generalResult.Hits.Hits[0].Fields.Sections.FirstOrDefault(x => x.SectionId == articleSectionId);

        if (articleSectionDocument != null)
        {
          _articleSection.Id = articleSectionDocument.SectionId;
          _articleSection.PageNumber = articleSectionDocument.PageNumber;
        }
      }

      return _articleSection;
    }

    public AuthorInformationCollection GetAuthorInformation(string articleIds)
    {
      _authorInformationCollection = new AuthorInformationCollection();

      GeneralArticleResultDocument generalResult = this._elasticsearchService.GetAuthorInformation(SiteId, articleIds);

      //Set Author Collection
      if (!String.IsNullOrEmpty(articleIds) && generalResult.Hits.Hits != null && generalResult.Hits.Hits.Count > 0)
      {
        // Each author of each hit becomes one AuthorInformation with a new Author and the hit's
        // id, so an article with three authors yields three entries.
        foreach (var hit in generalResult.Hits.Hits)
        {
          foreach (var author in hit.Fields.Authors)
          {
            AuthorInformation authorInformation = new AuthorInformation();
            authorInformation.Author = new Entities.Author();

            authorInformation.ArticleId = hit.Id;
            authorInformation.Author.Title = author.Title;
            authorInformation.Author.FirstName = author.FirstName;
            authorInformation.Author.LastName = author.LastName;

            _authorInformationCollection.Add(authorInformation);
          }
        }
      }

      return _authorInformationCollection;
    }
  }
}
