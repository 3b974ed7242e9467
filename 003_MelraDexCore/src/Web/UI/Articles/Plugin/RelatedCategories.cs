/*
 * Builds an HTML unordered list of the categories linked to an article on a site, for use as an
 * article plugin. GenerateHTML loads the article's category links and returns an empty string when
 * none exist or none is enabled and visible. Otherwise it writes up to a capped number of list
 * items, each an anchor holding an optional image, a heading and an optional description. The
 * anchor's link attributes depend on Parameters, and a description can be replaced by a setting
 * stored on the link itself.
 */
namespace MelraDex.Core.Web.UI.Articles.Plugin {
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.IO;
	using System.Globalization;
	using MelraDex.Core.Web.Dto.Articles;
	using MelraDex.Core.Services;
	using MelraDex.Core.Data.Entities;
	using System.Web.UI;
	using MelraDex.Core.Data.Collections;
	using MelraDex.Core.Web.UI.Articles.Parameters;

	class RelatedCategories : IArticlePlugin {
		readonly SiteService _siteService = ServiceFactory.CreateService<SiteService>();
		readonly UrlService _urlService = ServiceFactory.CreateService<UrlService>();
		readonly MediaService _mediaService = ServiceFactory.CreateService<MediaService>();

		public RelatedCategoryRenderingParameters Parameters { get; set; }

		/// <summary>
		/// The resource argument is cast to RelatedCategoryResource, so any other Resource type
		/// throws an InvalidCastException here.
		/// </summary>
		public string GenerateHTML(int articleId, Resource resource, int siteId, string pageName, string pageTitle) {
			var outputStream = new StringWriter(CultureInfo.CurrentCulture);
			var resources = (RelatedCategoryResource)resource;
			var htmlWriter = new HtmlTextWriter(outputStream);
			var categoryService = ServiceFactory.CreateService<CategoryService>();
			var contentService = ServiceFactory.CreateService<ContentService>();

			ContentToContentCollection contentToContentCollection = contentService.GetContentToContentCollection(ContentType.Category, ContentType.Article, articleId.ToString(CultureInfo.InvariantCulture), siteId);

			if (contentToContentCollection.Count > 0) {
				// Stays true only if every linked category is disabled or hidden; in that case
				// nothing, not even the ul, is written.
				bool isCategoryHideOrDisable = true;
				foreach (ContentToContent contentToContent in contentToContentCollection) {
					Category category = categoryService.GetById(contentToContent.AssociatedContentId);
					if (category.Enabled && !category.Hidden) {
						isCategoryHideOrDisable = false;
					}
				}

				if (isCategoryHideOrDisable) {
					return outputStream.ToString();
				}
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "relatedProductCategories itemList");
				htmlWriter.RenderBeginTag(HtmlTextWriterTag.Ul);
				bool alternate = false;
				int displayRows = 0;
				// A MaximumCategories of 0 falls back to 3 items. Only rendered items increase
				// displayRows, so with a cap of 3, skipped hidden categories do not use up slots.
				int displayMaximumCategories = 3;

				if (resources.MaximumCategories != 0) {
					displayMaximumCategories = resources.MaximumCategories;
				}

				foreach (ContentToContent contentToContent in contentToContentCollection) {
					Category category = categoryService.GetById(contentToContent.AssociatedContentId);
					if (category.Enabled && !category.Hidden && displayRows < displayMaximumCategories) {
						FixedUrl fixedUrl = _siteService.GetFixedUrl(ContentType.Category, category.Id);

						// Pending attributes attach to the next RenderBeginTag, so the class must
						// be added before the li opens. The 2nd, 4th and later rendered items get
						// "alternate".
						if (alternate) {
							htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "alternate");
							alternate = false;
						} else {
							alternate = true;
						}

						htmlWriter.RenderBeginTag(HtmlTextWriterTag.Li);

						string navigateUri = string.Empty;
						Url urlEntity = null;
						// An explicit Url record takes precedence over the site's fixed URL, and
						// only that branch sets urlEntity, so its NewWindow flag matters only for
						// same-site links.
						if (category.UrlId.HasValue) {
							urlEntity = _urlService.GetUrlByUrlId(category.UrlId.Value);
							navigateUri = urlEntity.UrlText;
						} else {
							navigateUri = UrlProvider.GenerateFullNavigateUrl(fixedUrl);
						}
						htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, category.Name);
						// Without Parameters the anchor gets no href, and onclick returns false so
						// the link does nothing. With Parameters, categories from another site
						// always open in a new window.
						if (this.Parameters != null) {
							if (this.Parameters.CurrentSiteId == category.SiteId) {
								htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, navigateUri);
								if (urlEntity != null) {
									if (urlEntity.NewWindow) {
										htmlWriter.AddAttribute(HtmlTextWriterAttribute.Target, "_blank");
									}
								}
							} else {
								htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, navigateUri);
								htmlWriter.AddAttribute(HtmlTextWriterAttribute.Target, "_blank");
							}
						} else {
							htmlWriter.AddAttribute(HtmlTextWriterAttribute.Onclick, "return false;");
						}

						htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
						if (resources.DisplayCategoryImage) {
							RenderCategoryImage(htmlWriter, category, (ThumbImagesSize)resources.ImageSize);
						}
						htmlWriter.RenderBeginTag(HtmlTextWriterTag.H3);

						// The short name is used only when the resource asks for it and the
						// category actually has one.
						if (resources.DisplayCategoryShortName && !string.IsNullOrEmpty(category.ShortName)) {
							htmlWriter.Write(category.ShortName + " &raquo;");
						} else {
							htmlWriter.Write(category.Name + " &raquo;");
						}
						htmlWriter.RenderEndTag(); //H3

						if (!resources.HideCategoryDescription) {
							RenderCategoryDescription(htmlWriter, category, contentToContent, resources);
						}

						htmlWriter.RenderEndTag(); //A
						htmlWriter.RenderEndTag(); //Li
						displayRows++;
					}
				}
				htmlWriter.RenderEndTag(); //UL
			}
			return outputStream.ToString();
		}

		/// <summary>
		/// The per-link setting IsOverrideCategoryDetails decides whether the link's own
		/// CategoryDescription replaces the category's description.
		/// </summary>
		private void RenderCategoryDescription(HtmlTextWriter htmlWriter, Category category, ContentToContent contentToContent, RelatedCategoryResource relatedCategoryResource) {
			string details = string.Empty;
			var contentService = ServiceFactory.CreateService<ContentService>();
			bool isOverrideCategoryDescription = contentService.GetContentToContentSetting<bool>(contentToContent.Id, "IsOverrideCategoryDetails");
			string overrideCategoryDescription = contentService.GetContentToContentSetting<string>(contentToContent.Id, "CategoryDescription");
			if (isOverrideCategoryDescription) {
				details = overrideCategoryDescription;
			} else {
				details = category.Description;
			}

			if (!string.IsNullOrEmpty(details)) {
				// A missing or zero DescriptionLength means no truncation.
				int maxDescriptionLength = 0;
				if (relatedCategoryResource.DescriptionLength.HasValue) {
					if (!string.IsNullOrEmpty(relatedCategoryResource.DescriptionLength.ToString())) {
						maxDescriptionLength = Convert.ToInt32(relatedCategoryResource.DescriptionLength, CultureInfo.InvariantCulture);
					}
				}

				// With DescriptionLength 100, a 250-character description is passed to
				// HtmlHelper.TruncateHtml with a limit of 100 and is followed by an ellipsis and a
				// "Learn More" span. An 80-character description is written whole, still with the
				// ellipsis.
				if (details.Length > maxDescriptionLength && maxDescriptionLength != 0) {
					details = HtmlHelper.TruncateHtml(details, maxDescriptionLength, "");
					// If truncation leaves nothing, no paragraph is written at all.
					if (!string.IsNullOrEmpty(details)) {
						htmlWriter.RenderBeginTag(HtmlTextWriterTag.P);
						htmlWriter.Write(details + "&hellip;");

						htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "learnMore");
						htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
						htmlWriter.Write("Learn More");
						htmlWriter.RenderEndTag(); //span
						htmlWriter.RenderEndTag(); //p
					}
				} else {
					htmlWriter.RenderBeginTag(HtmlTextWriterTag.P);
					htmlWriter.Write(details + "&hellip;");
					htmlWriter.RenderEndTag(); //p
				}
			}
		}

		/// <summary>
		/// An img tag is always written, even when the category has no image; in that case src is
		/// an empty string. The alt text is the category name.
		/// </summary>
		private void RenderCategoryImage(HtmlTextWriter htmlWriter, Category category, ThumbImagesSize imageSize) {
			Site site = _siteService.GetSite(category.SiteId);
			string imageSource = string.Empty;

			if (category.HasImage) {
				imageSource = _mediaService.GetContentImage(site, ContentType.Category, category.Id, imageSize);
			}

			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, category.Name);
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, imageSource);
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
			htmlWriter.RenderEndTag();
		}
	}
}
