using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Transactions;
using MelraDex.Core.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Settings;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services.Interfaces;
using MelraDex.Core.Web.UI;
using MelraDex.Core.Web.UI.Articles;

namespace MelraDex.Core.Services
{
	/// <summary>
	/// Service implementation for managing content articles.
	/// </summary>
	public partial class ArticleService : ServiceBase, IArticleService
	{
        /// <summary>
		/// Save the custom property.
		/// </summary>
		/// <param name="customProperty">An Entity.CustomProperty.</param>
		/// <returns>true or false</returns>
		public bool SaveCustomProperty(CustomProperty customProperty)
		{
			// Returns true only when the property was saved, which happens only if no other
			// property on the same site already has this name. SingleOrDefault throws if two or
			// more other properties share the name.
			bool propertyNameAlreadyExist = false;
			ICustomPropertyDao customPropertyDao = DaoFactory.CreateDao<ICustomPropertyDao>();
			// Excluding the property's own Id lets an existing property be saved again under its
			// current name.
			if (customPropertyDao.GetCustomPropertyCollection(customProperty.SiteId).SingleOrDefault(cp => cp.PropertyName == customProperty.PropertyName
				&& cp.Id != customProperty.Id) == null)
			{
				customPropertyDao.Save(customProperty);
				propertyNameAlreadyExist = true;
			}
			return propertyNameAlreadyExist;
		}

		public CustomProperty GetCustomProperty(int customPropertyId)
		{
			return DaoFactory.CreateDao<ICustomPropertyDao>().GetById(customPropertyId);
		}

		public void DeleteCustomProperty(int customPropertyId)
		{
			// The article links to this property are removed before the property itself, so no
			// article row is left pointing at a deleted property.
			DaoFactory.CreateDao<IArticleCustomPropertyDao>().DeleteArticleCustomPropertyByCustomProperty(customPropertyId);
			DaoFactory.CreateDao<ICustomPropertyDao>().DeleteById(customPropertyId);
		}

		/// <summary>
		/// Gets a ArticleCollection using like condition.
		/// </summary>
		/// <param name="siteId">Site Id</param>
		/// <param name="search">Search String for Article Title.</param>
		/// <param name="numberOfItems">No. of Items.</param>
		/// <returns></returns>
		public ArticleCollection GetFilteredArticles(int siteId, string search, int numberOfItems)
		{
			return DaoFactory.CreateDao<IArticleDao>().GetFilteredArticles(siteId, search, numberOfItems);
		}

		/// <summary>
		/// Determines whether default article is associated with given article type.
		/// </summary>
		/// <param name="articleTypeId">The article type id.</param>
		/// <returns>
		///   <c>true</c> if default article is associated with given article type otherwise <c>false</c>.
		/// </returns>
		public bool IsDefaultArticleAssociatedWithArticleType(int articleTypeId)
		{
			bool isDefaultArticleAssociated = true;
			ArticleTypeParameter defaultArticleParameter = GetArticleTypeParameter(articleTypeId,
				ParameterType.ArticleTypeDefaultArticleId);

			if (defaultArticleParameter == null)
				isDefaultArticleAssociated = false;
			else
			{
				int defaultArticleId = Convert.ToInt32(defaultArticleParameter.Value, CultureInfo.InvariantCulture);

				if (GetArticle(defaultArticleId) == null)
					isDefaultArticleAssociated = false;
			}

			return isDefaultArticleAssociated;
		}

		/// <summary>
		/// Get the Article Types of given Site Id as like condition based.
		/// </summary>
		/// <param name="siteId">Site Id</param>
		/// <param name="searchText">Search String.</param>
		/// <param name="limit">No. of Items</param>
		/// <returns></returns>
		public ArticleTypeCollection GetArticleTypes(int siteId, string searchText, int limit)
		{
			return DaoFactory.CreateDao<IArticleTypeDao>().GetArticleTypes(siteId, searchText, limit);
		}

		/// <summary>
		/// Get the Article Types of given Site Id as lazy loading based.
		/// </summary>
		/// <param name="siteId">Site Id.</param>
		/// <param name="pageIndex">Page Index.</param>
		/// <param name="pageSize">Page Size.</param>
		/// <returns></returns>
		public ArticleTypeCollection GetArticleTypes(int siteId, int pageIndex, int pageSize)
		{
			return DaoFactory.CreateDao<IArticleTypeDao>().GetArticleTypes(siteId, pageIndex, pageSize);
		}

        /// <summary>
        /// Retrieves authors.
        /// </summary>		
        /// <param name="siteId">Site Id</param>
        /// <param name="startRowIndex">Start Index.</param>
        /// <param name="endRowIndex">End Index.</param>
        /// <returns></returns>
        public AuthorCollection GetAuthors(int siteId, int startRowIndex, int endRowIndex)
		{
			return DaoFactory.CreateDao<IAuthorDao>().GetAuthors(siteId, startRowIndex, endRowIndex);
		}

