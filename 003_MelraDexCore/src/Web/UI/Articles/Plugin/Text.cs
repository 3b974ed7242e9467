namespace MelraDex.Core.Web.UI.Articles.Plugin
{
    using System;
    using System.Web.UI;
    using System.Xml;

    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Web.Dto.Articles;
    using Page = System.Web.UI.Page;

    /// <summary>
    /// Plugin for display text sections
    /// </summary>
    internal class Text : IArticlePlugin
    {
        #region Article Plugin implementation
        /// <summary>
        /// Gets or sets a value indicating whether this instance is printer friendly.
        /// </summary>
        /// <value><c>true</c> if this instance is printer friendly; otherwise, <c>false</c>.</value>
        public bool IsPrinterFriendly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is preview.
        /// </summary>
        /// <value><c>true</c> if this instance is preview; otherwise, <c>false</c>.</value>
        public bool IsPreview { get; set; }

        /// <summary>
        /// Generates the HTML.
        /// </summary>
        /// <param name="articleId">The article id.</param>
        /// <param name="resource">The resource.</param>
        /// <param name="siteId">The site id.</param>
        /// <param name="pageName">Name of the page.</param>
        /// <param name="pageTitle">The page title</param>
        /// <returns></returns>
        public string GenerateHTML(int articleId, Resource resource, int siteId, string pageName, string pageTitle)
        {
            // Expands custom tags in the text first, then replaces each embedded resource's
            // placeholder img with the HTML from the matching plugin.
            TextResource textResource = (TextResource)resource;
            CustomTagInterpreter tagInterpreter = new CustomTagInterpreter(siteId, articleId, pageName, pageTitle);
            tagInterpreter.ResolveTags(textResource);

            string textResourceContent = textResource.Text;

            IArticlePlugin articlePlugin;
            foreach (Resource articleResource in textResource.Resources)
            {
                // Reset each time so a resource type with no plugin leaves its placeholder
                // untouched instead of reusing the previous plugin.
                articlePlugin = null;

                switch (articleResource.ResourceType)
                {
                    case ResourceType.FlashFile:
                        articlePlugin = new Flash() { IsPrinterFriendly = this.IsPrinterFriendly };
                        break;
                    case ResourceType.Image:
                        // Image is fully qualified here, likely to avoid clashing with another
                        // type of the same name.
                        articlePlugin = new MelraDex.Core.Web.UI.Articles.Plugin.Image();
                        break;
                    case ResourceType.Link:
                        articlePlugin = new Link() { IsPreview = this.IsPreview, IsPrinterFirendly = this.IsPrinterFriendly };
                        break;
                    case ResourceType.Video:
                        articlePlugin = new Video() { IsPrinterFriendly = this.IsPrinterFriendly };
                        break;
                    case ResourceType.EmbeddedCode:
                        articlePlugin = new EmbededCode() { IsPrinterFriendly = this.IsPrinterFriendly };
                        break;
                    default:
                        break;
                }

                if (articlePlugin != null)
                {
                    // Each replacement reparses the whole text, so the text must stay well-formed
                    // XML after every step.
                    textResourceContent = GetEmbeddedPluginCode(articleResource, textResourceContent, articlePlugin.GenerateHTML(articleId, articleResource, siteId, pageName, pageTitle));
                }
            }

            // The Page is created and disposed without being used; the text is returned as is.
            using (Page page = new Page())
            {
                return textResourceContent;
            }
        }
        #endregion

        /// <summary>
        /// Gets the embedded plugin code.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <param name="textSectionHTML">The text section HTML.</param>
        /// <param name="codeToReplace">The code to replace.</param>
        /// <returns>HTML text section with the plugin code replaced by the image tag created</returns>
        private static string GetEmbeddedPluginCode(Resource resource, string textSectionHTML, string codeToReplace)
        {
            // An empty plugin result becomes an empty div so there is still an element to put in
            // place of the placeholder.
            if (string.IsNullOrEmpty(codeToReplace))
            {
                codeToReplace = "<div></div>";
            }

            ////Get document of text section resource
            XmlDocument doc = new XmlDocument();
            // The text is wrapped in one root div so fragments with several top-level elements
            // load as XML; any HTML that is not well-formed XML throws here.
            doc.LoadXml("<div>" + textSectionHTML + "</div>");

            ////Create an image element to replace by the image and foot code
            XmlElement placeholderElement = doc.CreateElement("span");

            ////Create plugin document
            XmlDocument newNode = new XmlDocument();
            // Only the first child of the plugin markup replaces the placeholder, so any further
            // top-level elements in the plugin HTML are dropped.
            newNode.LoadXml("<div>" + codeToReplace + "</div>");

            ////Tag to find and replace
            XmlNode nodeToReplace = doc.SelectNodes("//img[@id='" + resource.ResourceCode + "']").Item(0);

            ////Get the parent in order to make the appending process
            XmlNode parent = nodeToReplace.ParentNode;

            ////Set empty image element with the source
            placeholderElement.InnerXml = newNode.FirstChild.InnerXml;

            ////Replace old image node by image and foot node
            parent.ReplaceChild(placeholderElement.FirstChild, nodeToReplace);

            // Substring(5) removes the "<div>" wrapper prefix, and the Remove below cuts at the
            // last "</div>". For "<div><p>a</p></div>" the result is "<p>a</p>".
            textSectionHTML = doc.InnerXml.Substring(5);
            textSectionHTML = textSectionHTML.Remove(textSectionHTML.LastIndexOf("</div>", System.StringComparison.Ordinal));

            return textSectionHTML;
        }
    }
}
