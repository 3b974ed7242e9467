using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a resource that is included in an article section.
    /// For example. if the article section is a content section, this resource may be an image, a text block 
    /// or a Video. This is a basic building block for articles.
    /// The ected resource type is used with custom code to determine how to
    /// handle the resource. ResourceAttributes can store additional key value pairs that represent the
    /// resource and how it is to be interpretted.
    /// Each ArticleResourceType has a single mapped Resource Handler, which convert the
    /// core resource type (image, text, video etc) - to a suitable HTML output.
    /// 
    /// There is a single mapping between Resource Type and ResourceHandler (by name IResourceHandler{type})
    /// available defined "explicitly" by the user. This makes view resources that are attached to articles,
    /// simpler to understand and also quicker to render.
    /// 
    /// Added row level security since this table spans sites.
    /// <remarks>
    /// Backing Table: cms_ArticleResource
    /// </remarks>
    /// </summary>
    [Serializable]
    public class ArticleResource: EntityBase
    {
        /// <summary>
        /// Gets or sets the ArticleResource.
        /// </summary>
        public ResourceType ArticleResourceType { get; set; }

        /// <summary>
        /// Gets or sets the ParentId.
        /// </summary>
        public int ArticleSectionId { get; set; }

        /// <summary>
        /// Gets or sets the Resource Code.
        /// </summary>
        public String ArticleResourceCode { get; set; }

        /// <summary>
        /// Gets or sets the ParentArticleResourceId.
        /// </summary>
        public Int32? ParentArticleResourceId { get; set; }

        /// <summary>
        /// Gets or sets the TemplateArticleResourceId
        /// </summary>
        public Int32? TemplateArticleResourceId { get; set; }

        /// <summary>
        /// Gets or sets the SortOrder.
        /// </summary>
        public int SortOrder { get; set; }

        /// <summary>
        /// Builds and returns a <see cref="string"/> that represents the object.
        /// </summary>
        /// <returns>String that represents the object.</returns>
        public override string ToString()
        {
            // Each field is appended after the base description on its own line.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nArticleResourceType = {0}", this.ArticleResourceType);
            builder.AppendFormat("\nArticleSectionId = {0}", this.ArticleSectionId);
            // The parent resource id, the template resource id and SortOrder are not included in
            // this text.
            builder.AppendFormat("\nArticleResourceCode = {0}", this.ArticleResourceCode);
            return builder.ToString();
        }
    }
}