		/// <summary>
		/// Changes an article type and associates it with specified articles.
		/// </summary>
		/// <param name="newArticleTypeId">Article type id to change.</param>
		/// <param name="newArticleTemplateId">Article template id.</param>
		/// <param name="oldArticleTypeId">Article type id to change.</param>
		/// <param name="oldArticleTemplateId">Article template id.</param>
		/// <param name="articles">Collection of article type ids.</param>
		public void ChangeArticleType(int newArticleTypeId, int newArticleTemplateId, int oldArticleTypeId,
			int oldArticleTemplateId, ArticleCollection articles)
		{
			// Both types must exist or nothing happens: no exception, no change.
			ArticleType newArticleType = GetArticleType(newArticleTypeId);
			ArticleType oldArticleType = GetArticleType(oldArticleTypeId);

			if (newArticleType != null && oldArticleType != null)
			{
				Article oldTemplate = GetArticle(oldArticleTemplateId);
				Article newTemplate = GetArticle(newArticleTemplateId);

				try
				{
					// All article, section, resource and fixed URL saves commit together or not at
					// all. Leaving the scope without Complete rolls back everything saved so far.
					using (TransactionScope t = new TransactionScope())
					{
						// Sections are remapped only when both templates resolve. Otherwise the
						// articles are moved with their template and section links cleared, which
						// the null maps signal to the inner overload.
						if (newTemplate != null && oldTemplate != null)
						{
							Dictionary<int, int> sectionMap = new Dictionary<int, int>();
							Dictionary<int, int> resourceMap = new Dictionary<int, int>();
							// Template sections that cannot be paired one to one abort the whole
							// change rather than leaving articles half remapped.
							if (MapArticleSections(oldTemplate, newTemplate, sectionMap, resourceMap))
								ChangeArticleType(articles, oldArticleType, newArticleType, newTemplate, oldTemplate, sectionMap, resourceMap);
							else
								throw new ServiceException("Article template sections cannot be mapped.");
						}
						else
						{
							ChangeArticleType(articles, oldArticleType, newArticleType, newTemplate, oldTemplate, null, null);
						}

						t.Complete();
					}
				}
				catch (DataException e)
				{
					// Data and index errors are rethrown as ServiceException with only the
					// message, so callers see a single exception type. Other exception types pass
					// through unchanged.
					throw new ServiceException(e.Message);
				}
				catch (IndexOutOfRangeException i)
				{
					throw new ServiceException(i.Message);
				}
			}
		}

		/// <summary>
		/// Changes an article type and associates it with specified articles.
		/// </summary>
		/// <param name="articles">Article id list.</param>
		/// <param name="oldArticleType">Existing article type.</param>
		/// <param name="newArticleType">Article type to change.</param>
		/// <param name="newTemplate">New article template.</param>
		/// <param name="oldTemplate">Old article template.</param>
		/// <param name="sectionMap">Section Map.</param>
		/// <param name="resourceMap">Resource Map.</param>
		private void ChangeArticleType(ArticleCollection articles, ArticleType oldArticleType, ArticleType newArticleType,
			Article newTemplate, Article oldTemplate, Dictionary<int, int> sectionMap, Dictionary<int, int> resourceMap)
		{
			SiteService siteService = ServiceFactory.CreateService<SiteService>();

			foreach (Article article in articles)
			{
				// Only articles still on the old type are changed. When an old template is given,
				// they must also use that template, so articles on other templates of the same
				// type are skipped.
				if (article.TypeId == oldArticleType.Id
					&& (oldTemplate == null || (oldTemplate != null && article.ArticleTemplateId == oldTemplate.Id)))
				{
					// The article keeps a template only when both templates resolved and were
					// mapped. Otherwise it ends up with no template.
					if (newTemplate != null && oldTemplate != null)
						article.ArticleTemplateId = newTemplate.Id;
					else
						article.ArticleTemplateId = null;

					article.TypeId = newArticleType.Id;

					foreach (ArticleSection section in GetArticleSections(article.Id))
					{
						// A section's template link is translated through the map built from the
						// old template's sections. Without a map, the link is dropped.
						if (sectionMap != null && section.TemplateSectionId != null)
							section.TemplateSectionId = sectionMap[(int) section.TemplateSectionId];
						else
							section.TemplateSectionId = null;

						foreach (ResourceInformation ri in GetArticleResourceInformation(section.Id))
						{
							// Resources are translated the same way as sections, and each
							// translated resource is saved right away.
							if (resourceMap != null && ri.ArticleResource.TemplateArticleResourceId != null)
							{
								ri.ArticleResource.TemplateArticleResourceId = resourceMap[(int)ri.ArticleResource.TemplateArticleResourceId];
								SaveArticleResource(ri.ArticleResource);
							}
							else
							{
								ri.ArticleResource.TemplateArticleResourceId = null;
								SaveArticleResource(ri.ArticleResource);
							}
						}

						SaveArticleSection(section);
					}

					// The article is saved before its fixed URL is rebuilt, because the URL reads
					// the new TypeId and template.
					SaveArticle(article);

					FixedUrl fixedUrl = siteService.GetFixedUrl(ContentType.Article, article.Id);

					if (fixedUrl != null)
					{
						ArticleTypeTemplate template = null;

						if (article.ArticleTemplateId.HasValue)
						{
							template = GetArticleTypeTemplate(newArticleType.Id, (int) article.ArticleTemplateId);
						}

						// The page comes from the new type's template when that template names
						// one. Otherwise the site's "ArticleDetail" page is used, and if neither
						// exists the old page id stays.
						if (template != null && template.PageId != null)
							fixedUrl.PageId = (int) template.PageId;
						else
						{
							Page page = siteService.GetPage(newArticleType.SiteId, "ArticleDetail");
							if (page != null)
								fixedUrl.PageId = page.Id;
						}

						// The URL prefix is read from the new type, because TypeId was already
						// replaced above.
						ArticleTypeParameter parameter = GetArticleTypeParameter(article.TypeId, ParameterType.ArticleTypeUrlPrefix);
						string fixedUrlString = string.Empty;
						if (parameter != null && !string.IsNullOrEmpty(parameter.Value))
						{
                            // With prefix "/news/", article 42 gets "/news/42-" followed by the
                            // formatted title and "/". Without a prefix it becomes "/42-" followed
                            // by the formatted title and "/".
                            fixedUrlString = parameter.Value + article.Id + "-" + StringHelper.FormatUrl(article.Title) + "/";
						}
                        else
                        {
                            fixedUrlString = "/" + article.Id + "-" + StringHelper.FormatUrl(article.Title) + "/";
                        }
						fixedUrl.Url = fixedUrlString;
						siteService.SaveFixedUrl(fixedUrl);
					}
				}
			}
		}

