/*
 * Builds display objects for article page resources from stored name/value attributes, and loads
 * articles together with their editing configuration. Every resource factory here first calls
 * PopulateCommonResourceData to copy the id, resource code and template resource id. Most
 * factories then read named attributes through GetAttributeValue and convert them with the
 * invariant culture. Link resources may call SiteService to swap in a fixed URL, and deletion
 * checks go through ExhibitionService. GetArticleConfigurationEntity loads an article, applies
 * template settings, and turns each stored section into a DTO section while tracking the highest
 * page number.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using System.Transactions;
using System.Xml.Linq;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services.Interfaces;
using MelraDex.Core.Web.Dto.Articles;
using ImageResource = MelraDex.Core.Web.Dto.Articles.ImageResource;
using VideoResource = MelraDex.Core.Web.Dto.Articles.VideoResource;
using Section = MelraDex.Core.Web.Dto.Articles.Section;
using Resource = MelraDex.Core.Web.Dto.Articles.Resource;
using MetadataResource = MelraDex.Core.Web.Dto.Articles.MetadataResource;
using Article = MelraDex.Core.Data.Entities.Article;

namespace MelraDex.Core.Services
{
    public partial class ArticleService : ServiceBase, IArticleService
    {
        #region Internal methods

        #region Resource Factory methods

        /// <summary>
        /// Key names compared against attribute names by exact, case-sensitive equality in
        /// GetAttributeValue. Here 'Position' is the advertisement position key and 'Title' is the
        /// link title key, so changing a value changes which stored attribute is read.
        /// </summary>
        private const string ArticleCommentAnchorPrefix = "cmt_";
        private const char CommaSeperater = ',';
        private const string ProductFieldName = "Product";
        private const string VendorFieldName = "Vendor";
        private const string AuthorEmail = "Email";
        private const string AuthorFirstName = "First Name";
        private const string AuthorLastName = "Last Name";
        private const string AuthorOrganization = "Institution Name";
        private const string AuthorPosition = "Position";
        private const string AuthorDepartment = "Department";
        private const string AuthorTitle = "Salutation";
        private const string AuthorCountry = "Country";
        private const string ReviewTitleFieldName = "Title";
        private const string ReviewSynopsisFieldName = "Synopsis";

        private const int FeaturedLevelAll = 8;

        /// <summary>
        /// Builds the article list DTO. ArticleIds and DisplaySettings are assigned only when
        /// non-empty, so an empty stored value leaves the DTO's own default in place.
        /// SynopsisLength and CssClass are copied exactly as read, null included.
        /// </summary>
        private static ArticleListResource GetArticleListResource(ArticleResource resource, ArticleResourceAttributeCollection attributes)
        {
            ArticleListResource articleListResource = new ArticleListResource();
            PopulateCommonResourceData(articleListResource, resource);

            string articleIds = GetAttributeValue(attributes, "ArticleIds");
            if(!string.IsNullOrEmpty(articleIds))
            {
                articleListResource.ArticleIds = articleIds;
            }

            string displaySettings = GetAttributeValue(attributes, "DisplaySettings");
            if (!string.IsNullOrEmpty(displaySettings))
            {
                articleListResource.DisplaySettings = displaySettings;
            }

            articleListResource.SynopsisLength = GetAttributeValue(attributes, "SynopsisLength");
            articleListResource.CssClass = GetAttributeValue(attributes, "CssClass");
            // When no ArticleThumbnailSize attribute exists, the display name of
            // ThumbImagesSize.None is used instead. A stored attribute wins over this default even
            // when it is empty, because GetAttributeValue only falls back when the attribute is
            // absent.
            articleListResource.ArticleThumbnailSize = GetAttributeValue(attributes, "ArticleThumbnailSize",
                Web.UI.Extensions.EnumExtensions.DisplayName(ThumbImagesSize.None, ParameterType.None, 0));
            // Convert.ToBoolean returns false for a null string, so a missing attribute means no
            // link. Any present value other than true or false in some casing, an empty string
            // included, throws FormatException.
            articleListResource.ShowReadMoreLink = Convert.ToBoolean(GetAttributeValue(attributes, "ShowReadMoreLink"), CultureInfo.InvariantCulture);

            return articleListResource;
        }

        /// <summary>
        /// Builds the horizontal matrix DTO. Every attribute is optional and applied only when
        /// non-empty, so missing or blank keys keep the DTO defaults. The three boolean flags below
        /// throw FormatException on text that is not true or false.
        /// </summary>
        private static HorizontalMatrixResource GetHorizontalMatrixResource(ArticleResource resource, ArticleResourceAttributeCollection attributes)
        {
            HorizontalMatrixResource matrixResource = new HorizontalMatrixResource();
            PopulateCommonResourceData(matrixResource, resource);

            string productIds = GetAttributeValue(attributes, "ProductIds");
            if (!string.IsNullOrEmpty(productIds))
            {
                matrixResource.ProductIds = productIds;
            }

            string categoryId = GetAttributeValue(attributes, "CategoryId");
            if(!string.IsNullOrEmpty(categoryId))
            {
                matrixResource.CategoryId = categoryId;
            }

            string descriptionTruncationLength = GetAttributeValue(attributes, "DescriptionTruncationLength");
            if (!string.IsNullOrEmpty(descriptionTruncationLength))
            {
                matrixResource.DescriptionTruncationLength = descriptionTruncationLength;
            }

            string displayCatalogNumber = GetAttributeValue(attributes, "DisplayCatalogNumber");
            if (!string.IsNullOrEmpty(displayCatalogNumber))
            {
                matrixResource.DisplayCatalogNumber = Convert.ToBoolean(displayCatalogNumber, CultureInfo.InvariantCulture);
            }

            string hideProductDescription = GetAttributeValue(attributes, "HideProductDescription");
            if(!string.IsNullOrEmpty(hideProductDescription))
            {
                matrixResource.HideProductDescription = Convert.ToBoolean(hideProductDescription, CultureInfo.InvariantCulture);
            }

            string displayCategoryDescription = GetAttributeValue(attributes, "DisplayCategoryDescription");
            if (!string.IsNullOrEmpty(displayCategoryDescription))
            {
                matrixResource.DisplayCategoryDescription = Convert.ToBoolean(displayCategoryDescription, CultureInfo.InvariantCulture);
            }
            return matrixResource;
        }
		
		/// <summary>
		/// Needs no attributes, so it carries only the common identifiers and the resource code.
		/// </summary>
		private static ExhibitionVendorSpecialResource GetExhibitionVendorSpecialResource(ArticleResource resource)
        {
            ExhibitionVendorSpecialResource vendorResource = new ExhibitionVendorSpecialResource();
            PopulateCommonResourceData(vendorResource, resource);
            vendorResource.ResourceCode = resource.ArticleResourceCode;
            return vendorResource;
        }

        /// <summary>
        /// Position starts as the resource code and is replaced by the 'Position' attribute when
        /// that attribute holds text. Example: code 'TOP' with Position 'Right' gives 'Right'; with
        /// a missing or empty Position it stays 'TOP'.
        /// </summary>
        private static AdvertisementResource GetAdvertisementResource(ArticleResource resource, ArticleResourceAttributeCollection resourceAttributes)
        {
            AdvertisementResource adResource = new AdvertisementResource();
            PopulateCommonResourceData(adResource, resource);
            adResource.Position = resource.ArticleResourceCode;
            string position = GetAttributeValue(resourceAttributes, AuthorPosition);
            if(!string.IsNullOrEmpty(position))
            {
                adResource.Position = position;
            }
            return adResource;
        }

        /// <summary>
        /// Builds the multimedia gallery DTO from four optional text attributes. Each is copied
        /// only when non-empty, and none is parsed, so any text passes through unchanged.
        /// </summary>
        private static MultimediaGalleryResource GetMultimediaGalleryesource(ArticleResource resource, ArticleResourceAttributeCollection attributes)
        {
            MultimediaGalleryResource multResource = new MultimediaGalleryResource();
            PopulateCommonResourceData(multResource, resource);

            string productId = GetAttributeValue(attributes, "ProductId");
            if(!string.IsNullOrEmpty(productId))
            {
                multResource.ProductId = productId;
            }

            string productName = GetAttributeValue(attributes, "ProductName");
            if (!string.IsNullOrEmpty(productName))
            {
                multResource.ProductName = productName;
            }

            string customCss = GetAttributeValue(attributes, "CustomCss");
            if(!string.IsNullOrEmpty(customCss))
            {
                multResource.CustomCss = customCss;
            }

            string multimediaType = GetAttributeValue(attributes, "MultimediaGalleryType");
            if (!string.IsNullOrEmpty(multimediaType))
            {
                multResource.MultimediaGalleryType = multimediaType;
            }
            return multResource;
        }

        /// <summary>
        /// Shared first step of every factory here: copies id, resource code and template resource
        /// id onto the DTO. Fields set by a factory afterwards, such as ResourceCode or Position,
        /// overwrite what is set here.
        /// </summary>
        private static void PopulateCommonResourceData(Resource resource, ArticleResource articleResource)
        {
            resource.Id = articleResource.Id;
            resource.ResourceCode = articleResource.ArticleResourceCode;
            resource.TemplateResourceId = articleResource.TemplateArticleResourceId;
        }

        /// <summary>
        /// Each of the four flags is false when its attribute is missing. Each throws
        /// FormatException when the stored text is not a boolean, empty text included.
        /// </summary>
        private static ArticleToolsResource GetArticleToolsResource(ArticleResource articleResource, ArticleResourceAttributeCollection articleResourceAttributes)
        {
            ArticleToolsResource resource = new ArticleToolsResource();
            PopulateCommonResourceData(resource, articleResource);
            resource.IsShowBookmark = Convert.ToBoolean(GetAttributeValue(articleResourceAttributes, "IsShowBookmark"), CultureInfo.InvariantCulture);
            resource.IsShowEmailToFriend = Convert.ToBoolean(GetAttributeValue(articleResourceAttributes, "IsShowEmailToFriend"), CultureInfo.InvariantCulture);
            resource.IsShowPrint = Convert.ToBoolean(GetAttributeValue(articleResourceAttributes, "IsShowPrint"), CultureInfo.InvariantCulture);
            resource.IsShowShareThisPage = Convert.ToBoolean(GetAttributeValue(articleResourceAttributes, "IsShowShareThisPage"), CultureInfo.InvariantCulture);
            return resource;
        }

        /// <summary>
        /// Copies only the rating property name, which is null when the attribute is absent.
        /// </summary>
        private static RatingResource GetArticleRatingResource(ArticleResource articleResource, ArticleResourceAttributeCollection articleResourceAttributes)
        {
            RatingResource resource = new RatingResource();
            PopulateCommonResourceData(resource, articleResource);
            resource.RatingCustomPropertyName = GetAttributeValue(articleResourceAttributes, "RatingCustomPropertyName");
            return resource;
        }

        /// <summary>
        /// Public factory for the metadata DTO. The five visibility flags follow the
        /// Convert.ToBoolean rule: missing means false and non-boolean text throws. The four review
        /// strings are copied as read and are null when absent.
        /// </summary>
        public static MetadataResource GetMetaDataResource(ArticleResource articleResource, ArticleResourceAttributeCollection articleResourceAttributes)
        {
            MetadataResource resource = new MetadataResource();
            PopulateCommonResourceData(resource, articleResource);
            resource.IsShowArticleTitle = Convert.ToBoolean(GetAttributeValue(articleResourceAttributes, "IsShowArticleTitle"), CultureInfo.InvariantCulture);
            resource.IsShowArticleSubTitle = Convert.ToBoolean(GetAttributeValue(articleResourceAttributes, "IsShowArticleSubTitle"), CultureInfo.InvariantCulture);
            resource.IsShowAuthorDetails = Convert.ToBoolean(GetAttributeValue(articleResourceAttributes, "IsShowAuthorDetails"), CultureInfo.InvariantCulture);
            resource.IsShowDatePublished = Convert.ToBoolean(GetAttributeValue(articleResourceAttributes, "IsShowDatePublished"), CultureInfo.InvariantCulture);
            resource.IsShowArticleType = Convert.ToBoolean(GetAttributeValue(articleResourceAttributes, "IsShowArticleType"), CultureInfo.InvariantCulture);
            resource.ReviewProductName = GetAttributeValue(articleResourceAttributes, "ReviewProductName");
            resource.ReviewAuthorEmail = GetAttributeValue(articleResourceAttributes, "ReviewAuthorEmail");
            resource.ReviewAuthorName = GetAttributeValue(articleResourceAttributes, "ReviewAuthorName");
            resource.ReviewVendorName = GetAttributeValue(articleResourceAttributes, "ReviewVendorName");
            return resource;
        }

        /// <summary>
        /// Reads every attribute first, then converts them. The four numeric values are parsed only
        /// when non-empty and throw on non-integer text. The five flags go through
        /// Convert.ToBoolean.
        /// </summary>
        private static RelatedProductsResource GetRelatedProductsResource(ArticleResource resource, ArticleResourceAttributeCollection resourceAttributes)
        {
            RelatedProductsResource relatedProductResource = new RelatedProductsResource();
            PopulateCommonResourceData(relatedProductResource, resource);

            relatedProductResource.ResourceCode = resource.ArticleResourceCode;
            string specificationLength = GetAttributeValue(resourceAttributes, "SpecificationLength");
            string productTitleLength = GetAttributeValue(resourceAttributes, "ProductTitleLength");
            string navigateUrl = GetAttributeValue(resourceAttributes, "NavigateUrl");
            string displaySettings = GetAttributeValue(resourceAttributes, "DisplaySettings");
            string totalSlots = GetAttributeValue(resourceAttributes, "TotalSlots");
            string associatedSlots = GetAttributeValue(resourceAttributes, "AssociatedSlots");
            string enableRandomization = GetAttributeValue(resourceAttributes, "EnableRandomization");
            string enableCompareButton = GetAttributeValue(resourceAttributes, "EnableCompareButton");
            string enableCustomText = GetAttributeValue(resourceAttributes, "EnableCustomText");
            string compareButtonCustomText = GetAttributeValue(resourceAttributes, "CompareButtonCustomText");
            string showGetInfoLink = GetAttributeValue(resourceAttributes, "ShowGetInfoLink");
            string hideLearnMoreText = GetAttributeValue(resourceAttributes, "HideLearnMoreText");

            if(!string.IsNullOrEmpty( specificationLength))
            {
                relatedProductResource.SpecificationLength = int.Parse(specificationLength, CultureInfo.InvariantCulture);
            }

            if (!string.IsNullOrEmpty(productTitleLength))
            {
                relatedProductResource.ProductTitleLength = int.Parse(productTitleLength, CultureInfo.InvariantCulture);
            }

            if(!string.IsNullOrEmpty(totalSlots))
            {
                relatedProductResource.TotalSlots = int.Parse(totalSlots, CultureInfo.InvariantCulture);
            }

            if (!string.IsNullOrEmpty(associatedSlots))
            {
                relatedProductResource.AssociatedSlots = int.Parse(associatedSlots, CultureInfo.InvariantCulture);
            }

            // HideLearnMoreText and ShowGetInfoLink get 'False' for both missing and empty values,
            // so an empty stored value reads as false here instead of throwing.
            // EnableRandomization, EnableCompareButton and EnableCustomText are false only when
            // missing; an empty value for them throws.
            if(string.IsNullOrEmpty(hideLearnMoreText))
            {
                hideLearnMoreText = "False";
            }

            if(string.IsNullOrEmpty(showGetInfoLink))
            {
                showGetInfoLink = "False";
            }

            // NavigateUrl and DisplaySettings are assigned even when null, replacing any DTO
            // default.
            relatedProductResource.NavigateUrl = navigateUrl;
            relatedProductResource.DisplaySettings = displaySettings;
            relatedProductResource.EnableRandomization = Convert.ToBoolean(enableRandomization, CultureInfo.InvariantCulture);
            relatedProductResource.EnableCompareButton = Convert.ToBoolean(enableCompareButton, CultureInfo.InvariantCulture);
            relatedProductResource.EnableCustomText = Convert.ToBoolean(enableCustomText, CultureInfo.InvariantCulture);
            relatedProductResource.HideLearnMoreText = Convert.ToBoolean(hideLearnMoreText, CultureInfo.InvariantCulture);
            relatedProductResource.ShowGetInfoLink = Convert.ToBoolean(showGetInfoLink, CultureInfo.InvariantCulture);

            // The custom button text is set only when non-empty, otherwise the DTO default stays.
            if(!string.IsNullOrEmpty(compareButtonCustomText))
            {
                relatedProductResource.CompareButtonCustomText = compareButtonCustomText;
            }
            return relatedProductResource;
        }
        
        /// <summary>
        /// Builds the related category DTO. The numeric attributes throw on non-integer text, and
        /// DisplayCategoryShortName throws on non-boolean text. The two flags further down use
        /// TryParse and never throw.
        /// </summary>
        private static RelatedCategoryResource GetRelatedCategoryResource(ArticleResource resource, ArticleResourceAttributeCollection resourceAttributes)
        {
            RelatedCategoryResource categoryResource = new RelatedCategoryResource();
            PopulateCommonResourceData(categoryResource, resource);
            categoryResource.ResourceCode = resource.ArticleResourceCode;

            string descriptionLength = GetAttributeValue(resourceAttributes, "DescriptionLength");
            if(!string.IsNullOrEmpty(descriptionLength))
            {
                categoryResource.DescriptionLength = int.Parse(descriptionLength, CultureInfo.InvariantCulture);
            }

            string displayCategoryShortName = GetAttributeValue(resourceAttributes, "DisplayCategoryShortName");
            if (!string.IsNullOrEmpty(displayCategoryShortName))
            {
                categoryResource.DisplayCategoryShortName = Convert.ToBoolean(displayCategoryShortName, CultureInfo.InvariantCulture);
            }

            string maximumCategories = GetAttributeValue(resourceAttributes, "MaximumCategories");
            if (!string.IsNullOrEmpty(maximumCategories))
            {
                // Convert.ToInt32 here behaves like int.Parse for non-empty text: '12' gives 12,
                // while '12px' throws FormatException.
                categoryResource.MaximumCategories = Convert.ToInt32(maximumCategories, CultureInfo.InvariantCulture);
            }

            string hideCategoryDescription = GetAttributeValue(resourceAttributes, "HideCategoryDescription");
            if(!string.IsNullOrEmpty(hideCategoryDescription))
            {
                // TryParse means an unparseable value such as 'yes' leaves HideCategoryDescription
                // at its default instead of throwing; DisplayCategoryImage below is read the same
                // way.
                bool params1;
                if(bool.TryParse(hideCategoryDescription, out params1 ))
                {
                    categoryResource.HideCategoryDescription = params1;
                }
            }

            string displayCategoryImage = GetAttributeValue(resourceAttributes, "DisplayCategoryImage");
            if (!string.IsNullOrEmpty(displayCategoryImage))
            {
                bool params1;
                if (bool.TryParse(displayCategoryImage, out params1))
                {
                    categoryResource.DisplayCategoryImage = params1;
                }
            }

            string imageSize = GetAttributeValue(resourceAttributes, "ImageSize");
            if (!string.IsNullOrEmpty(imageSize))
            {
                categoryResource.ImageSize = Convert.ToInt32(imageSize, CultureInfo.InvariantCulture);
            }

            return categoryResource;
        }

        /// <summary>
        /// Builds a link DTO. The Url attribute must be present, because Split is called on its
        /// value directly.
        /// </summary>
        private static LinkResource GetLinkResource(ArticleResource resource, ArticleResourceAttributeCollection resourceAttributes)
        {
            LinkResource linkResource = new LinkResource();
            PopulateCommonResourceData(linkResource, resource);

            string url = GetAttributeValue(resourceAttributes, "Url");
            // Everything after the last '?' becomes the query that internal links keep. Example:
            // 'page.aspx?a=1&b=2' splits into two parts and keeps 'a=1&b=2'; 'x?y?z' keeps only
            // 'z'; a URL without '?' gives one part and an empty query.
            string[] parameters = url.Split(new[]{'?'});
            string formParameters = string.Empty;
            
            if(parameters.Length>1)
            {
                formParameters = parameters[parameters.Length - 1];
            }
            // The stored URL is the default; it is replaced below only for an internal link whose
            // fixed URL is found.
            linkResource.Url = url;
            linkResource.CustomCss = GetAttributeValue(resourceAttributes, "CustomCss");
            linkResource.IsInternalLink = Convert.ToBoolean(GetAttributeValue(resourceAttributes, "IsInternalLink"), CultureInfo.InvariantCulture);
            linkResource.IsOpenInNewWindow = Convert.ToBoolean(GetAttributeValue(resourceAttributes, "IsOpenInNewWindow"), CultureInfo.InvariantCulture);
            linkResource.Title = GetAttributeValue(resourceAttributes, ReviewTitleFieldName);
            linkResource.Text = GetAttributeValue(resourceAttributes, "Text");
            linkResource.LinkImage = GetAttributeValue(resourceAttributes, "LinkImage");
            linkResource.IsNoFollowLink = Convert.ToBoolean(GetAttributeValue(resourceAttributes, "IsNoFollowLink"), CultureInfo.InvariantCulture);
            linkResource.ResourceCode = resource.ArticleResourceCode;

            // UrlId is parsed only when present and throws on non-integer text. It selects the
            // fixed URL used for internal links.
            string urlId = GetAttributeValue(resourceAttributes, "UrlId");
            if(!string.IsNullOrEmpty(urlId))
            {
                linkResource.UrlId = int.Parse(urlId, CultureInfo.InvariantCulture);
            }

            // Internal links resolve their address through SiteService by UrlId. When a fixed URL
            // exists it replaces the stored one and the query taken above is reattached. Example:
            // fixed URL '/products' with query 'a=1' gives '/products?a=1'. When none is found the
            // stored URL stays.
            if (linkResource.IsInternalLink)
            {
                // A new SiteService is created for each internal link resolved.
                SiteService svc = ServiceFactory.CreateService<SiteService>();
                FixedUrl fixedUrl = svc.GetFixedUrl(linkResource.UrlId);
                if(fixedUrl!=null)
                {
                    if (!string.IsNullOrEmpty(formParameters))
                    {
                        linkResource.Url = fixedUrl.Url + "?" + formParameters;
                    }
                    else
                    {
                        linkResource.Url = fixedUrl.Url;
                    }
                }
            }
            return linkResource;
        }

        /// <summary>
        /// Image height and width stay unparsed strings. ImageFigure and ImageZoom are false when
        /// missing and throw on non-boolean text.
        /// </summary>
        private static ImageResource GetImageResource(ArticleResource resource, ArticleResourceAttributeCollection resourceAttributes)
        {
            ImageResource imageResource = new ImageResource();
            PopulateCommonResourceData(imageResource, resource);

            imageResource.ImageName = GetAttributeValue(resourceAttributes, "ImageName");
            imageResource.Height = GetAttributeValue(resourceAttributes, "Height");
            imageResource.Width = GetAttributeValue(resourceAttributes, "Width");
            imageResource.ImageCustomCss = GetAttributeValue(resourceAttributes, "ImageCustomCss");
            imageResource.ImageAltTag = GetAttributeValue(resourceAttributes, "ImageAltTag");
            imageResource.ImageFigure = Convert.ToBoolean(GetAttributeValue(resourceAttributes, "ImageFigure"), CultureInfo.InvariantCulture);
            imageResource.ImageZoom = Convert.ToBoolean(GetAttributeValue(resourceAttributes, "ImageZoom"), CultureInfo.InvariantCulture);
            return imageResource;
        }

        /// <summary>
        /// Public factory for video DTOs. Sizes, ids and length stay strings as stored, and the two
        /// flags follow the Convert.ToBoolean rule.
        /// </summary>
        public static VideoResource GetVideoResource(ArticleResource resource, ArticleResourceAttributeCollection resourceAttributes)
        {
            VideoResource videoResource = new VideoResource();
            PopulateCommonResourceData(videoResource, resource);
            videoResource.Height = GetAttributeValue(resourceAttributes, "Height");
            videoResource.Width = GetAttributeValue(resourceAttributes, "Width");
            videoResource.IsVideoListing = Convert.ToBoolean(GetAttributeValue(resourceAttributes, "IsVideoListing"), CultureInfo.InvariantCulture);
            videoResource.VideoId = GetAttributeValue(resourceAttributes, "VideoId");
            videoResource.VideoLength = GetAttributeValue(resourceAttributes, "VideoLength");
            videoResource.PlayerId = GetAttributeValue(resourceAttributes, "PlayerId");
            videoResource.IsAutoPlay  = Convert.ToBoolean(GetAttributeValue(resourceAttributes, "IsAutoPlay"), CultureInfo.InvariantCulture);
            videoResource.ResourceCode = resource.ArticleResourceCode;
            return videoResource;
        }

        /// <summary>
        /// Copies the Flash settings as raw strings with no conversion, so any stored text passes
        /// straight through.
        /// </summary>
        private static FlashResource GetFlashResource(ArticleResource resource, ArticleResourceAttributeCollection resourceAttributes)
        {
            FlashResource flashResource = new FlashResource();
            PopulateCommonResourceData(flashResource, resource);

            flashResource.Width = GetAttributeValue(resourceAttributes, "Width");
            flashResource.FlashVars = GetAttributeValue(resourceAttributes, "FlashVars");
            flashResource.Height = GetAttributeValue(resourceAttributes, "Height");
            flashResource.Url = GetAttributeValue(resourceAttributes, "Url");
            flashResource.ResourceCode = resource.ArticleResourceCode;
            return flashResource;
        }

        /// <summary>
        /// Copies the EmbeddedCode attribute text unchanged onto the DTO.
        /// </summary>
        private static EmbeddedCodeResource GetEmbededCodeResource(ArticleResource resource, ArticleResourceAttributeCollection resourceAttributes)
        {
            EmbeddedCodeResource embededCodeResource = new EmbeddedCodeResource();
            PopulateCommonResourceData(embededCodeResource, resource);
            
            embededCodeResource.EmbeddedCode = GetAttributeValue(resourceAttributes, "EmbeddedCode");
            embededCodeResource.ResourceCode = resource.ArticleResourceCode;

            return embededCodeResource;
        }

        /// <summary>
        /// Integer fields use Convert.ToInt32, which gives 0 for a missing attribute and throws on
        /// empty or non-numeric text. Boolean fields give false when missing. Example: no
        /// OverlayFormTimeDelay attribute gives a delay of 0, and a value of '5s' throws.
        /// </summary>
        private static LeadFormResource GetLeadFormResource(ArticleResource resource, ArticleResourceAttributeCollection resourceAttributes)
        {
            LeadFormResource leadResource = new LeadFormResource();
            PopulateCommonResourceData(leadResource, resource);
            leadResource.LeadTypeId =  Convert.ToInt32(GetAttributeValue(resourceAttributes, "LeadTypeId"), CultureInfo.InvariantCulture);
            leadResource.CategoryId = Convert.ToInt32(GetAttributeValue(resourceAttributes, "CategoryId"), CultureInfo.InvariantCulture);
            leadResource.ContentIds = GetAttributeValue(resourceAttributes, "ContentIds");
            leadResource.EnableClientSidePaging = Convert.ToBoolean(GetAttributeValue(resourceAttributes, "EnableClientSidePaging"), CultureInfo.InvariantCulture);
            leadResource.IsRegistrationRequired = Convert.ToBoolean(GetAttributeValue(resourceAttributes, "IsRegistrationRequired"), CultureInfo.InvariantCulture);
            leadResource.RedirectUrl = GetAttributeValue(resourceAttributes, "RedirectUrl");
            leadResource.SendConfirmationEmail = Convert.ToBoolean(GetAttributeValue(resourceAttributes, "SendConfirmationEmail"), CultureInfo.InvariantCulture);
            leadResource.EnableOverlayForm = Convert.ToBoolean(GetAttributeValue(resourceAttributes, "EnableOverlayForm"), CultureInfo.InvariantCulture);
            leadResource.OverlayFormTimeDelay = Convert.ToInt32(GetAttributeValue(resourceAttributes, "OverlayFormTimeDelay"), CultureInfo.InvariantCulture);
            leadResource.OverlayFormScrollHeight = Convert.ToInt32(GetAttributeValue(resourceAttributes, "OverlayFormScrollHeight"), CultureInfo.InvariantCulture);
            leadResource.EnableOverlayPopupButton = Convert.ToBoolean(GetAttributeValue(resourceAttributes, "EnableOverlayPopupButton"), CultureInfo.InvariantCulture);
            leadResource.OverlayPopupButtonText = GetAttributeValue(resourceAttributes, "OverlayPopupButtonText");
            leadResource.DownloadContentUrl = GetAttributeValue(resourceAttributes, "DownloadContentUrl");
            leadResource.DownloadContentLinkText = GetAttributeValue(resourceAttributes, "DownloadContentLinkText");
            return leadResource;
        }
        #endregion

        /// <summary>
        /// Looks up one attribute by exact, case-sensitive name. SingleOrDefault throws
        /// InvalidOperationException when two attributes share that name. A present attribute
        /// returns its value even when that value is null or empty. Only an absent one falls back
        /// to defaultValue, and an empty defaultValue counts as none, giving null. Example: an
        /// absent attribute with default 'Small' gives 'Small'; with default '' it gives null.
        /// </summary>
        private static string GetAttributeValue(ArticleResourceAttributeCollection attributes, string attributeName, string defaultValue = null)
        {
            ArticleResourceAttribute attribute = attributes.SingleOrDefault(articleResourceAttribute => articleResourceAttribute.ArticleResourceAttributeName == attributeName);
            string value = null;
            if (attribute != null )
            {
                value = attribute.ArticleResourceAttributeValue;
            }else if(!string.IsNullOrEmpty(defaultValue))
            {
                value = defaultValue;
            }
            return value;
        }

        /// <summary>
        /// Throws ExhibitionArticleException when the article is tied to an exhibition and returns
        /// normally otherwise. The vendor check runs first, so an article that is both a vendor
        /// article and listed in exhibitions reports the vendor message.
        /// </summary>
        private static void ValidateArticleDeletion(int articleId)
        {
            ExhibitionService exhibitionService = ServiceFactory.CreateService<ExhibitionService>();

            //Check if the article is an exhibition vendor article
            if (null != exhibitionService.GetExhibitionVendorByArticle(articleId))
            {
                throw new ExhibitionArticleException("This article is an exhibition vendor article. " +
                                                     "Please delete exhibition to proceed with article deletion.");
            }

            //Check if the article is a regular exhibition article
            ExhibitionCollection exhibitionCollection = exhibitionService.GetExhibitionsByArticleId(articleId);

            // A null collection and an empty one both let the deletion proceed.
            if (null != exhibitionCollection && exhibitionCollection.Count > 0)
            {
                throw new ExhibitionArticleException("This article is an exhibition article. " +
                                                     "Please delete exhibition to proceed with article deletion.");
            }
        }
        #endregion

        #region IArticleService Members

        /// <summary>
        /// Loads the article entity by id through a new IArticleDao from DaoFactory.
        /// </summary>
        public Article GetArticle(int articleId)
        {
            var articleDao = DaoFactory.CreateDao<IArticleDao>();
            Article article = articleDao.GetById(articleId);

            return article;
        }

        /// <summary>
        /// Loads the article through the DAO's localized lookup for the given location, using a
        /// fresh DAO per call.
        /// </summary>
        public Article GetArticle(int articleId, GeoLocation geoLocation)
        {
            IArticleDao articleDao = DaoFactory.CreateDao<IArticleDao>();
            Article article = articleDao.GetArticleLocalized(articleId, geoLocation);
            return article;
        }

        /// <summary>
        /// Builds the configuration DTO in three steps: template flag and template settings, then
        /// one Section per stored section, then the page count. The entity must exist, since its
        /// properties are read without a null check.
        /// </summary>
        public Web.Dto.Articles.Article GetArticleConfigurationEntity(int articleId)
        {
            Web.Dto.Articles.Article article = new Web.Dto.Articles.Article();

            Article entity = this.GetArticle(articleId);
            article.IsTemplate = entity.IsArticleTemplate;

            // Settings come first from the linked template, then from this article's own settings
            // when it is itself a template. For a setting found in both, the second call runs last
            // and its value wins.
            if(entity.ArticleTemplateId > 0)
            {
                PopulateArticleSettingsFromTemplate(Convert.ToInt32(entity.ArticleTemplateId, CultureInfo.InvariantCulture), article);
            }

            if(entity.IsArticleTemplate)
            {
                PopulateArticleSettingsFromTemplate(entity.Id, article);
            }

            // Id is taken from the argument rather than the loaded entity.
            article.Id = articleId;

            //Get all sections under this article
            ArticleSectionCollection sections = this.GetArticleSections(articleId);

            // Page count is the highest section PageNumber and is never below 1. Example: sections
            // on pages 1, 3 and 2 give 3; no sections give 1.
            int pageCount = 1;
            foreach (ArticleSection articleSection in sections)
            {
                if (articleSection.PageNumber > pageCount)
                {
                    pageCount = articleSection.PageNumber;
                }

                Section section = new Section();
                SetBasicSectionData(articleSection, section);
                article.Sections.Add(section);
            }

            // Sections are added in the order GetArticleSections returns them; PageCount does not
            // reorder them.
            article.PageCount = pageCount;
            return article;
        }

        /// <summary>
        /// Reads the template's settings and maps two of them onto the DTO. Other setting names are
        /// ignored, and an absent setting leaves its DTO flag unchanged.
        /// </summary>
        private void PopulateArticleSettingsFromTemplate(int templateArticleId, Web.Dto.Articles.Article article)
        {
            //Apply settings for the article template if the article is using a template
            ArticleSettingCollection articleSettings = this.GetArticleSettings(templateArticleId);

            // When a setting name repeats, the last occurrence decides the flag.
            foreach (ArticleSetting templateSetting in articleSettings)
            {
                switch (templateSetting.ArticleSettingName)
                {
                    case "LockedSections":
                        // The comparison is exact and case-sensitive, so only 'True' enables
                        // locking; 'true' or any other text sets it false. EnableSectionReordering
                        // below follows the same rule.
                        if (templateSetting.ArticleSettingValue == "True")
                        {
                            article.LockSections = true;
                        }
                        else
                        {
                            article.LockSections = false;
                        }
                        break;
                    case "EnableSectionReordering":
                        if (templateSetting.ArticleSettingValue == "True")
                        {
                            article.EnableSectionReordering = true;
                        }
                        else
                        {
                            article.EnableSectionReordering = false;
                        }
                        break;
                }
            }
        }

        #endregion
    }
}
