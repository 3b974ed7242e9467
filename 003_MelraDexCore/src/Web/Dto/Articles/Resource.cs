using System.Xml.Serialization;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    /// <summary>
    /// The XmlSerializer only handles derived types listed here; a new Resource subclass must be
    /// added or serializing it through a Resource reference fails.
    /// </summary>
    [XmlInclude(typeof(LinkResource))]
    [XmlInclude(typeof(FlashResource))]
    [XmlInclude(typeof(VideoResource))]
    [XmlInclude(typeof(EmbeddedCodeResource))]
    [XmlInclude(typeof(ImageResource))]
    [XmlInclude(typeof(LeadFormResource))]
    [XmlInclude(typeof(RelatedCategoryResource))]
    [XmlInclude(typeof(RelatedProductsResource))]
    [XmlInclude(typeof(TextResource))]
    [XmlInclude(typeof(MultimediaGalleryResource))]
    [XmlInclude(typeof(ArticleToolsResource))]
    [XmlInclude(typeof(MetadataResource))]
    [XmlInclude(typeof(RatingResource))]
    [XmlInclude(typeof(RelatedVendorResource))]
    [XmlInclude(typeof(ArticleListResource))]
    [XmlInclude(typeof(HorizontalMatrixResource))]
    [XmlInclude(typeof(AdvertisementResource))]
    [XmlInclude(typeof(ExhibitionVendorSpecialResource))]
    public class Resource
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string ResourceCode { get; set; }

        /// <summary>
        /// A public parameterless constructor is needed by XmlSerializer.
        /// </summary>
        public Resource()
        {
        }

        /// <summary>
        /// Each subclass sets this in its constructor; a base Resource keeps the enum default.
        /// </summary>
        public ResourceType ResourceType { get; set; }

        /// <summary>
        /// ResourceID of the default resource if the resource is based on a template 
        /// </summary>
        public int? TemplateResourceId { get; set; }
    }
}