		/// <summary>
		/// Maps new template sections to old template sections.
		/// </summary>
		/// <param name="oldTemplate">Article template currently associated.</param>
		/// <param name="newTemplate">New article template.</param>
		/// <param name="sectionMap">Section map.</param>
		/// <param name="resourceMap">Resource map.</param>
		/// <returns>true if the sections are mapped; otherwise false.</returns>
		private bool MapArticleSections(Article oldTemplate, Article newTemplate, 
			Dictionary<int, int> sectionMap, Dictionary<int, int> resourceMap)
		{
			ArticleSectionCollection oldSections = GetArticleSections(oldTemplate.Id);
			ArticleSectionCollection newSections = GetArticleSections(newTemplate.Id);
			bool mapped = true;

			// Sections are paired by position, so both templates must list them in the same order.
			// Two empty templates count as unmappable.
			if (oldSections.Count == newSections.Count && oldSections.Count > 0)
			{
				for (int i = 0; i < oldSections.Count; i++)
				{
					// Dictionary.Add throws on a repeated key, so each old section id must be
					// unique.
					sectionMap.Add(oldSections[i].Id, newSections[i].Id);

					ResourceInformationCollection oldResources = GetArticleResourceInformation(oldSections[i].Id);
					ResourceInformationCollection newResources = GetArticleResourceInformation(newSections[i].Id);

					// A section whose resource counts differ makes the whole mapping fail. Later
					// sections are still added to the maps, but the caller discards them when
					// false is returned.
					if (oldResources.Count == newResources.Count)
					{
						for (int j = 0; j < oldResources.Count; j++)
						{
							// Resources are paired by position within the paired sections.
							resourceMap.Add(oldResources[j].ArticleResource.Id, newResources[j].ArticleResource.Id);
						}
					}
					else
					{
						mapped = false;
					}
				}
			}
			else
			{
				mapped = false;
			}

			return mapped;
		}

