/*
 * Renders a Brightcove video for an article resource, or nothing when the page is printer
 * friendly. GenerateHTML reads the publisher id site parameter and resolves custom tags on the
 * resource. It then opens a div sized by the resource, writes an empty hidden div, and hands the
 * open writer to GeneratePlayer. GeneratePlayer writes a video-js element and its player script,
 * then closes the outer div. GenerateLegacyPlayer writes an object-based player with param
 * elements and a loader call, and it also closes the caller's div. Both player writers pick the
 * instance player id over the resource's and ask IsAutoPlayEnabled, which combines the resource
 * flag with an article-type parameter.
 */
namespace MelraDex.Core.Web.UI.Articles.Plugin
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Web.UI;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Data.Entities.Parameters;
    using MelraDex.Core.Services;
    using MelraDex.Core.Web.Dto.Articles;

    /// <summary>
    /// Plugin for display Videos
    /// </summary>
    internal class Video : IArticlePlugin
    {
        /// <summary>
        /// The site service
        /// </summary>
        private readonly SiteService _siteService = ServiceFactory.CreateService<SiteService>();

        /// <summary>
        /// The article service
        /// </summary>
        private readonly ArticleService _articleService = ServiceFactory.CreateService<ArticleService>();

        /// <summary>
        /// The brightcove URL rendered
        /// </summary>
        private bool _brightCoveUrlRendered;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is printer friendly.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is printer friendly; otherwise, <c>false</c>.
        /// </value>
        public bool IsPrinterFriendly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [brightcove URL rendered].
        /// </summary>
        /// <value>
        /// <c>true</c> if [brightcove URL rendered]; otherwise, <c>false</c>.
        /// </value>
        public bool BrightcoveUrlRendered
        {
            // When true, GenerateLegacyPlayer leaves out the BrightcoveExperiences loader script
            // tag; GeneratePlayer does not read this flag.
            get { return _brightCoveUrlRendered; }
            set { _brightCoveUrlRendered = value; }
        }

        /// <summary>
        /// Gets or sets the brightcove player id.
        /// </summary>
        /// <value>
        /// The brightcove player id.
        /// </value>
        public string BrightcovePlayerId { get; set; }

        #region Article Plugin implementation
        /// <summary>
        /// Generates the HTML.
        /// </summary>
        /// <param name="articleId">The article id.</param>
        /// <param name="resource">The resource.</param>
        /// <param name="siteId">The site id.</param>
        /// <param name="pageName">Name of the page.</param>
        /// <param name="pageTitle">The page title</param>
        /// <returns>HTML</returns>
        public string GenerateHTML(int articleId, Resource resource, int siteId, string pageName, string pageTitle)
        {
            // A printer-friendly render returns an empty string; Text.GetEmbeddedPluginCode then
            // replaces the placeholder with an empty div.
            if (!this.IsPrinterFriendly)
            {
                // Stays empty when the site has no publisher id parameter.
                string brightcovePublisherId = string.Empty;
                // The looked-up parameter is cast to SiteParameter, and a missing parameter leaves
                // a null that the check below handles.
                SiteParameter brightcovePublisherIdSiteParameter = (SiteParameter)_siteService.GetSiteParameterListBySiteId(siteId).GetParameter(ParameterType.BrightcovePublisherId);

                if (brightcovePublisherIdSiteParameter != null)
                {
                    brightcovePublisherId = brightcovePublisherIdSiteParameter.ParameterValue;
                }

                // Custom tags are resolved on the resource before any of its fields are read
                // below.
                CustomTagInterpreter tagInterpreter = new CustomTagInterpreter(siteId, articleId, pageName, pageTitle);
                tagInterpreter.ResolveTags(resource);

                // The cast needs a VideoResource; any other Resource type throws
                // InvalidCastException.
                VideoResource videoResource = (VideoResource)resource;
                StringWriter writer = new StringWriter(CultureInfo.InvariantCulture);
                HtmlTextWriter htmlWriter = new HtmlTextWriter(writer);

                // Start Div
                string style = "width:" + videoResource.Width + "; height:" + videoResource.Height + ";";
                // Width and height are copied as given, so "480px" and "270px" give "width:480px;
                // height:270px;" with no unit added.
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Style, style);
                // This div stays open here and is closed by the last RenderEndTag in
                // GeneratePlayer.
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                // Adobe Flash Player needs a hidden container to initiate the flash player
                // http://beta.brightcove.com/en/help/brightcove_essentials/embedding_code
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Style, "display:none");
                // An empty div hidden with display:none, closed right away, comes before the
                // player.
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlWriter.RenderEndTag();

                // The player is written inside the still-open outer div and closes that div
                // itself.
                this.GeneratePlayer(articleId, htmlWriter, videoResource);

                return writer.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Determines whether [is automatic play enabled] [the specified page].
        /// </summary>
        /// <param name="articleId">The article ID</param>
        /// <param name="videoResource">The video resource</param>
        /// <returns></returns>
        private bool IsAutoPlayEnabled(int articleId, VideoResource videoResource)
        {
            var article = _articleService.GetArticle(articleId);
            // The parameter is read from the article's type, so it applies to every article of
            // that type.
            var autoPlayArticleTypeParameter = _articleService.GetArticleTypeParameter(article.TypeId, ParameterType.EnableAutoPlayingVideoArticles);
            // The resource's own flag is the starting value, and without an article-type parameter
            // it decides alone.
            var autoPlay = videoResource.IsAutoPlay;

            if (autoPlayArticleTypeParameter != null)
            {
                bool autoPlayArticle;
                // bool.TryParse ignores case and gives false for text it cannot parse. A value
                // such as "yes" therefore turns autoplay off, and the parameter can only disable
                // autoplay, never enable it.
                bool.TryParse(autoPlayArticleTypeParameter.Value, out autoPlayArticle);

                if (!autoPlayArticle)
                {
                    autoPlay = false;
                }
            }
            return autoPlay;
        }

        /// <summary>
        /// Generates the Flash player to render the video.
        /// </summary>
        /// <param name="articleId">The article ID</param>
        /// <param name="brightcovePublisherId">The brightcove publisher id.</param>
        /// <param name="htmlWriter">The HTML writer.</param>
        /// <param name="videoResource">The video resource.</param>
        private void GenerateLegacyPlayer(int articleId, string brightcovePublisherId, System.Web.UI.HtmlTextWriter htmlWriter, VideoResource videoResource)
        {
            // The loader script is emitted unless BrightcoveUrlRendered is set.
            if (!this.BrightcoveUrlRendered)
            {
                htmlWriter.AddAttribute("language", "JavaScript");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, "//sadmin.brightcove.com/js/BrightcoveExperiences.js");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Script);
                htmlWriter.RenderEndTag();
            }

            // The object id joins "video" and the resource id, so resource 42 gives "video42".
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, "video" + videoResource.Id.ToString());
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "BrightcoveExperience");
            // The object stays open until every param below is written and is closed after the
            // last one.
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Object);

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "bgcolor");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, "#FFFFFF");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
            htmlWriter.RenderEndTag();

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "width");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, videoResource.Width);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
            htmlWriter.RenderEndTag();

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "height");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, videoResource.Height);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
            htmlWriter.RenderEndTag();

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "secureConnections");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, "true");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
            htmlWriter.RenderEndTag();

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "secureHTMLConnections");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, "true");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
            htmlWriter.RenderEndTag();

            // A non-empty instance BrightcovePlayerId takes precedence over the resource's
            // PlayerId.
            if (!string.IsNullOrEmpty(this.BrightcovePlayerId))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "playerID");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, this.BrightcovePlayerId);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
                htmlWriter.RenderEndTag();
            }
            else
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "playerID");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, videoResource.PlayerId);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
                htmlWriter.RenderEndTag();
            }

            // Holds an empty value when the site parameter was missing.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "publisherID");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, brightcovePublisherId);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
            htmlWriter.RenderEndTag();

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "wmode");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, "transparent");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
            htmlWriter.RenderEndTag();

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "isVid");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, "true");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
            htmlWriter.RenderEndTag();

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "isUI");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, "true");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
            htmlWriter.RenderEndTag();

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "dynamicStreaming");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, "true");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
            htmlWriter.RenderEndTag();

            // An autoStart param is always written, set to "true" or "false" from the combined
            // autoplay rule.
            if (this.IsAutoPlayEnabled(articleId, videoResource))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "autoStart");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, "true");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
                htmlWriter.RenderEndTag();
            }
            else
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "autoStart");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, "false");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
                htmlWriter.RenderEndTag();
            }

            // A listing passes VideoId under the "@videoList" name; a single video uses
            // "@videoPlayer" with the same value.
            if (videoResource.IsVideoListing)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "@videoList");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, videoResource.VideoId);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
                htmlWriter.RenderEndTag();
            }
            else
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, "@videoPlayer");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, videoResource.VideoId);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Param);
                htmlWriter.RenderEndTag();
            }

            htmlWriter.RenderEndTag();

            htmlWriter.AddAttribute("language", "JavaScript");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Script);
            // The createExperiences call comes after the object element in the output.
            htmlWriter.WriteLine("brightcove.createExperiences();");
            htmlWriter.RenderEndTag();

            // Closes the outer div opened by GenerateHTML, so this method must be called with that
            // div still open.
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Generates the Flash player to render the video.
        /// </summary>
        /// <param name="articleId">The article ID</param>
        /// <param name="htmlWriter">The HTML writer.</param>
        /// <param name="videoResource">The video resource.</param>
        private void GeneratePlayer(int articleId, System.Web.UI.HtmlTextWriter htmlWriter, VideoResource videoResource)
        {
            // Same precedence as the legacy player: the instance id wins, and the resource's
            // PlayerId is used when it is null or empty.
            var player = this.BrightcovePlayerId;

            if (string.IsNullOrEmpty(player))
            {
                player = videoResource.PlayerId;
            }

            // A listing sets data-playlist-id and a single video sets data-video-id, both with
            // VideoId.
            if (videoResource.IsVideoListing)
            {
                htmlWriter.AddAttribute("data-playlist-id", videoResource.VideoId);
            }
            else
            {
                htmlWriter.AddAttribute("data-video-id", videoResource.VideoId);
            }

            // The account id comes from Configuration, not from the site's publisher id parameter.
            htmlWriter.AddAttribute("data-account", Configuration.BrightcoveAccountId);
            htmlWriter.AddAttribute("data-player", player);

            // The autoplay attribute is left out entirely when autoplay is not enabled.
            if (this.IsAutoPlayEnabled(articleId, videoResource))
            {
                htmlWriter.AddAttribute("autoplay", "true");
            }

            htmlWriter.AddAttribute("data-embed", "default");
            // Empty-string values still write the attribute, with an empty value.
            htmlWriter.AddAttribute("data-application-id", string.Empty);
            htmlWriter.AddAttribute("class", "video-js");
            htmlWriter.AddAttribute("controls", string.Empty);
            htmlWriter.AddAttribute("width", videoResource.Width);
            htmlWriter.AddAttribute("height", videoResource.Height);
            // The video element is opened by tag name and closed at once, with no child content.
            htmlWriter.RenderBeginTag("video");
            htmlWriter.RenderEndTag();

            // The script path uses the same account and player as the element, so account 123 and
            // player "abc" give "//players.brightcove.net/123/abc_default/index.min.js".
            var src = "//players.brightcove.net/" + Configuration.BrightcoveAccountId + "/" + player + "_default/index.min.js";
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, src);
            htmlWriter.AddAttribute("defer", "true");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Script);
            htmlWriter.RenderEndTag();

            // Closes the outer sized div that GenerateHTML left open.
            htmlWriter.RenderEndTag();
        }
        #endregion
    }
}
