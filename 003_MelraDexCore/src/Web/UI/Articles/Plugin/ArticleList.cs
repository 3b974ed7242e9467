/*
 * Renders an HTML unordered list of articles from a list resource that carries pipe-separated
 * article ids and pipe-separated display-setting numbers. GenerateHTML walks the ids in order,
 * loads each article, skips missing or disabled ones, works out one link URL per article and opens
 * a list item whose class alternates between rows. For each item it walks the display settings in
 * their stored order and calls one private Render helper per setting, all writing into the same
 * HtmlTextWriter. The helpers rely on the writer's rule that queued attributes attach to the next
 * begin tag, so each AddAttribute must come straight before its RenderBeginTag.
 */
using System;
using System.IO;
using System.Globalization;
using System.Web.UI;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Web.Dto.Articles;
using MelraDex.Core.Services;
using Article = MelraDex.Core.Data.Entities.Article;
namespace MelraDex.Core.Web.UI.Articles.Plugin
{
    /// <summary>
    /// Generates article list.
    /// </summary>
    internal class ArticleList : IArticlePlugin
    {
        /// <summary>
        /// Used when the resource's SynopsisLength is not a valid integer, so a synopsis longer
        /// than 200 characters gets cut.
        /// </summary>
        private const int SynopsisDefaultLength = 200;
        /// <summary>
        /// Link text for the read-more link, written HTML-encoded by WriteLink.
        /// </summary>
        private const string ReadMoreText = "read more";

        /// <summary>
        /// Services are created once per plugin instance and shared by GenerateHTML and the
        /// instance helpers below.
        /// </summary>
        ArticleService _articleService = ServiceFactory.CreateService<ArticleService>();
        MediaService _mediaService = ServiceFactory.CreateService<MediaService>();
        ContentService _contentService = ServiceFactory.CreateService<ContentService>();
        SiteService _siteService = ServiceFactory.CreateService<SiteService>();