		/// <summary>
		/// Imports product and specification data (restricted to the 'description' specification), along with
		/// content locations, into a new article record.
		/// </summary>
		/// <param name="siteId">Site id of the new article.</param>
		/// <param name="articleTypeId">Article type id of the new article.</param>
		/// <param name="productId">Product id of the original product.</param>
		/// <returns>Created article.</returns>
		public Article SaveProductBaseArticle(int siteId, int articleTypeId, int productId)
		{
            // The summary is capped at 1000 characters in total, the indicator included.
            int maxLength = 1000;
            string truncationIndicator = "...";

			ProductService productService = ServiceFactory.CreateService<ProductService>();
			Product product = productService.GetProduct(productId);

			IContentLocationDao contentLocationDao = DaoFactory.CreateDao<IContentLocationDao>();
			ContentLocationCollection contentLocationCollection = contentLocationDao.GetContentLocations(ContentType.Product,
				product.Id);

			Article article = new Article();

			article.SiteId = siteId;
			article.TypeId = articleTypeId;
			article.Title = product.Name;
			article.ShortTitle = product.Name;
			// The draft starts disabled, so it is not shown until someone enables it.
			article.Enabled = false;
			article.DatePublished = DateTime.Now;
			// The four flag fields are copied from the product, so the article targets the same
			// countries that IsLocalizedArticle tests against.
			article.Flag1 = product.Flag1;
			article.Flag2 = product.Flag2;
			article.Flag3 = product.Flag3;
			article.Flag4 = product.Flag4;

            Specification specification = productService.GetSpecification(ContentType.Product, productId, "description");

            if (specification != null)
            {
                string summaryText = HtmlHelper.ConvertHtmlToPlaintext(specification.SpecificationValue);
                if (summaryText.Length > maxLength)
                {
                    // With maxLength 1000 and the three-character indicator, the first 997
                    // characters are kept and "..." is appended, giving exactly 1000.
                    summaryText = summaryText.Substring(0, maxLength - truncationIndicator.Length) + truncationIndicator;
                }
                article.Summary = summaryText;
            }

            using (TransactionScope t = new TransactionScope())
			{
				// The first save gives the article the Id that the content locations, associations
				// and thumbnail code below depend on.
				SaveArticle(article);

				// add content locations
				foreach (ContentLocation contentLocation in contentLocationCollection)
				{
					// The product's locations are reset and re-pointed at the article so they are
					// saved for the article, leaving the product's own rows alone.
					contentLocation.Id = 0;
					contentLocation.ContentType = ContentType.Article;
					contentLocation.ContentId = article.Id;
					contentLocationDao.Save(contentLocation);
				}

				SaveProductBaseArticleAssociations(siteId, article.Id, productId);
				// The thumbnail code is the article's Id as a culture-invariant string. It is only
				// known after the first save, which is why the article is saved a second time.
				article.ThumbnailImageCode = article.Id.ToString(CultureInfo.InvariantCulture);
				SaveArticle(article);
				// Article, locations and associations commit together. A failure anywhere leaves
				// no partial draft behind.
				t.Complete();
			}


			return article;
		}

		/// <summary>
		/// Creates product associations.
		/// </summary>
		/// <param name="siteId">Site Id.</param>
		/// <param name="articleId">Article Id.</param>
		/// <param name="productId">Product Id.</param>
		public void SaveProductBaseArticleAssociations(int siteId, int articleId, int productId)
		{
			ContentService contentService = ServiceFactory.CreateService<ContentService>();

			// The article is linked to the product, to each of the product's vendors and to each
			// of its categories, all enabled and all on the same site.
			ContentToContent article2Product = new ContentToContent();
			article2Product.SiteId = siteId;
			article2Product.ContentType = ContentType.Article;
			article2Product.ContentId = articleId;
			article2Product.AssociatedSiteId = siteId;
			article2Product.AssociatedContentType = ContentType.Product;
			article2Product.AssociatedContentId = productId;
			article2Product.Enabled = true;
			contentService.SaveContentToContent(article2Product);

			// This setting must follow the link save, because it needs the Id that saving assigns
			// to the link. It marks the product link as the one the article was built from.
			ContentToContentSetting setting = new ContentToContentSetting();
			setting.ContentToContentId = article2Product.Id;
			setting.SettingName = "ContentBasedArticle";
			setting.SettingValue = "True";
			setting.Enabled = true;
			contentService.SaveContentToContentSetting(setting);

			ProductService productService = ServiceFactory.CreateService<ProductService>();
			foreach (Vendor vendor in productService.GetVendorsByProductId(productId))
			{
				article2Product = new ContentToContent();
				article2Product.SiteId = siteId;
				article2Product.ContentType = ContentType.Article;
				article2Product.ContentId = articleId;
				article2Product.AssociatedSiteId = siteId;
				article2Product.AssociatedContentType = ContentType.Vendor;
				article2Product.AssociatedContentId = vendor.Id;
				article2Product.Enabled = true;
				contentService.SaveContentToContent(article2Product);
			}

			CategoryService categoryService = ServiceFactory.CreateService<CategoryService>();
			foreach (Category category in categoryService.GetCategoriesByProductId(productId))
			{
				article2Product = new ContentToContent();
				article2Product.SiteId = siteId;
				article2Product.ContentType = ContentType.Article;
				article2Product.ContentId = articleId;
				article2Product.AssociatedSiteId = siteId;
				article2Product.AssociatedContentType = ContentType.Category;
				article2Product.AssociatedContentId = category.Id;
				article2Product.Enabled = true;
				contentService.SaveContentToContent(article2Product);
			}
		}

