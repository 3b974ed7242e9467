/*
 * Copies a template article's sections, resources and resource attributes into another article,
 * and saves an article together with its external URL, authors, settings, template links, fixed
 * URL, tags and custom properties. SaveArticle runs these steps inside one TransactionScope, so
 * nothing commits unless every step succeeds. ApplyArticleTemplate opens its own scope, which
 * joins the outer transaction when SaveArticle calls it. It also builds and sends a
 * forward-to-friend HTML email, stores section template settings found by reflection, and hands
 * site-wide deletes and simple lookups to DAOs, creating a DAO for each call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using MelraDex.Core.Data.Dao;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Services.Interfaces;
using MelraDex.Core.Web.Dto.Articles;
using MelraDex.Core.Data.Dao.Interfaces;
using System.Transactions;
using System.Linq;
using MelraDex.Core.Helpers;
using System.IO;
using Article = MelraDex.Core.Data.Entities.Article;

namespace MelraDex.Core.Services
{
	/// <summary>
	/// Class for the article service that implements the IArticleService interface.
	/// </summary>
	public partial class ArticleService : ServiceBase, IArticleService
	{
		/// <summary>
		/// Each template section is inserted as a new section of articleId, followed by its
		/// resources and their attributes. Inserts happen by resetting Id to 0, and the code reads
		/// the new Id back after each save. With isClone false, the source ids are recorded as
		/// template links; with isClone true, existing template links are kept.
		/// </summary>
		public void ApplyArticleTemplate(int articleId, int templateArticleId, bool isClone)
		{
			// A default TransactionScope joins any ambient transaction, so under SaveArticle this
			// Complete alone does not commit; the outer scope decides.
			using (TransactionScope scope = new TransactionScope())
			{
				ArticleSectionCollection templateSectionCollection = GetArticleSections(templateArticleId);

				foreach (ArticleSection section in templateSectionCollection)
				{
					// The resources are read while section.Id still holds the template section's
					// id, before it is reset further down.
					ResourceInformationCollection resourceInformations = GetArticleResourceInformation(section.Id);
					// When cloning a section that has no TemplateSectionId, this stays 0 and the
					// settings are looked up for id 0.
					int templateSectionId = 0;
					// Maps each old resource id to its newly inserted id. It is rebuilt for each
					// section, so parent links are only remapped within the same section.
					Dictionary<int, int> parentIds = new Dictionary<int, int>();

					if (!isClone)
					{
						templateSectionId = section.Id;
						// On a fresh application, the template section itself becomes the link
						// that the copy points back to.
						section.TemplateSectionId = section.Id;
					}
					else if (section.TemplateSectionId.HasValue)
					{
						templateSectionId = section.TemplateSectionId.Value;
					}

					section.Id = 0;
					section.ArticleId = articleId;

					Section sectionSetting = new Section();
					this.PopulateArticleSectionSettingsFromTemplate(templateSectionId, sectionSetting);

					// Optional titles are cleared only when applying a template, never when
					// cloning.
					if (!isClone && sectionSetting.IsTitleOptional)
					{
						section.SectionTitle = String.Empty;
					}

					// After this save, section.Id holds the new section id, and the resources
					// below are attached to it.
					SaveArticleSection(section);

					foreach (ResourceInformation resourceInformation in resourceInformations)
					{
						ArticleResource articleResource = resourceInformation.ArticleResource;
						if (!isClone)
						{
							// This must happen before Id is reset to 0, or the link would be lost.
							articleResource.TemplateArticleResourceId = articleResource.Id;
						}

						// The old id is kept so that later child resources can find their new
						// parent through parentIds.
						int articleResourceId = articleResource.Id;
						articleResource.Id = 0;
						articleResource.ArticleSectionId = section.Id;

						if (articleResource.ParentArticleResourceId.HasValue)
						{
							// A parent is remapped only if it was saved earlier in this loop, so
							// resource order matters. A parent that comes later keeps its old id.
							if (parentIds.ContainsKey(articleResource.ParentArticleResourceId.Value))
								articleResource.ParentArticleResourceId = parentIds[articleResource.ParentArticleResourceId.Value];
						}
						SaveArticleResource(articleResource);
						// Dictionary.Add throws ArgumentException if the same old resource id
						// appears twice in one section.
						parentIds.Add(articleResourceId, articleResource.Id);

						foreach (ArticleResourceAttribute attribute in resourceInformation.ArticleResourceAttributeCollection)
						{
							attribute.ArticleResourceId = articleResource.Id;
							// Resetting Id makes each attribute save as a new row under the copied
							// resource.
							attribute.Id = 0;
							SaveArticleResourceAttribute(attribute);
						}
					}
				}

				scope.Complete();
			}
		}

		public ArticleResource GetArticleResourceBySectionIdAndTemplateParentResourceId(int sectionId, int templateParentResourceId)
		{
			IArticleResourceDao resourceDao = DaoFactory.CreateDao<IArticleResourceDao>();
			return resourceDao.GetArticleResourceBySectionIdAndTemplateParentResourceId(sectionId, templateParentResourceId);
		}

		private void SaveArticleResourceAttribute(ArticleResourceAttribute articleResourceAttribute)
		{
			IArticleResourceAttributeDao resourceAttributeDao = DaoFactory.CreateDao<IArticleResourceAttributeDao>();
			resourceAttributeDao.Save(articleResourceAttribute);
		}

		public void SaveArticleResource(ArticleResource articleResource)
		{
			IArticleResourceDao resourceDao = DaoFactory.CreateDao<IArticleResourceDao>();
			resourceDao.Save(articleResource);
		}

		/// <summary>
		/// Returns null, not an empty collection, when the page has no type template or the
		/// template article is missing.
		/// </summary>
		public ArticleSectionCollection GetArticleTemplateSections(int pageId)
		{
			ArticleSectionCollection articleSections = null;

			ArticleTypeTemplate articleTypeTemplate = DaoFactory.CreateDao<IArticleTypeTemplateDao>().GetArticleTypeTemplate(pageId);
			if (articleTypeTemplate != null)
			{
				Article templateArticle = DaoFactory.CreateDao<IArticleDao>().GetById(articleTypeTemplate.TemplateId);
				if (templateArticle != null)
				{
					articleSections = DaoFactory.CreateDao<IArticleSectionDao>().GetArticleSections(templateArticle.Id);
				}
			}

			return articleSections;
		}

		public ArticleCollection GetArticlesBySiteIdLikeArticleName(int siteId, string value, bool? isEnabled, int selectLimit, bool? isTemplate, int? articleTypeId, bool? publishedOnly, int? vendorId)
		{
			return DaoFactory.CreateDao<IArticleDao>().GetArticlesBySiteIdLikeArticleName(siteId, value, isEnabled, selectLimit, isTemplate, articleTypeId, publishedOnly, vendorId);
		}

		public void SaveArticleSetting(ArticleSetting setting)
		{
			DaoFactory.CreateDao<IArticleSettingDao>().Save(setting);
		}

		public void SaveArticleType(ArticleType articleType)
		{
			DaoFactory.CreateDao<IArticleTypeDao>().Save(articleType);
		}

		/// <summary>
		/// Everything runs in one transaction, and the article is saved twice. The first save gives
		/// a new article its Id for the dependent rows; the second stores the changes made after
		/// it, such as the thumbnail code.
		/// </summary>
		public void SaveArticle(Article article, AuthorCollection articleAuthors, Url externalUrl, ArticleSettingCollection settings, bool useTemplate, bool isArticleTemplate, int siteId, string fixedUrlText, bool isDefaultArticle, ArticleCustomPropertyCollection articleCustomPropertyCollection, GeoLocation articleLocation, TagInformation articleTagInformation)
		{
			using (TransactionScope scope = new TransactionScope())
			{
				LocationService locationService = ServiceFactory.CreateService<LocationService>();
				bool inserting = false;
				IUrlDao urlDao = DaoFactory.CreateDao<IUrlDao>();

				// Set on every save, whatever else changes.
				article.SearchContentModified = true;

				// An external article stores its URL record and links it. Otherwise any URL record
				// linked earlier is deleted.
				if (article.IsExternal)
				{
					urlDao.Save(externalUrl);
					article.ExternalUrlId = externalUrl.Id;
				}
				else
				{
					if (article.ExternalUrlId.HasValue)
					{
						urlDao.DeleteById(Convert.ToInt32(article.ExternalUrlId, CultureInfo.InvariantCulture));
					}
				}

				// New articles take their flags from a GeoLocation built with Int64.MaxValue for
				// every part. Updates copy them from articleLocation, which must be non-null in
				// that case.
				if (article.Id == 0)
				{
					inserting = true;
					GeoLocation location = new GeoLocation(Int64.MaxValue, Int64.MaxValue, Int64.MaxValue, Int64.MaxValue, Int64.MaxValue);
					article.Flag1 = location.CountryFlag1;
					article.Flag2 = location.CountryFlag2;
					article.Flag3 = location.CountryFlag3;
					article.Flag4 = location.CountryFlag4;
				}
				else
				{
					article.Flag1 = articleLocation.CountryFlag1;
					article.Flag2 = articleLocation.CountryFlag2;
					article.Flag3 = articleLocation.CountryFlag3;
					article.Flag4 = articleLocation.CountryFlag4;
				}

				IArticleDao articleDao = DaoFactory.CreateDao<IArticleDao>();
				articleDao.Save(article);

				// Only a new, non-template article is linked to the default region, and only when
				// that region's Id is positive.
				if (inserting)
				{
					if (!isArticleTemplate)
					{
						Region defaultRegion = locationService.GetDefaultRegion();
						if (defaultRegion.Id > 0)
						{
							ContentLocation location = new ContentLocation();
							location.ContentId = article.Id;
							location.ContentType = ContentType.Article;
							location.LocationId = defaultRegion.Id;
							location.LocationType = LocationType.Region;
							location.SiteId = article.SiteId;

							locationService.SaveContentLocation(location);
						}
					}
				}

				// The whole thumbnail code is lowercased, not just the placeholder. For example,
				// "Img_[ArticleId].jpg" with Id 42 becomes "img_[articleid].jpg" and then
				// "img_42.jpg".
				if (!String.IsNullOrEmpty(article.ThumbnailImageCode) && article.ThumbnailImageCode.ToLower().Contains("[articleid]"))
				{
					article.ThumbnailImageCode = article.ThumbnailImageCode.ToLower().Replace("[articleid]", article.Id.ToString(CultureInfo.InvariantCulture));
				}

				IArticleAuthorDao articleAuthorDao = DaoFactory.CreateDao<IArticleAuthorDao>();
				// The current links are loaded before any author save, so rows inserted below are
				// not in this collection.
				ArticleAuthorCollection articleToAuthorsCollection = articleAuthorDao.GetArticleAuthors(article.Id);

				// articleAuthors must not be null. An existing link keeps its Id, GiftCardId and
				// Verified flag; a new link gets an empty GiftCardId and Verified true. Enabled is
				// set to true in both cases.
				foreach (Author author in articleAuthors)
				{
					ArticleAuthor existingArticleAuthor = articleToAuthorsCollection.FirstOrDefault(x => x.AuthorId == author.Id);

					ArticleAuthor articleAuthor = new ArticleAuthor();
					articleAuthor.Id = existingArticleAuthor == null ? 0 : existingArticleAuthor.Id;
					articleAuthor.ArticleId = article.Id;
					articleAuthor.AuthorId = author.Id;
					articleAuthor.GiftCardId = existingArticleAuthor == null ? String.Empty : existingArticleAuthor.GiftCardId;
					articleAuthor.Enabled = true;
					articleAuthor.Verified = existingArticleAuthor == null ? true : existingArticleAuthor.Verified;

					articleAuthorDao.Save(articleAuthor);
				}

				// Delete removed authors
				foreach (ArticleAuthor articleAuthor in articleToAuthorsCollection.Where(x => !articleAuthors.Any(a => a.Id == x.AuthorId)))
				{
					// Links whose AuthorId is absent from articleAuthors are deleted, so passing
					// an empty collection removes every author.
					articleAuthorDao.DeleteById(articleAuthor.Id);
				}

				if (settings != null)
				{
					foreach (ArticleSetting setting in settings)
					{
						// Each setting is tied to this article through TemplateArticleId before it
						// is saved.
						setting.TemplateArticleId = article.Id;
						SaveArticleSetting(setting);
					}
				}

				if (useTemplate)
				{
					// If ArticleTemplateId is null, Convert.ToInt32 turns it into 0, and the
					// sections of article id 0 are applied.
					ApplyArticleTemplate(article.Id, Convert.ToInt32(article.ArticleTemplateId, CultureInfo.InvariantCulture), false);
				}

				// GetArticleType must return a type here, because ContentBased is read without a
				// null check.
				ArticleType type = this.GetArticleType(article.TypeId);

				// Only internal, non-template articles whose type is not content-based get a fixed
				// URL.
				if (!article.IsExternal && !isArticleTemplate && !type.ContentBased)
				{
					SaveFixedUrl(article, siteId, fixedUrlText);
				}

				if (isDefaultArticle)
				{
					// The type's default-article parameter is created if it is missing, and either
					// way it is overwritten with this article's id.
					ArticleTypeParameter parameter = this.GetArticleTypeParameter(article.TypeId, ParameterType.ArticleTypeDefaultArticleId);
					if (parameter == null)
					{
						parameter = new ArticleTypeParameter();
						parameter.ArticleTypeId = article.TypeId;
						parameter.ParameterType = ParameterType.ArticleTypeDefaultArticleId;
					}
					parameter.Value = article.Id.ToString(CultureInfo.InvariantCulture);

					this.SaveArticleTypeParameter(parameter);
				}

				if (articleCustomPropertyCollection != null)
				{
					foreach (ArticleCustomProperty customProperty in articleCustomPropertyCollection)
					{
						customProperty.ArticleId = article.Id;
						SaveArticleCustomProperty(customProperty);
					}
				}

				if (articleTagInformation != null)
				{
					SaveArticleContentTag(article.Id, articleTagInformation);
				}

				// Registers the article as its type's template when isArticleTemplate is set.
				SaveArticleTypeTemplate(isArticleTemplate, article);

				articleDao.Save(article);
				// Runs after the final save, so it sees the stored state.
				UpdateArticleArchiveStatus(article.Id);

				scope.Complete();
			}
		}

		/// <summary>
		/// Adds an enabled type-template row only if none exists for this type and article. Passing
		/// false never removes an existing row.
		/// </summary>
		private void SaveArticleTypeTemplate(bool articleTemplate, Article article)
		{
			if (articleTemplate)
			{
				IArticleTypeTemplateDao databaseDao = DaoFactory.CreateDao<IArticleTypeTemplateDao>();
				ArticleTypeTemplate databaseItem = databaseDao.GetArticleTypeTemplate(article.TypeId, article.Id);

				if (databaseItem == null)
				{
					databaseItem = new ArticleTypeTemplate();
					databaseItem.SiteId = article.SiteId;
					databaseItem.ArticleTypeId = article.TypeId;
					databaseItem.TemplateId = article.Id;
					databaseItem.Enabled = true;
					databaseDao.Save(databaseItem);
				}
			}
		}

		/// <summary>
		/// Stored tags whose TagName has no exact, case-sensitive match in the submitted set are
		/// deleted. All submitted tags are then passed to AddTagInformation, so an empty set only
		/// deletes.
		/// </summary>
		private static void SaveArticleContentTag(int articleId, TagInformation articleTagInformation)
		{
			TagService tagService = ServiceFactory.CreateService<TagService>();
			
			foreach (Tag tag in tagService.GetTagInformation(ContentType.Article, articleId).Tags)
			{
				// If tag was removed, delete it
				if (articleTagInformation.Tags.FirstOrDefault(t => t.TagName == tag.TagName) == null)
				{
					tagService.DeleteTag(tag.Id);
				}
			}

			// Save tags only if there is at least one
			if (articleTagInformation.Tags.Count > 0)
			{
				articleTagInformation.Content.ContentId = articleId;
				tagService.AddTagInformation(articleTagInformation);
			}
		}

		/// <summary>
		/// An existing fixed URL is overwritten with urlText as given. A missing one is built from
		/// the article's type, id and title.
		/// </summary>
		private void SaveFixedUrl(Article article, int siteId, string urlText)
		{
			SiteService siteService = ServiceFactory.CreateService<SiteService>();
			FixedUrl fixedUrl = siteService.GetFixedUrl(ContentType.Article, article.Id);

			if (fixedUrl == null)
			{
				int pageId = 0;
				ArticleTypeParameter urlPrefixParameter = this.GetArticleTypeParameter(article.TypeId, ParameterType.ArticleTypeUrlPrefix);
				// The page comes from the type template when it has a positive PageId. Otherwise
				// it is the site's page named "ArticleDetail".
				if(article.ArticleTemplateId != null && article.ArticleTemplateId > 0)
				{
					ArticleTypeTemplate typeTemplate = this.GetArticleTypeTemplate(article.TypeId, article.ArticleTemplateId.Value);
					if(typeTemplate != null && typeTemplate.PageId != null && typeTemplate.PageId > 0)
					{
						pageId = typeTemplate.PageId.Value;
					}
					else
					{
						pageId = siteService.GetPageIdForSiteByName(siteId, "ArticleDetail");
					}
				}
				else
				{
					pageId = siteService.GetPageIdForSiteByName(siteId, "ArticleDetail");
				}

                var path = string.Empty;
                // The prefix is concatenated directly, so it must carry its own slashes. For
                // example, prefix "/news/", Id 42 and a FormatUrl result of "my-title" give
                // "/news/42-my-title/".
                if (urlPrefixParameter != null && !String.IsNullOrEmpty(urlPrefixParameter.Value))
                {
                    path = urlPrefixParameter.Value + article.Id + "-" + article.Title.FormatUrl() + "/";
				}
				else
				{
                    path = "/" + article.Id + "-" + article.Title.FormatUrl() + "/";
				}

				fixedUrl = new FixedUrl();
				fixedUrl.ContentType = ContentType.Article;
				fixedUrl.ContentId = article.Id;
				fixedUrl.SiteId = siteId;
				fixedUrl.PageId = pageId;
				fixedUrl.Url = path;
				fixedUrl.Enabled = true;
			}
			else
			{
				fixedUrl.Url = urlText;
			}

			siteService.SaveFixedUrl(fixedUrl);
		}

		/// <summary>
		/// siteId and articleId are parsed with Int32.Parse, which throws FormatException on
		/// non-numeric text. Each comma-separated recipient becomes a MailAddress, which throws on
		/// a malformed address.
		/// </summary>
		public void SendEmailToFriend(string fromEmail, string toEmails, string emailText, string name, string articleId, string commentId, string siteId, string emailToFriendMessage, string url)
		{
			ArticleService svc = ServiceFactory.CreateService<ArticleService>();
			EmailService es = ServiceFactory.CreateService<EmailService>();
			SiteService ss = ServiceFactory.CreateService<SiteService>();

			Site site = ss.GetSite(Int32.Parse(siteId, CultureInfo.InvariantCulture));

			StringBuilder sbText = new StringBuilder();
			
			// emailToFriendMessage is a composite format string. {0} is the encoded name, {1} the
			// encoded sender address, {2} "Article" and {3} the site name.
			sbText.AppendFormat(CultureInfo.InvariantCulture, emailToFriendMessage, new Object[] { HttpUtility.HtmlEncode(name), HttpUtility.HtmlEncode(fromEmail), ContentType.Article.ToString(), site.Name });
		
			Article article = svc.GetArticle(Int32.Parse(articleId, CultureInfo.InvariantCulture));

			MailAddress from = new MailAddress(es.GetArticleFromEmailAddress(site), es.GetPascalCaseText(site.Name));
			MailAddressCollection toAddresses = new MailAddressCollection();
			
			// Split keeps any spaces around commas, so each entry is passed to MailAddress exactly
			// as written.
			string[] toList = toEmails.Split(',');

			foreach (string to in toList)
			{
				MailAddress toAddress = new MailAddress(to);
				toAddresses.Add(toAddress);
			}

			string subject = "Forwarded article from " + site.Name;

			using (StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture))
			{
				HtmlTextWriter writer = new HtmlTextWriter(stringWriter);

				writer.Write(sbText.ToString());
				writer.RenderBeginTag(HtmlTextWriterTag.Br);
				writer.RenderEndTag();
				writer.WriteEncodedText(emailText ?? String.Empty);
				writer.RenderBeginTag(HtmlTextWriterTag.Br);
				writer.RenderEndTag();

				Uri linkUri;
				// The URL-decoded url is resolved against the current request URL, so
				// HttpContext.Current is required. If no URI can be formed or it is not a site
				// link, the method returns without sending anything.
				if (!Uri.TryCreate(HttpContext.Current.Request.Url, HttpContext.Current.Server.UrlDecode(url), out linkUri) || !es.IsSiteLink(site, linkUri))
				{
					return;
				}

				// With a comment id, the link gets the fragment "#cmt_" plus the id. For example,
				// commentId "7" gives ".../page#cmt_7".
				if (String.IsNullOrEmpty(commentId))
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Href, linkUri.AbsoluteUri);
					writer.RenderBeginTag(HtmlTextWriterTag.A);
					writer.Write(article.Title);
					writer.RenderEndTag();
				}
				else
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Href, linkUri.AbsoluteUri + "#cmt_" + commentId);
					writer.RenderBeginTag(HtmlTextWriterTag.A);
					writer.Write(article.Title);
					writer.RenderEndTag();
				}

				writer.RenderBeginTag(HtmlTextWriterTag.Br);
				writer.RenderEndTag();

				// The body sent is everything written to stringWriter above, including the format
				// message, the encoded emailText and the link.
				es.SendMail(from, toAddresses, subject, stringWriter.ToString(), true, true, null);
			}
		}

		public ArticleCollection GetArticles(int siteId, int batchSize, int startRowIndex, bool isArticleTemplate, bool contentBased)
		{
			return DaoFactory.CreateDao<IArticleDao>().GetArticles(siteId, batchSize, startRowIndex, isArticleTemplate, contentBased);
		}

		private void DeleteArticleSectionSettings(int sectionSettingId)
		{
			DaoFactory.CreateDao<IArticleSectionSettingDao>().DeleteById(sectionSettingId);
		}

		/// <summary>
		/// When section.Id is positive, that section's old settings are deleted first. The new rows
		/// are keyed by the sectionId argument instead.
		/// </summary>
		private void SaveArticleSectionTemplateSetting(Section section, int sectionId)
		{
			if (section.Id > 0)
			{
				foreach (ArticleSectionSetting sectionSetting in this.GetArticleSectionSettings(section.Id))
				{
					DeleteArticleSectionSettings(sectionSetting.Id);
				}
			}
			// One setting row is written for each public property of Section that carries
			// PersistableSettingAttribute, named after the property.
			foreach (PropertyInfo propInfo in typeof(Section).GetProperties())
			{
				if ((PersistableSettingAttribute)Attribute.GetCustomAttribute(propInfo, typeof(PersistableSettingAttribute)) is PersistableSettingAttribute)
				{
					ArticleSectionSetting setting = new ArticleSectionSetting();
					setting.Id = 0;
					setting.ArticleSectionSettingName = propInfo.Name;
					setting.TemplateArticleSectionId = sectionId;
					// Non-null values are stored through ToString(), which uses the current
					// culture for numbers and dates; null stays null.
					object propVal = propInfo.GetValue(section, null);
					if (propVal != null)
					{
						setting.ArticleSectionSettingValue = propVal.ToString();
					}
					else
					{
						setting.ArticleSectionSettingValue = null;
					}
					setting.Enabled = true;

					this.SaveArticleSectionSettings(setting);
				}
			}

			// The disabled resource types are written as a separate row after the reflected
			// properties.
			SaveDisabledResources(section, sectionId);
		}

		private void SaveDisabledResources(Section section, int sectionId)
		{
			ArticleSectionSetting setting = new ArticleSectionSetting();
			setting.Id = 0;
			setting.ArticleSectionSettingName = "DisabledResourceTypes";
			setting.TemplateArticleSectionId = sectionId;
			setting.Enabled = true;

			// ArticleSectionSettingHelper converts the DisabledResourceTypes collection into the
			// single string value stored here.
			setting.ArticleSectionSettingValue = ArticleSectionSettingHelper.GetDisabledResourceString(section.DisabledResourceTypes);
			this.SaveArticleSectionSettings(setting);
		}

		/// <summary>
		/// Each site-wide delete below is a single DAO call with no TransactionScope of its own, so
		/// a caller that needs all-or-nothing must wrap them.
		/// </summary>
		public void DeleteArticleComments(int siteId)
		{
			DaoFactory.CreateDao<IArticleCommentDao>().DeleteArticleComment(siteId);
		}

		public void DeleteArticleParameters(int siteId)
		{
			DaoFactory.CreateDao<IArticleParameterDao>().DeleteArticleParameter(siteId);
		}

		public void DeleteArticleRatings(int siteId)
		{
			DaoFactory.CreateDao<IArticleRatingDao>().DeleteArticleRating(siteId);
		}

		public void DeleteArticleResourceAttributes(int siteId)
		{
			DaoFactory.CreateDao<IArticleResourceAttributeDao>().DeleteResourceAttribute(siteId);
		}

		public void DeleteArticleResourceSettings(int siteId)
		{
			DaoFactory.CreateDao<IArticleResourceSettingDao>().DeleteResourceSettings(siteId);
		}

		public void DeleteArticleResource(int siteId)
		{
			DaoFactory.CreateDao<IArticleResourceDao>().DeleteArticleResource(siteId);
		}

		public void DeleteArticleSectionSettingsBySiteId(int siteId)
		{
			DaoFactory.CreateDao<IArticleSectionSettingDao>().DeleteArticleSectionSettings(siteId);
		}

		public void DeleteArticleSections(int siteId)
		{
			DaoFactory.CreateDao<IArticleSectionDao>().DeleteArticleSections(siteId);
		}

		public void DeleteArticleSettings(int siteId)
		{
			DaoFactory.CreateDao<IArticleSettingDao>().DeleteArticleSettings(siteId);
		}

		public void DeleteArticleTypeParameters(int siteId)
		{
			DaoFactory.CreateDao<IArticleTypeParameterDao>().DeleteArticleTypeParameters(siteId);
		}

		public void DeleteArticleTypes(int siteId)
		{
			DaoFactory.CreateDao<IArticleTypeDao>().DeleteArticleType(siteId);
		}

		public void DeleteArticleAuthors(int siteId)
		{
			DaoFactory.CreateDao<IArticleAuthorDao>().DeleteArticleToAuthor(siteId);
		}

		public void DeleteAuthors(int siteId)
		{
			DaoFactory.CreateDao<IAuthorDao>().DeleteAuthors(siteId);
		}

		public void DeleteArticles(int siteId)
		{
			DaoFactory.CreateDao<IArticleDao>().DeleteArticle(siteId);
		}

		public Dictionary<ArticleType, int> GetRelatedArticleTypes(int productId)
		{
			return DaoFactory.CreateDao<IArticleTypeDao>().GetRelatedArticleTypes(productId);
		}

		public ArticleCollection GetArticles(int articleTypeId, int contentTypeId, int contentId)
		{
			return DaoFactory.CreateDao<IArticleDao>().GetArticles(articleTypeId, contentTypeId, contentId);
		}

		public ArticleResourceCollection GetArticleResources(int articleId, ResourceType resourceType)
		{
			return DaoFactory.CreateDao<IArticleResourceDao>().GetArticleResources(articleId, resourceType);
		}

		/// <summary>
		/// Loads every attribute of the resource and returns the first one whose name matches
		/// exactly, or null if none does. resource must not be null.
		/// </summary>
		public ArticleResourceAttribute GetArticleResourceAttribute(EntityBase resource, string attributeName)
		{
			return DaoFactory.CreateDao<IArticleResourceAttributeDao>().GetResourceAttribute(resource.Id)
				.FirstOrDefault(attribute => attribute.ArticleResourceAttributeName == attributeName);
		}

		/// <summary>
		/// Only the first video resource is checked. An empty string is returned when there is no
		/// video or it has no "VideoLength" attribute.
		/// </summary>
		public string GetVideoLength(int articleId)
		{
			ArticleResourceCollection resourceCollection = GetArticleResources(articleId, ResourceType.Video);
			string length = String.Empty;
			ArticleResourceAttribute attribute = null;

			if (resourceCollection != null && resourceCollection.Count > 0)
			{
				attribute = GetArticleResourceAttribute(resourceCollection[0], "VideoLength");
			}

			if (attribute != null)
			{
				length = attribute.ArticleResourceAttributeValue;
			}

			return length;
		}

		public CustomPropertyCollection GetCustomProperties(int siteId)
		{
			return DaoFactory.CreateDao<ICustomPropertyDao>().GetCustomPropertyCollection(siteId);
		}

		public CustomPropertyCollection GetCustomProperties(List<int> customPropertyIdList)
		{
			return DaoFactory.CreateDao<ICustomPropertyDao>().GetCustomPropertyCollection(customPropertyIdList);
		}

		public void DeleteCustomProperties(int siteId)
		{
			DaoFactory.CreateDao<ICustomPropertyDao>().DeleteCustomProperty(siteId);
		}

		public ArticleCustomPropertyCollection GetArticleCustomProperties(int articleId)
		{
			return DaoFactory.CreateDao<IArticleCustomPropertyDao>().GetArticleCustomProperty(articleId);
		}

		public ArticleCustomProperty GetArticleCustomPropertyByName(int articleId, String customPropertyName)
		{
			return DaoFactory.CreateDao<IArticleCustomPropertyDao>().GetArticleCustomPropertyByName(articleId, customPropertyName);
		}

		public ArticleCustomProperty GetArticleCustomPropertyById(int articleId, int customPropertyId)
		{
			return DaoFactory.CreateDao<IArticleCustomPropertyDao>().GetArticleCustomPropertyById(articleId, customPropertyId);
		}

		public void DeleteArticleCustomProperty(int siteId)
		{
			DaoFactory.CreateDao<IArticleCustomPropertyDao>().DeleteArticleCustomProperty(siteId);
		}

		public void SaveArticleCustomProperty(ArticleCustomProperty articleCustomProperty)
		{
			DaoFactory.CreateDao<IArticleCustomPropertyDao>().Save(articleCustomProperty);
		}
	}
}
