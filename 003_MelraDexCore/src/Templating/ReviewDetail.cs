using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services;
using MelraDex.Core.Web;

namespace MelraDex.Core.Templating
{
	/// <summary>
	/// Review Detail
	/// </summary>
	public class ReviewDetail
	{
        #region Properties

        private ArticleService _articleService = ServiceFactory.CreateService<ArticleService>();
        private SiteService _siteService = ServiceFactory.CreateService<SiteService>();

	    private SiteDetail _siteDetail;
        private ArticleDetail _articleDetail;

        private bool _verificationCopyEmail;
        private ReviewType _reviewType;
        /// <summary>
        /// Get/Set the Review Type
        /// </summary>
        public ReviewType ReviewType
        {
            get { return this._reviewType; }
            set { this._reviewType = value; }
        }
        private string _giftCardId;
        private string _articleVerificationUrl;
        private string _articlePreviewUrl;
        /// <summary>
        /// Full weekday name, full month name, two-digit day and four-digit year; combined with the
        /// invariant culture the names are always in English.
        /// </summary>
        private const string DateTimeFormat = "dddd, MMMM dd, yyyy";
        private ProductCollection _reviewProductCollection = new ProductCollection();

        /// <summary>
        /// Get/Set the site detail
        /// </summary>
        public SiteDetail SiteDetail
        {
            get { return this._siteDetail; }
            set { this._siteDetail = value; }
        }

        /// <summary>
        /// Get/Set the article detail.
        /// </summary>
        public ArticleDetail ArticleDetail
        {
            get { return this._articleDetail; }
            set { this._articleDetail = value; }
        }
        #endregion

        #region Contructor

        /// <summary>
        /// Initializes a new instance of <see cref="ReviewDetail"/> class with  specified siteId, reviewTypeId, articleId, and truncate length.
        /// </summary>
        /// <param name="siteId">A specified site ID.</param>
        /// <param name="reviewTypeId">A specified review type id.</param>
        /// <param name="articleId">A specified article Id.</param>
        /// <param name="truncateLength">A specified truncate length.</param>
        public ReviewDetail(int siteId, int reviewTypeId, int articleId, int truncateLength, bool verificationCopyEmail = false)
	    {
            this._siteDetail = new SiteDetail(siteId);
            this._articleDetail = new ArticleDetail(articleId, truncateLength, siteId);
            this._verificationCopyEmail = verificationCopyEmail;
            // ReviewType can be null here; GetImageUrl checks for that before using it.
            this.ReviewType = this._articleService.GetReviewType(reviewTypeId);
	    }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the site copy right message.
        /// </summary>
        /// <remarks>
        /// Sample Message This content is copyright "Sample Site". All right reserved."
        /// </remarks>
        public string SiteCopyrightMessage
        {
            get
            {
                return this.SiteDetail.SiteCopyrightMessage;
            }
        }

        /// <summary>
        /// Gets the site signature.
        /// </summary>
        /// <remarks>
        /// Sample Signature The Site Team
        /// </remarks>
        public string SiteSignature
        {
            get
            {
                return this.SiteDetail.SiteSignature;
            }
        }

        /// <summary>
        /// Gets the email logo url address.
        /// </summary>
        public string EmailLogoUrl
        {
            get
            {
                return this.SiteDetail.EmailLogoUrl;
            }
        }

        /// <summary>
        /// Gets the gift card code from the first author of the Article.
        /// </summary>
        public string GiftCardId
        {
            get
            {
                // An empty result is not cached, so when no gift card exists the author lookup
                // repeats on every access.
                if (string.IsNullOrEmpty(this._giftCardId))
                {
                    // First() throws InvalidOperationException when the article has no authors.
                    Author author = this.ArticleDetail.AuthorDetails().First();
                 
                    ArticleAuthor articleAuthor = this._articleService.GetArticleAuthor(this.ArticleDetail.Article.Id, author.Id);
                    this._giftCardId = articleAuthor != null && !string.IsNullOrEmpty(articleAuthor.GiftCardId) ? articleAuthor.GiftCardId : string.Empty;
                }

                return this._giftCardId;
            }
        }

        /// <summary>
        /// Gets the verification link onle in case of first author.
        /// </summary>
        public string ArticleVerificationUrl
        {
            get
            {
                if (string.IsNullOrEmpty(this._articleVerificationUrl))
                {
                    // A verification copy email gets "#" as a placeholder link instead of a real
                    // verification URL.
                    if (!this._verificationCopyEmail)
                    {
                        Author author = this.ArticleDetail.AuthorDetails().First();                     
                        ArticleAuthor articleAuthor = this._articleService.GetArticleAuthor(this.ArticleDetail.Article.Id, author.Id);
                        
                        StringDictionary dict = new StringDictionary();
                        // The invariant culture keeps the id in plain digits whatever the current
                        // culture.
                        dict.Add("auid", articleAuthor.Id.ToString(CultureInfo.InvariantCulture));
                        // The SHA-1 hash of the author's email is URL-encoded so it can travel as
                        // a query-string value.
                        dict.Add("aeh", HttpUtility.UrlEncode(StringHelper.GetSha1Hash(author.Email)));
                        this._articleVerificationUrl = UrlProvider.GenerateFullNavigateUrl("ReviewVerification", dict, this.ArticleDetail.Article.SiteId);
                    }
                    else
                    {
                        this._articleVerificationUrl = "#";
                    }                 
                }

                return this._articleVerificationUrl;
            }
        }

        /// <summary>
        /// Gets the article preview url address.
        /// </summary>
        public string ArticlePreviewUrl
        {
            get
            {
                // Stays null when the article has no fixed URL, and the lookup is then repeated on
                // each access.
                if (string.IsNullOrEmpty(this._articlePreviewUrl))
                {
                    FixedUrl fixedUrl = this._siteService.GetFixedUrl(ContentType.Article, this.ArticleDetail.Article.Id);
                    if (fixedUrl != null)
                    {
                        this._articlePreviewUrl = this._articleService.GetPublicPreviewUrl(fixedUrl);
                    }
                }

                return this._articlePreviewUrl;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Get's the review type image.
        /// </summary>
        /// <returns>The content image tag.</returns>
        public string GetImageUrl()
        {
            StringBuilder result = new StringBuilder();

            MediaService mediaService = ServiceFactory.CreateService<MediaService>();
            // Returns an empty string when there is no review type or it has no image.
            if (this.ReviewType != null && this.ReviewType.HasImage)
            {
                result.Append(mediaService.GetContentImage(this.SiteDetail.Site, ContentType.ReviewType, this.ReviewType.Id));
            }

            return result.ToString();
        }

        /// <summary>
        /// Gets the date created with respective format
        /// </summary>
        /// <param name="format">A date time string format.</param>
        /// <returns>A date time in string.</returns>
        public string GetDateCreated(string format)
        {
            // A null or empty format falls back to DateTimeFormat.
            if (string.IsNullOrEmpty(format))
            {
                format = DateTimeFormat;
            }

            return this.ArticleDetail.Article.Created.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Adds new product to current products.
        /// </summary>
        /// <param name="newProduct">A new product.</param>
        public void AddRelatedProduct(Product newProduct)
        {
            // Null products are ignored rather than added.
            if (newProduct != null)
            {
                this._reviewProductCollection.Add(newProduct);
            }
        }
        #endregion       
	}
}