		/// <summary>
		/// Gets custom property based on article custom property id.
		/// </summary>
		/// <param name="articleCustomPropertyId">Article custom property id.</param>
		/// <returns>Article custom property.</returns>
		public ArticleCustomProperty GetArticleCustomProperty(int articleCustomPropertyId)
		{
			return DaoFactory.CreateDao<IArticleCustomPropertyDao>().GetById(articleCustomPropertyId);
		}

		#region article group/list search methods

		/// <summary>
		/// Gets articles and article infos.
		/// </summary>
		/// <param name="parameter">An ArticleListQueryParameter instance.</param>
		/// <param name="isRandomized">Specified whether to randomize or not.</param>
		/// <param name="pageSize">Specified the page size of the collection.</param>
		/// <returns>
		/// ListArticleInformationCollection
		/// </returns>
		public ListArticleInformationCollection GetArticleCollection(ArticleListQueryParameter parameter, bool isRandomized, 
			int pageSize)
		{
			IArticleDao articleDao = DaoFactory.CreateDao<IArticleDao>();
			ListArticleInformationCollection result;

			// A randomized list is built separately and uses pageSize. The plain query ignores
			// pageSize and relies on the parameter alone.
			if (isRandomized)
			{
				result = GetRandomizeArticleCollection(parameter, pageSize);
			}
			else
			{
				result = articleDao.GetArticleCollection(parameter);
			}

			return result;
		}

		/// <summary>
		/// Gets article custom properties.
		/// </summary>
		/// <param name="parameter">An ArticleListQueryParameter instance.</param>
		/// <param name="customPropertyIds">Custom property ids.</param>
		/// <returns>
		/// ArticleCustomPropertyCollection
		/// </returns>
		public ArticleCustomPropertyCollection GetArticleCustomProperties(ArticleListQueryParameter parameter, List<int> customPropertyIds) 
		{
			return DaoFactory.CreateDao<IArticleCustomPropertyDao>().GetArticleCustomProperties(parameter, customPropertyIds);
		}
		
		/// <summary>
		/// Returns host and crosspost article count for a list of product ids grouped by article product id.
		/// </summary>
		/// <param name="productIds">Product ids.</param>
		/// <param name="articleTypeIds">Article type ids.</param>
		/// <param name="geoLocation">Geo location.</param>
		/// <returns>Product article information collection.</returns>
		public ProductArticleInformationCollection GetProductArticleCountForArticleTypes(string productIds, 
			string articleTypeIds, GeoLocation geoLocation)
		{
			return DaoFactory.CreateDao<IArticleTypeDao>().GetProductArticleCountForArticleTypes(productIds, articleTypeIds, 
				geoLocation);
		}

		/// <summary>
		/// Returns host and crosspost article count for a list of product ids grouped by article product id.
		/// </summary>
		/// <param name="productIds">Product ids.</param>
		/// <param name="geoLocation">Geo location.</param>
		/// <returns>Product article information collection.</returns>
		public ProductArticleInformationCollection GetProductArticleCountForArticleTypes(string productIds, GeoLocation geoLocation)
		{
			// An empty type list is passed for the overload without article types.
			return GetProductArticleCountForArticleTypes(productIds, string.Empty, geoLocation);
		}

		/// <summary>
		/// Filters authors.		
		/// </summary>
		/// <param name="siteId">Site Id.</param>
		/// <param name="authorId">Author Id.</param>
		/// <param name="firstName">First name.</param>
		/// <param name="lastName">Last name.</param>
		/// <param name="startRowIndex">Start Index.</param>
		/// <param name="endRowIndex">End Index.</param>
		/// <returns></returns>
		public AuthorCollection GetAuthorsByAuthorIdOrFirstNameOrLastName(int siteId, int? authorId, string firstName, 
			string lastName, int startRowIndex, int endRowIndex)
		{
			return DaoFactory.CreateDao<IAuthorDao>().GetAuthorsByAuthorIdOrFirstNameOrLastName(siteId, authorId, firstName, 
				lastName, startRowIndex, endRowIndex);
		}

		/// <summary>
		/// Returns article custom property collection.
		/// </summary>
		/// <param name="articleIds">Article ids.</param>
		/// <param name="articleListDisplaySetting">Article list column ids.</param>
		/// <returns>Article custom property collection.</returns>
		public ArticleCustomPropertyCollection GetArticleCustomProperties(string articleIds, NameValueCollection articleListDisplaySetting) 
		{
			List<int> customPropertyIds = new List<int>();

			// fill custom properties
			foreach (string columnIdProvider in articleListDisplaySetting.AllKeys)
			{
				// Keys that parse as integers are skipped. Only non-numeric keys are turned into
				// custom property id lists.
				int temp = 0;
				if (!int.TryParse(columnIdProvider, out temp))
				{
					customPropertyIds.AddRange(ArticleListSettingsHelper.GetCustomPropertyIdList(columnIdProvider));
				}
			}

			// The collected ids are passed as one comma-separated string. If no key yields an id,
			// the list is empty.
			return DaoFactory.CreateDao<IArticleCustomPropertyDao>().GetArticleCustomPropertiesByArticleIdsCustomPropertyIds(
				articleIds, StringHelper.GetCommaSeparatedString<int>(customPropertyIds));
		}