        /// <summary>
        /// Make HTML for ArticleListResource
        /// </summary>
        public string GenerateHTML(int articleId, Resource resource, int siteId, string pageName, string pageTitle)
        {
            // The resource must be an ArticleListResource or the cast throws; ArticleIds and
            // DisplaySettings are both '|'-separated strings, e.g. "12|7|30" and "1|0|3".
            ArticleListResource articleListResource = (ArticleListResource)resource;
            // An empty ArticleIds yields one empty entry, which fails int.TryParse below, so the
            // result is just an empty ul.
            string[] articleIds = articleListResource.ArticleIds.Split(new char[] { '|' });
            string[] displaySettings = articleListResource.DisplaySettings.Split(new char[] { '|' });

            StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(sw);

            if (!string.IsNullOrEmpty(articleListResource.CssClass))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, articleListResource.CssClass);
            }
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Ul);

            // Flips only after a list item has actually been rendered, so skipped ids do not break
            // the row alternation.
            bool alternatingItem = false;

            foreach (string strArticleId in articleIds)
            {
                int xmlarticleId = 0;

                // Entries that are not integers are skipped silently.
                if (int.TryParse(strArticleId, out xmlarticleId))
                {
                    Article article = _articleService.GetArticle(xmlarticleId);

                    // A missing or disabled article produces no li at all and does not flip the
                    // alternation flag.
                    if (article != null && article.Enabled)
                    {
                        // The article type decides whether the link goes to a related product
                        // instead of the article itself.
                        ArticleType at = _articleService.GetArticleType(article.TypeId);
                        string url = string.Empty;
                        var rowClass = "articleListRow module";

                    // The URL comes from one of three sources: the external URL for external
                    // articles, a linked product for content-based types, or the article's own
                    // page otherwise.
                    if (article.IsExternal)
                    {
                        rowClass = "articleListRow external module";
                        // ExternalUrlId must have a value when IsExternal is true; reading Value
                        // on an empty Nullable throws.
                        url = UrlProvider.GetExternalUrl(article.ExternalUrlId.Value, null, siteId);
                    }
                    else
                        if (at != null && at.ContentBased)
                        {
                            var contentToContent = _contentService.GetContentToContentCollection(
                                    ContentType.Product, ContentType.Article, article.Id.ToString(CultureInfo.InvariantCulture));

                            // Every related product flagged with ContentBasedArticle "True"
                            // overwrites url, so the last flagged one wins; if none is flagged,
                            // url stays empty.
                            foreach (var item in contentToContent)
                            {
                                var setting = _contentService.GetContentToContentSetting(item.Id, "ContentBasedArticle");
                                if (setting != null && setting.SettingValue == "True")
                                {
                                    url = UrlProvider.GenerateNavigateUrlForCurrentSite(ContentType.Product, item.AssociatedContentId, null);
                                }
                            }
                        }
                        else
                        {
                            url = UrlProvider.GenerateFullNavigateUrl(ContentType.Article, xmlarticleId, null);
                        }

                        // The first rendered row gets the plain row class and the second gets the
                        // extra "alternatingRow", then they keep alternating.
                        if(alternatingItem == true)
                        {
                            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, rowClass + " alternatingRow");
                            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Li);
                        }
                        else
                        {
                            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, rowClass);
                            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Li);
                        }

                        alternatingItem = !alternatingItem;

                        // The order of numbers in DisplaySettings sets the order of the parts
                        // inside each li; a repeated number renders that part twice.
                        foreach (string strArticleSetting in displaySettings)
                        {
                            int xmlArticleSetting = 0;
                            if (int.TryParse(strArticleSetting, out xmlArticleSetting))
                            {
                                // Any integer casts without error; a value that matches no case
                                // below renders nothing.
                                ArticleListDisplaySetting articleSetting = (ArticleListDisplaySetting)xmlArticleSetting;

                                switch (articleSetting)
                                {
                                    case ArticleListDisplaySetting.ThumbnailImage:
                                        RenderArticleThumbnailImage(htmlWriter, article, url, siteId, articleListResource);
                                        break;
                                    case ArticleListDisplaySetting.Title:
                                        RenderArticleTitle(htmlWriter, article, url);
                                        break;
                                    case ArticleListDisplaySetting.ArticleAuthorNames:
                                        RenderArticleAuthorNames(htmlWriter, article);
                                        break;
                                    case ArticleListDisplaySetting.DatePublished:
                                        RenderArticleDate(htmlWriter, article);
                                        break;
                                    case ArticleListDisplaySetting.ArticleType:
                                        RenderArticleType(htmlWriter, article);
                                        break;
                                    case ArticleListDisplaySetting.ArticleSynopsis:
                                        // Parsed again for every article and every synopsis
                                        // setting; a non-numeric value falls back to 200.
                                        int length = 0;
                                        if (!int.TryParse(articleListResource.SynopsisLength, out length))
                                        {
                                            length = SynopsisDefaultLength;
                                        }
                                        RenderArticleSynopsis(htmlWriter, article, url, length, articleListResource.ShowReadMoreLink);
                                        break;
                                    case ArticleListDisplaySetting.ArticleRating:
                                        // No section id is passed, so the rating is fetched for
                                        // the article alone.
                                        DisplayRating(article.Id, null, htmlWriter);
                                        break;
                                    case ArticleListDisplaySetting.Vendor:
                                        RenderArticleVendor(htmlWriter, article, siteId);
                                        break;
                                    case ArticleListDisplaySetting.VideoLength:
                                        RenderVideoLength(htmlWriter, article);
                                        break;

                                }
                            }

                        }

                        // Closes the li opened above; every rendered article gets exactly one li.
                        htmlWriter.RenderEndTag();
                    }
                }
            }
            // Closes the ul opened before the loop; the returned string is the whole list.
            htmlWriter.RenderEndTag();
            return sw.ToString();
        }

        /// <summary>
        /// Writes an h4 holding a link whose title attribute is the plain-text title and whose
        /// visible text is the possibly shortened title, written without encoding.
        /// </summary>
        private static void RenderArticleTitle(HtmlTextWriter htmlWriter, Article article, string url)
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "articleListTitle entry-title");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.H4);
            WriteLink(htmlWriter, null, url, HtmlHelper.GetPureText(article.Title), GetArticleDisplayTitle(article.Title), false, "bookmark", article.OpenInNewWindow);
            htmlWriter.RenderEndTag();

        }

        /// <summary>
        /// Queues class, href, optional target, title and rel, then opens the a tag so they all
        /// attach to it; the text is encoded only when isTextEncoded is true.
        /// </summary>
        private static void WriteLink(HtmlTextWriter htmlWriter, string cssClassName, string href, string title, string text, bool isTextEncoded, string rel, bool newWindow)
        {
            if (!string.IsNullOrEmpty(cssClassName))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, cssClassName);

            }

            // Adds target="_blank" so the link opens in a new window; href is set either way.
            if (newWindow)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, href);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Target, "_blank");
            }
            else
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, href);
            }

            if (!string.IsNullOrEmpty(title))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, title);
            }

            if (!string.IsNullOrEmpty(rel))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Rel, rel);
            }

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);

            // Callers pass already-formatted markup with false and plain text with true.
            if (isTextEncoded)
            {
                htmlWriter.WriteEncodedText(text);
            }
            else
            {
                htmlWriter.Write(text);
            }

            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Shortens titles over 90 characters at the first space at or after index 90 and appends
        /// "...".
        /// </summary>
        private static string GetArticleDisplayTitle(string title)
        {
            int limit = 90;

            if (title.Length > limit)
            {
                // Example: a 120-character title with its first space from index 90 on at index 95
                // returns characters 0–94 plus "...".
                int anchor = title.IndexOf(" ", limit, StringComparison.OrdinalIgnoreCase);

                // If no space follows index 90, the full title is returned uncut.
                if (anchor > 0)
                {
                    return title.Substring(0, anchor) + "...";
                }
            }

            return title;
        }

        /// <summary>
        /// Writes a div with an abbr whose title is the round-trip ("o") timestamp and whose text
        /// is the human-readable date.
        /// </summary>
        private static void RenderArticleDate(HtmlTextWriter htmlWriter, Article article)
        {
            string dt1 = article.DatePublished.ToString("o", CultureInfo.InvariantCulture);
            // The method is static, so it cannot use the instance _siteService and creates its own
            // service; the format comes from the article's SiteId, not the page's site.
            var sites_service = ServiceFactory.CreateService<SiteService>();
            var dateFormat = sites_service.GetSiteParameter(article.SiteId, ParameterType.ArticlePublishDateFormat);

            string dt2 = string.Empty;

            // A missing parameter or the value "Default" selects the long invariant-culture
            // pattern; any other value is used as a custom format string.
            if (dateFormat == null || dateFormat.ParameterValue == "Default")
            {
                dt2 = article.DatePublished.ToString("dddd, MMMM dd, yyyy", CultureInfo.InvariantCulture);
            }
            else
            {
                dt2 = article.DatePublished.ToString(dateFormat.ParameterValue, CultureInfo.InvariantCulture);
            }
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "articleListCreated");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "published");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, dt1);
            htmlWriter.RenderBeginTag("abbr");
            htmlWriter.WriteEncodedText(dt2);
            htmlWriter.RenderEndTag();
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// With a read-more link, a summary longer than length is cut by HtmlHelper.TruncateHtml
        /// and gets "... " appended, otherwise a trailing space; then the encoded "read more" link
        /// follows.
        /// </summary>
        private static void RenderArticleSynopsis(HtmlTextWriter htmlWriter, Article article, string url, int length, bool showReadMoreLink)

        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "articleListSummary entry-summary");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            if (showReadMoreLink)
            {

                // Compares the raw summary length, markup included, against the limit.
                if (article.Summary.Length > length)
                {
                    htmlWriter.Write(HtmlHelper.TruncateHtml(article.Summary, length, "") + "... ");

                }
                else
                {
                    htmlWriter.Write(article.Summary + " ");

                }
                WriteLink(htmlWriter, "readMore", url, HtmlHelper.GetPureText(article.Title), ReadMoreText, true, "bookmark", article.OpenInNewWindow);
            }
            else
            {
                // Without the read-more option the whole summary is written as raw HTML, uncut.
                htmlWriter.Write(article.Summary);
            }
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Renders a ul whose class "rating star_N" carries the fetched rating value, with five
        /// numbered star items and an empty indicator item.
        /// </summary>
        private void DisplayRating(int articleId, Nullable<int> sectionId, HtmlTextWriter htmlWriter)
        {
            var rating = _articleService.GetArticleRating(articleId, sectionId);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "articleRating");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "rating star_" + rating.ToString(CultureInfo.InvariantCulture));
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Ul);
            // Star items get classes s_1 to s_5 and show their own number in a span.
            for (int i = 1; i <= 5; i++)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "s_" + i.ToString(CultureInfo.InvariantCulture));
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Li);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
                htmlWriter.WriteEncodedText(i.ToString(CultureInfo.InvariantCulture));
                htmlWriter.RenderEndTag();
                htmlWriter.RenderEndTag();
            }

            // Empty li that follows the five stars inside the same ul.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "indicator");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Li);
            htmlWriter.RenderEndTag();

            htmlWriter.RenderEndTag();

            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Writes the names of vendors related to the article as one comma-separated, encoded
        /// string inside nested divs.
        /// </summary>
        private void RenderArticleVendor(HtmlTextWriter htmlWriter, Article article, int siteId)
        {
            var vendors = _contentService.GetContentToContentInformationCollection(
                ContentType.Vendor, ContentType.Article, article.Id.ToString(CultureInfo.InvariantCulture), siteId);
            string vendorList = string.Empty;

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "articleListVendor vendor");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "fn");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            // Entries whose Vendor is null are skipped; e.g. names A and B give "A, B".
            foreach (var vendor in vendors)
            {
                if (vendor.Vendor != null)
                {
                    if (string.IsNullOrEmpty(vendorList))
                    {
                        vendorList = vendor.Vendor.Name;
                    }
                    else
                    {
                        vendorList = vendorList + ", " + vendor.Vendor.Name;
                    }
                }
            }
            // With no vendors the two divs are still rendered, holding empty text.
            htmlWriter.WriteEncodedText(vendorList);
            htmlWriter.RenderEndTag();
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Writes the video length string from the article service as encoded text inside a div.
        /// </summary>
        private void RenderVideoLength(HtmlTextWriter htmlWriter, Article article)
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "videoLength");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlWriter.WriteEncodedText(_articleService.GetVideoLength(article.Id));
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Always renders the thumbnail div; the linked image inside it appears only when the
        /// article has a thumbnail code and the site is found.
        /// </summary>
        private void RenderArticleThumbnailImage(HtmlTextWriter htmlWriter, Article article, string url, int siteId, ArticleListResource articleListResource)
        {
            string thumbnailImageSrc;
            var site = _siteService.GetSite(siteId);

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "articleListThumbnail");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            if (!string.IsNullOrEmpty(article.ThumbnailImageCode) && site != null)
            {
                // ArticleThumbnailSize must name a ThumbImagesSize member, since Enum.Parse throws
                // on an unknown name.
                thumbnailImageSrc = _mediaService.GetContentImage(site, ContentType.Article, article.ThumbnailImageCode, (ThumbImagesSize)Enum.Parse(typeof(ThumbImagesSize), articleListResource.ArticleThumbnailSize));

                string altText = HtmlHelper.GetPureText(article.Title);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, altText);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, url);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Rel, "bookmark");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, thumbnailImageSrc);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "articleImage");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, altText);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, altText);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                htmlWriter.RenderEndTag();
                htmlWriter.RenderEndTag();
            }

            htmlWriter.RenderEndTag();

        }

        /// <summary>
        /// Writes each author's full name in nested spans, separating them with ", " but not after
        /// the last one.
        /// </summary>
        private void RenderArticleAuthorNames(HtmlTextWriter htmlWriter, Article article)
        {
            AuthorCollection authors = _articleService.GetAuthorsByArticle(article.Id);

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "articleListAuthor");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            for (int i = 0; i < authors.Count; i++)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "author ");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "fn");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
                htmlWriter.WriteEncodedText(authors[i].FullName);
                htmlWriter.RenderEndTag();
                htmlWriter.RenderEndTag();
                // True for every author but the last, so three authors give two separators.
                if (i + 1 != authors.Count)
                {
                    htmlWriter.Write(", ");

                }
            }

            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Writes the article type name in a div, or nothing when the type cannot be found.
        /// </summary>
        private void RenderArticleType(HtmlTextWriter htmlWriter, Article article)
        {
            ArticleType articleType = _articleService.GetArticleType(article.TypeId);
            if (articleType != null)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "articleListType");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlWriter.WriteEncodedText(articleType.ArticleTypeName);
                htmlWriter.RenderEndTag();
            }

        }


    }
}