		/// <summary>
		/// Gets article types.
		/// </summary>
		/// <param name="articleIds">Article ids.</param>
		/// <returns>Article type collection.</returns>
		public ArticleTypeCollection GetArticleTypes(string articleIds)
		{
			return DaoFactory.CreateDao<IArticleTypeDao>().GetArticleTypes(articleIds);
		}

		/// <summary>
		/// Gets author information collection.
		/// </summary>
		/// <param name="articleIds">Article ids.</param>
		/// <returns>Author information collection.</returns>
		public AuthorInformationCollection GetAuthorInformation(string articleIds)
		{
			return DaoFactory.CreateDao<IAuthorDao>().GetAuthorInformation(articleIds);
		}

		/// <summary>
		/// Fetches not yet indexed articles with the given site id and the given batch size.
		/// </summary>
		/// <param name="siteId">Specified the site id.</param>
		/// <param name="batchSize">Specified the batch size.</param>
		/// <returns>Unindexed articles.</returns>
		public ArticleCollection GetUnindexedArticles(int siteId, int batchSize)
		{
			return DaoFactory.CreateDao<IArticleDao>().GetUnindexedArticles(siteId, batchSize);
		}

		/// <summary>
		/// Fetches recently modified indexed articles with the given site id and the given batch size.
		/// </summary>
		/// <param name="siteId">Specified the site id.</param>
		/// <param name="batchSize">Specified the batch size.</param>
		/// <returns>Recently modified indexed articles.</returns>
		public ArticleCollection GetRecentlyModifiedIndexedArticles(int siteId, int batchSize)
		{
			return DaoFactory.CreateDao<IArticleDao>().GetRecentlyModifiedIndexedArticles(siteId, batchSize);
		}

		#endregion

		#region Crawler/Index methods

		/// <summary>
		/// Returns concatenated text strings in an article section.
		/// </summary>
		/// <param name="articleSectionId">Article section id.</param>
		/// <returns>Text string.</returns>
		public string GetArticleTextBySection(int articleSectionId)
		{
			StringBuilder stringResult = new StringBuilder();

			// Only Text resources contribute. Each value is followed by a space so that words from
			// adjacent resources do not run together.
			foreach (ResourceInformation resourceInfo in GetArticleResourceInformation(articleSectionId))
			{
				if (resourceInfo.ArticleResource.ArticleResourceType == ResourceType.Text)
				{
					stringResult.Append(GetAttributeValue(resourceInfo.ArticleResourceAttributeCollection, 
						"Text", null));
					stringResult.Append(" ");
				}
			}

			return stringResult.ToString();
		}

        /// <summary>
        /// Check for localized article.
        /// </summary>
        /// <param name="article">Article Instance.</param>
        /// <param name="geoLocation">Geo Location Instance.</param>
        /// <returns>Return true or false.</returns>
        public bool IsLocalizedArticle(Article article, GeoLocation geoLocation)
		{
			// if any flag bit is set of the article and the geo-location user clicked on, then it's localized
			if ((article.Flag1 & geoLocation.CountryFlag1) > 0 ||
				(article.Flag2 & geoLocation.CountryFlag2) > 0 ||
				(article.Flag3 & geoLocation.CountryFlag3) > 0 ||
				(article.Flag4 & geoLocation.CountryFlag4) > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets articles by vendor id and article type id.
		/// </summary>
		/// <param name="vendorId">Vendor id.</param>
		/// <param name="siteId">Site id.</param>
		/// <param name="articleTypeId">Article type id.</param>
		/// <returns></returns>
		public ArticleCollection GetArticlesByVendorIdArticleTypeId(int vendorId, int siteId, int articleTypeId)
		{
			return DaoFactory.CreateDao<IArticleDao>().GetArticlesByVendorIdArticleType(vendorId, siteId, articleTypeId);
		}

		/// <summary>
        /// Create a copy in this site and articletype of the given article.
        /// </summary>
        /// <param name="articleId">The article id need to be copied.</param>
        /// <param name="articleTypeId">The destination article type id.</param>
        /// <returns></returns>
        public Article CloneArticle(int articleId, int articleTypeId)
		{
			Article article = GetArticle(articleId);
			// The Id is reset so that saving creates a new article instead of overwriting the
			// source.
			article.Id = 0;
			article.Title = article.Title + " clone";
			// The thumbnail code is a placeholder token rather than the source's code, so the
			// clone does not reuse the source's thumbnail.
			article.ThumbnailImageCode = "[ArticleId]";
			article.TypeId = articleTypeId;

			// Authors, settings and custom properties are read from the source id, which is still
			// articleId even though article.Id is now 0.
			AuthorCollection authorCollection = GetAuthorsByArticle(articleId);
			ArticleSettingCollection articleSettingCollection = GetArticleSettings(articleId);
			foreach (ArticleSetting s in articleSettingCollection)
				s.Id = 0;
			ArticleCustomPropertyCollection articleCustomPropertyCollection = GetArticleCustomProperties(articleId);
			foreach (ArticleCustomProperty c in articleCustomPropertyCollection)
				c.Id = 0;
			IUrlDao urlDao = DaoFactory.CreateDao<IUrlDao>();
			Url url = null;

			// An external article gets a fresh URL record copied from the source, named with the
			// clone's title. Any other article has its URL reference cleared.
			if (article.IsExternal && article.ExternalUrlId != null)
			{
				Url oldUrl = urlDao.GetById((int) article.ExternalUrlId);
				url = new Url();
				url.UrlTypeId = oldUrl.UrlTypeId;
				url.UrlText = oldUrl.UrlText;
				url.UrlName = article.Title;
			}
			else
			{
				article.ExternalUrlId = null;
			}

			TagInformation articleTagInformation = ServiceFactory.CreateService<TagService>().GetTagInformation(ContentType.Article,
				articleId);

			SaveArticle(article, authorCollection, url, articleSettingCollection, false, article.IsArticleTemplate,
				article.SiteId,
				null, false, articleCustomPropertyCollection, null, articleTagInformation);

			// Sections and resources are copied only after the save, because the clone's new Id is
			// needed as the target.
			ApplyArticleTemplate(article.Id, articleId, true);

			return article;
		}

		/// <summary>
		/// Gets a Cross-Site Article collection.
		/// </summary>
		/// <param name="siteId">The SiteId of the host property.</param>
		/// <param name="targetSiteId">The SiteId of the target property.</param>
		/// <param name="startIndex">A numeric starting position for pagination.</param>
		/// <param name="endIndex">A numeric ending position for pagination.</param>
		/// <returns>A Cross-Site Article collection.</returns>
		public ArticleCollection GetCrossSiteArticles(int siteId, int targetSiteId, int startIndex, int endIndex)
		{
			return DaoFactory.CreateDao<IArticleDao>().GetCrossSiteArticles(siteId, targetSiteId, startIndex, endIndex);
		}

		/// <summary>
		/// Gets Vendor Associated Articles based on vendorId.
		/// </summary>
		/// <param name="siteId">Represents the site id.</param>
		/// <param name="startIndex">Represents the starting index.</param>
		/// <param name="endIndex">Represents the ending index.</param>
		/// <param name="vendorId">Represents the vendor id.</param>
		/// <returns>Returns the collection of Articles.</returns>
		public ArticleCollection GetVendorAssociatedArticles(int siteId, int startIndex, int endIndex, int vendorId)
		{
			return DaoFactory.CreateDao<IArticleDao>().GetVendorAssociatedArticles(siteId, startIndex, endIndex, vendorId);
		}

		/// <summary>
		/// Gets the cross site articles for the specified search text.
		/// </summary>
		/// <param name="siteId">Represents the site id.</param>
		/// <param name="targetSiteId">Represents the site id of the target site.</param>
		/// <param name="searchText">Represents the search text.</param>
		/// <param name="numberOfArticles">Represents the no. of articles.</param>
		/// <returns>An Article collection.</returns>
		public ArticleCollection GetCrossSiteArticles(int siteId, int targetSiteId, string searchText, int numberOfArticles)
		{
			return DaoFactory.CreateDao<IArticleDao>().GetCrossSiteArticles(siteId, targetSiteId, searchText, numberOfArticles);
		}

		/// <summary>
		/// Fetches not yet indexed articles with the given site id and the given batch size.
		/// </summary>
		/// <param name="siteId">Specified the site id.</param>
		/// <param name="startIndex">starting index for pagination.</param>
		/// <param name="endIndex">ending index for pagination.</param>
		/// <returns>Collection.</returns>
		public ArticleCollection GetUnindexedArticlesWithPaging(int siteId, int startIndex, int endIndex)
		{
			return DaoFactory.CreateDao<IArticleDao>().GetUnindexedArticlesWithPaging(siteId, startIndex, endIndex);
		}

		/// <summary>
		/// Fetches not yet indexed articles with the given site id and the given batch size.
		/// </summary>
		/// <param name="siteId">Specified the site id.</param>
		/// <param name="startIndex">starting index for pagination.</param>
		/// <param name="endIndex">ending index for pagination.</param>
		/// <returns>Collection.</returns>
		public ArticleCollection GetUnindexedCrossPostedArticlesWithPaging(int siteId, int startIndex, int endIndex)
		{
			return
				DaoFactory.CreateDao<IArticleDao>().GetUnindexedCrossPostedArticlesWithPaging(siteId, startIndex, endIndex);
		}

		#endregion

		/// <summary>
		/// Gets article resource attributes based on specified article resource.
		/// </summary>
		/// <param name="resource">An article resource entity.</param>
		/// <returns>Article Resource Attributes.</returns>
		public ArticleResourceAttributeCollection GetArticleResourceAttributes(EntityBase resource)
		{
			return DaoFactory.CreateDao<IArticleResourceAttributeDao>().GetResourceAttribute(resource.Id);
		}

		/// <summary>
		/// Converts date formats based on date range.
		/// </summary>
		/// <param name="startDate">Start date.</param>
		/// <param name="endDate">End date.</param>
		/// <returns>string with formatted range.</returns>
		public string ConvertDateFormat(DateTime startDate, DateTime endDate)
		{
			string convertedDate = string.Empty;
			// The day, month and year are compared separately. Same day number and same month in
			// the same year means one date. Same day number in different months falls to the
			// different-month branch.
			var isBetweenSameDate = (startDate.Day == endDate.Day) ? true : false;
			var isBetweenSameMonth = (startDate.Month == endDate.Month) ? true : false;
			var isBetweenSameYear = (startDate.Year == endDate.Year) ? true : false;

			if (isBetweenSameYear) //Between Same year
			{
				if (isBetweenSameDate && isBetweenSameMonth) //Between Same Date (July 17, 2018 - July 17, 2018)
				{

					// The output follows the current culture's month names.
					convertedDate = string.Format(CultureInfo.CurrentCulture, "{0:MMM dd, yyyy}", startDate);
				}
				else if (isBetweenSameMonth) //Between Same Month (July 17 - 18, 2018)
				{
					convertedDate = string.Format(CultureInfo.CurrentCulture, "{0:MMM dd} - {1:dd, yyyy}", startDate, endDate);
				}
				else //Between Different Month (July 31 - Aug 01, 2018)
				{
					convertedDate = string.Format(CultureInfo.CurrentCulture, "{0:MMM dd} - {1:MMM dd, yyyy}", startDate, endDate);
				}
			}
			else //Between Different Year
			{
				// When the years differ, both dates are written in full.
				convertedDate = string.Format(CultureInfo.CurrentCulture, "{0:MMM dd, yyyy} - {1:MMM dd, yyyy}", startDate, endDate);
			}

			return convertedDate;
		}

		/// <summary>
		/// Applies article display date logic that sets enable status of the article base on the StartDate and EndDate.
		/// </summary>
		/// <param name="article">An article entity.</param>
		/// <param name="checkArticleEnableStatus">Specifies whether to check article enable status.</param>
		/// <returns>true or false</returns>
		public bool ApplyArticleDisplayLogic(Article article, bool checkArticleEnableStatus = true)
		{
			ContentService contentService = ServiceFactory.CreateService<ContentService>();
			// This string is both the date format and the parameter type key under which the
			// archive date is stored and looked up.
			string contentParameterType = "MM/dd/yyyy";
			if (article.EndDate != null)
			{
				string formattedEndDate;
				ContentParameter archiveDateParameter;
				// The archive date is the day after EndDate. An EndDate of the 5th stores the 6th,
				// so the article stays up through its whole last day.
				DateTime archiveDate = ((DateTime)article.EndDate).AddDays(1);
				// In a custom format "/" is the culture's date separator, so the stored text
				// depends on CurrentCulture.
				formattedEndDate = archiveDate.ToString(contentParameterType, CultureInfo.CurrentCulture);
				archiveDateParameter = contentService.GetContentParameterByContentIdParameterType(ContentType.Article
					, article.Id, contentParameterType);
				// An existing archive parameter is updated and re-enabled. Otherwise a new one is
				// created, so each article keeps a single entry.
				if (archiveDateParameter != null)
				{
					archiveDateParameter.ContentParameterType = contentParameterType;
					archiveDateParameter.ContentParameterValue = formattedEndDate;
					archiveDateParameter.Enabled = true;
					contentService.SaveContentParameter(archiveDateParameter);
				}
				else
				{
					ContentParameter newContentParameter = new ContentParameter();
					newContentParameter.ContentId = article.Id;
					newContentParameter.ContentTypeId = ContentType.Article;
					newContentParameter.ContentParameterType = contentParameterType;
					newContentParameter.ContentParameterValue = formattedEndDate;
					newContentParameter.Enabled = true;

					contentService.SaveContentParameter(newContentParameter);
				}
			}
			// Passing false skips the status check and returns the stored Enabled value unchanged.
			if (!checkArticleEnableStatus)
				return article.Enabled;
			return CheckArticleEnabledStatus(article);
		}

    }
}
