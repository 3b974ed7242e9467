namespace MelraDex.Core.Services
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Collections.Specialized;
	using System.Globalization;

	using MelraDex.Core.Data.Entities;
	using MelraDex.Core.Data.Entities.Parameters;
	using MelraDex.Core.Data.Dao.Interfaces;
    using MelraDex.Core.Data.Entities.Settings;
    using MelraDex.Core.Data.CompositeEntities;
    using MelraDex.Core.Data.Dao.Implementations;
    using ArticleListQueryParameter = MelraDex.Core.Web.UI.Articles.ArticleListQueryParameter;
    using MelraDex.Core.Data.Collections;

	public class ContentService : ServiceBase, IContentService
	{
		#region ContentToContent

		/// <summary>
		/// Method to create content to content entry.
		/// </summary>
		/// <param name="contentToContent">object holds the information about content to content entry.</param>
		public void SaveContentToContent(ContentToContent contentToContent)
		{
			// The message text is built only to decide whether to save. If either side of the link
			// is missing, nothing is saved and no exception is raised, so callers get no sign that
			// the save was skipped.
			StringBuilder sb = new StringBuilder();
			// Both ends are checked, not just the first, so that the message lists every missing
			// side.
			if (!IsContentExist(contentToContent.ContentType, contentToContent.ContentId))
			{
				sb.Append("Content id " + contentToContent.ContentId.ToString() + " does not exist for content type " + contentToContent.ContentType.ToString() + ". ");
			}
			if (!IsContentExist(contentToContent.AssociatedContentType, contentToContent.AssociatedContentId))
			{
				sb.Append("Associated content id " + contentToContent.AssociatedContentId.ToString() + " does not exist for associatd content type " + contentToContent.AssociatedContentType.ToString() + ".");
			}

			// An empty builder means both the content and the associated content were found. This
			// is the only case that reaches the save.
			if (string.IsNullOrEmpty(sb.ToString()))
			{
				DaoFactory.CreateDao<IContentToContentDao>().Save(contentToContent);
			}
		}

		/// <summary>
		/// Validate whether content exists
		/// </summary>
		/// <param name="contentType"> content type for the specified content id</param>
		/// <param name="contentId"> content id which needs to be validated</param>
		/// <returns> returns true if content exists</returns>
		private static bool IsContentExist(ContentType contentType, int contentId)
		{
			bool isContentExists = false;

			switch (contentType)
			{
				case ContentType.Product:
					if (ServiceFactory.CreateService<ProductService>().GetProduct(contentId) != null)
					{
						isContentExists = true;
					}
					break;
				case ContentType.File:
					if (ServiceFactory.CreateService<FileService>().GetFile(contentId) != null)
					{
						isContentExists = true;
					}
					break;
				case ContentType.Article:
					if (ServiceFactory.CreateService<ArticleService>().GetArticle(contentId) != null)
					{
						isContentExists = true;
					}
					break;
				case ContentType.Category:
					if (ServiceFactory.CreateService<CategoryService>().GetById(contentId) != null)
					{
						isContentExists = true;
					}
					break;
				case ContentType.Vendor:
					if (ServiceFactory.CreateService<ProductService>().GetVendor(contentId) != null)
					{
						isContentExists = true;
					}
					break;
				case ContentType.ArticleType:
					if (ServiceFactory.CreateService<ArticleService>().GetArticleType(contentId) != null)
					{
						isContentExists = true;
					}
					break;
				case ContentType.Campaign:
					if (ServiceFactory.CreateService<BulkEmailService>().GetCampaign(contentId) != null)
					{
						isContentExists = true;
					}
					break;
				case ContentType.ProductCompressionGroup:
					if (ServiceFactory.CreateService<ProductService>().GetProductCompressionGroupById(contentId) != null)
					{
						isContentExists = true;
					}
					break;
				case ContentType.SearchOption:
					if (ServiceFactory.CreateService<SearchCategoryService>().GetSearchOption(contentId) != null)
					{
						isContentExists = true;
					}
					break;
                case ContentType.Site:
                    if (ServiceFactory.CreateService<SiteService>().GetSite(contentId) != null)
                    {
                        isContentExists = true;
                    }
                    break;
			}
			return isContentExists;
		}

		/// <summary>
		/// Method will return content name for the specified content id and content type.
		/// </summary>
		/// <param name="contentType">content type for which the content name is to be found.</param>
		/// <param name="contentId">content id for which the content name is to retrieved.</param>
		/// <returns>name of the content.</returns>
		public string GetContentName(ContentType contentType, int contentId)
		{
			string contentName = string.Empty;
			ForumService forumService = ServiceFactory.CreateService<ForumService>();
			switch (contentType)
			{
				case ContentType.Article:
					Article article = ServiceFactory.CreateService<ArticleService>().GetArticle(contentId);
					if (article != null)
					{
						contentName = article.Title;
					}
					break;
				case ContentType.Category:
					Category category = ServiceFactory.CreateService<CategoryService>().GetById(contentId);
					if (category != null)
					{
						contentName = category.Name;
					}
					break;
				case ContentType.File:
					File file = ServiceFactory.CreateService<FileService>().GetFile(contentId);
					if (file != null)
					{
						contentName = file.FileName;
					}
					break;
				case ContentType.Product:
					Product product = ServiceFactory.CreateService<ProductService>().GetProduct(contentId);
					if (product != null)
					{
						contentName = product.Name;
					}
					break;
				case ContentType.Vendor:
					Vendor vendor = ServiceFactory.CreateService<ProductService>().GetVendor(contentId);
					if (vendor != null)
					{
						if (!string.IsNullOrEmpty(vendor.InternalName))
						{
							// A vendor with an internal name is shown as "Name (InternalName)" so
							// that vendors sharing a display name can be told apart. For example,
							// "Acme" with internal name "EU" gives "Acme (EU)".
							contentName = vendor.Name + " (" + vendor.InternalName + ")";
						}
						else
						{
							contentName = vendor.Name;
						}
					}
					break;
				case ContentType.ArticleType:
					ArticleType articleType = ServiceFactory.CreateService<ArticleService>().GetArticleType(contentId);
					if (articleType != null)
					{
						contentName = articleType.ArticleTypeName;
					}
					break;
				case ContentType.ProductCompressionGroup:
					ProductCompressionGroup productCompressionGroup = ServiceFactory.CreateService<ProductService>().GetProductCompressionGroupById(contentId);
					if (productCompressionGroup != null)
					{
						contentName = productCompressionGroup.GroupTitle;
					}
					break;
				case ContentType.SearchOption:
					SearchCategoryService searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();
					SearchOption searchOption = searchCategoryService.GetSearchOption(contentId);
					if (searchOption != null)
					{
                        StringBuilder strBuilder = new StringBuilder();
						// The option name is followed directly by its group name in brackets, with
						// no space. For example, option "Red" in group "Colour" gives
						// "Red(Colour)".
						contentName = searchOption.Name;
						// The group is looked up by the option's SearchGroupId and its Name is
						// read without a null check. The group must therefore exist for every
						// stored search option.
						SearchGroup searchGroup = searchCategoryService.GetSearchGroup(searchOption.SearchGroupId);
						
						strBuilder.Append(contentName);
						strBuilder.Append("(" + searchGroup.Name + ")");
                        contentName = strBuilder.ToString();
					}
					break;
				case ContentType.Site:
					Site site = ServiceFactory.CreateService<SiteService>().GetSite(contentId);
					if (site != null)
					{
						contentName = site.Name;
					}
					break;
				case ContentType.ForumTopic:
					ForumTopic forumTopic = forumService.GetForumTopic(contentId);
					if (forumTopic != null)
					{
						contentName = forumTopic.Title;
					}
					break;
				case ContentType.ForumThread:
					ForumThread forumThread = forumService.GetForumThread(contentId);
					if (forumThread != null)
					{
						contentName = forumThread.Title;
					}
					break;
				case ContentType.Page:
					Data.Entities.Page page = ServiceFactory.CreateService<PageService>().GetPage(contentId);
					if (page != null)
					{
						contentName = page.Title;
					}
					break;
			}
			return contentName;
		}


		/// <summary>
		/// Method will return content name and its site id for the specified content id and content type.
		/// </summary>
		/// <param name="contentType">content type for which the content name is to be found.</param>
		/// <param name="contentId">content id for which the content name is to retrieved.</param>
		/// <returns>IDictionary contains name of the content and its site id.</returns>
		public IDictionary<string, int> GetContentNameAndSiteId(ContentType contentType, int contentId)
		{
			string contentName = string.Empty;
			int contentSiteId = 0;

			IDictionary<string, int> contentNameAndSiteId = new Dictionary<string, int>();

			switch (contentType)
			{
				case ContentType.Article:
					Article article = ServiceFactory.CreateService<ArticleService>().GetArticle(contentId);
					if (article != null)
					{
						contentName = article.Title;
						contentSiteId = article.SiteId;
					}
					break;
				case ContentType.Category:
					Category category = ServiceFactory.CreateService<CategoryService>().GetById(contentId);
					if (category != null)
					{
						contentName = category.Name;
						contentSiteId = category.SiteId;
					}
					break;
				case ContentType.Product:
					Product product = ServiceFactory.CreateService<ProductService>().GetProduct(contentId);
					if (product != null)
					{
						contentName = product.Name;
						contentSiteId = product.SiteId;
					}
					break;
				case ContentType.Vendor:
					Vendor vendor = ServiceFactory.CreateService<ProductService>().GetVendor(contentId);
					if (vendor != null)
					{
						contentName = vendor.Name;
						contentSiteId = vendor.SiteId;
					}
					break;
			}

			// The name is the key, so callers read the single entry rather than looking up by a
			// known key.
			contentNameAndSiteId.Add(contentName, contentSiteId);
			return contentNameAndSiteId;
		}


		/// <summary>
		/// Method to retrieve the content association for specific content type.
		/// </summary>
		/// <param name="siteId"> site id</param>
		/// <param name="contentType">content type which has association</param>
		/// <param name="associatedContentType">associated content type</param>
		/// <param name="contentId">content id to which associatation has to be found</param>
		/// <returns>returns the content association</returns>
		public ContentToContentCollection GetContentToContentByContentTypes(int siteId, ContentType contentType, ContentType? associatedContentType, int? contentId)
		{
			return DaoFactory.CreateDao<IContentToContentDao>().GetContentToContentByContentTypes(siteId, contentType, associatedContentType, contentId);
		}

		/// <summary>
		/// Method to retrieve the content association for specific content type.
		/// </summary>
		/// <param name="siteId"> site id</param>
		/// <param name="contentType">content type which has association</param>
		/// <param name="associatedContentType">associated content type</param>
		/// <param name="contentId">content id to which associatation has to be found</param>
		/// <param name="associatedContentId">associatedContentId content id to which associatation has to be found</param>
		/// /// <param name="pageNumber">mentions the current page number of the grid</param>
		/// /// <param name="pageSize">mentions the page size of the grid</param>
		/// <returns>returns the content association</returns>
		public ContentToContentCollection GetContentToContentByContentTypes(int siteId, ContentType contentType, ContentType? associatedContentType, int? contentId, int? associatedContentId, int pageNumber, int pageSize)
		{
			int pageStart = 1;
			int pageEnd = pageSize;

			// Page numbers of 1, 0 or below all fall back to the first page, rows 1 to pageSize.
			if (pageNumber > 1)
			{
				pageStart = ((pageNumber - 1) * pageSize) + 1;
				pageEnd = pageNumber * pageSize;
			}

			return DaoFactory.CreateDao<IContentToContentDao>().GetContentToContentByContentTypes(siteId, contentType, associatedContentType, contentId, associatedContentId, pageStart, pageEnd);
		}

		/// <summary>
		/// Method to retrieve the content association for specific content type.
		/// </summary>
		/// <param name="contentType">content type which has association</param>
		/// <param name="contentId">content id to which associatation has to be found</param>
		/// <param name="pageNumber">mentions the current page number of the grid</param>
		/// <param name="pageSize">mentions the page size of the grid</param>
		/// <returns>returns the content association</returns>
		public ContentToContentCollection GetContentToContentAssociationByContentTypeContentId(ContentType contentType, int contentId, int pageNumber, int pageSize)
		{
			int pageStart = 1;
			int pageEnd = pageSize;
			if (pageNumber > 1)
			{
				pageStart = ((pageNumber - 1) * pageSize) + 1;
				pageEnd = pageNumber * pageSize;
			}
			return DaoFactory.CreateDao<IContentToContentDao>().GetContentAssociations(contentType, contentId, pageStart, pageEnd);
		}

		/// <summary>
		/// Deletes content to content for the specfied contetn to content id
		/// </summary>
		/// <param name="contentToContentId">content to content id</param>
		public void DeleteContentToContentById(int contentToContentId)
		{
			IContentToContentDao contentToContentDao = DaoFactory.CreateDao<IContentToContentDao>();
			// The association must exist. Its Id and content fields are read without a null check.
			ContentToContent contentToContent = contentToContentDao.GetById(contentToContentId);

			// Settings are deleted before the association row they belong to, so that no setting
			// is left pointing at a removed association.
			DaoFactory.CreateDao<IContentToContentSettingDao>().DeleteContentToContentSettingsByContentToContentId(contentToContent.Id);
			contentToContentDao.Delete(contentToContent);

			// If either end of the deleted link is a product, that product is flagged as
			// content-modified. ContentType is checked first, so when both ends are products only
			// ContentId is flagged.
			int productId = 0;
			if (contentToContent.ContentType == ContentType.Product)
			{
				productId = contentToContent.ContentId;
			}
			else if (contentToContent.AssociatedContentType == ContentType.Product)
			{
				productId = contentToContent.AssociatedContentId;
			}

			// An id of 0 means neither end was a product, and no product update is made.
			if (productId > 0)
			{
				ServiceFactory.CreateService<ProductService>().UpdateProductContentModifiedStatus(productId.ToString(), true);
			}
		}

		/// <summary>
		/// Method to delete content association for the specified id.
		/// </summary>
		/// <param name="contentAssociation">content id for which association has to be deleted</param>
		public void DeleteContentToContent(ContentToContent contentAssociation)
		{
			// Settings go first here too, matching DeleteContentToContentById. Unlike that method,
			// no product is flagged as modified.
			DaoFactory.CreateDao<IContentToContentSettingDao>().DeleteContentToContentSettingsByContentToContentId(contentAssociation.Id);
			DaoFactory.CreateDao<IContentToContentDao>().Delete(contentAssociation);
		}

		/// <summary>
		/// Method to delete the content association for the specified site id.
		/// </summary>
		/// <param name="siteId">site id of the association</param>
		public void DeleteContentToContent(int siteId)
		{
			DaoFactory.CreateDao<IContentToContentDao>().DeleteContentToContent(siteId);
		}

		/// <summary>
		/// Get the content to content based on the siteId
		/// </summary>
		/// <param name="siteId">Require siteId for deleting the ContentToCotentSetting</param>
		internal void DeleteContentToContentSettings(int siteId)
		{
			DaoFactory.CreateDao<IContentToContentSettingDao>().DeleteContentToContentSettings(siteId);
		}

		/// <summary>
		/// Method to retrieve the content to content information for the specified content to content id.
		/// </summary>
		/// <param name="contentToContentId">content to content id</param>
		/// <returns>returns content to content object</returns>
		public ContentToContent GetContentToContent(int contentToContentId)
		{
			return DaoFactory.CreateDao<IContentToContentDao>().GetById(contentToContentId);
		}

		/// <summary>
		/// Method to retrieve the specified content to content setting.
		/// </summary>
		/// <param name="contentToContentId">content to content id for which the to get content to content setting.</param>
		/// <param name="settingName">setting name which has to be retrieved.</param>
		/// <returns>returns the content to content setting</returns>
		public ContentToContentSetting GetContentToContentSetting(int contentToContentId, string settingName)
		{
			return DaoFactory.CreateDao<IContentToContentSettingDao>().GetContentToContentSetting(contentToContentId, settingName);
		}

		/// <summary>
		/// Method to retrieve the specified content to content setting.
		/// </summary>
		/// <typeparam name="T">value of the setting needs to be returned.</typeparam>
		/// <param name="contentToContentId">content to content id for which the to get content to content setting.</param>
		/// <param name="settingName">setting name which has to be retrieved.</param>
		/// <returns>returns the value of content to content seting</returns>
		public T GetContentToContentSetting<T>(int contentToContentId, string settingName)
		{
			ContentToContentSetting contentToContentSetting = DaoFactory.CreateDao<IContentToContentSettingDao>().GetContentToContentSetting(contentToContentId, settingName);

			if (contentToContentSetting != null && !string.IsNullOrEmpty(contentToContentSetting.SettingValue))
			{
				// Conversion uses the current culture. A value such as "1.5" may therefore parse
				// differently from machine to machine, and text that does not fit T throws from
				// Convert.ChangeType.
				return (T)Convert.ChangeType(contentToContentSetting.SettingValue, typeof(T), CultureInfo.CurrentCulture);
			}
			else
			{
				return default(T);
			}
		}

        /// <summary>
        /// Creates an content to content setting entry in the system.
        /// </summary>
        /// <param name="contentToContentSetting">content to content setting object which needs to be saved.</param>
        public void SaveContentToContentSetting(ContentToContentSetting contentToContentSetting)
        {
            DaoFactory.CreateDao<IContentToContentSettingDao>().Save(contentToContentSetting);
        }

        /// <summary>
        /// Method to delete content to content setting.
        /// </summary>
        /// <param name="contentToContentSetting">content to conent setting which has to be deleted.</param>
        public void DeleteContentToContentSetting(ContentToContentSetting contentToContentSetting)
        {
            DaoFactory.CreateDao<IContentToContentSettingDao>().Delete(contentToContentSetting);
        }

		#endregion ContentToContent

		#region File
		/// <summary>
		/// Method to retrieve file information based on file name and site id.
		/// </summary>
		/// <param name="fileName">specifies file name</param>
		/// <param name="siteId">specifies site id</param>
		/// <returns>returns a file object</returns>
		public File GetFile(string fileName, int siteId)
		{
			return DaoFactory.CreateDao<IFileDao>().GetFilesByFileName(fileName, siteId);
		}

		#endregion File

		#region ContentToContent New

		/// <summary>
		/// This method is used to retrieve the results for all the article content association in the given content type and its associated id .
		/// </summary>
		/// <param name="contentType">Content type</param>
		/// <param name="associatedContentType">Associated content type</param>
		/// <param name="associatedContentId">Content id</param>
		/// <param name="siteId">Site id</param>
		/// <returns>ContentToContentCollection</returns>
		public ContentToContentCollection GetContentAssociations(ContentType? contentType, ContentType associatedContentType, int? associatedContentId, int siteId)
		{
			return DaoFactory.CreateDao<IContentToContentDao>().GetContentToContentByContentTypesAssociatedContentId(contentType, associatedContentType, associatedContentId, siteId);
		}

		/// <summary>
		/// This method is used to retrieve the result for the content to content records of content type and its associated content id.
		/// </summary>
		/// <param name="contentType">Content Type</param>
		/// <param name="associatedContentType">Associated Content type</param>
		/// <param name="associatedContentId">Associated Content id</param>
		/// <param name="siteId">Site id</param>
		/// <returns>ContentToContentCollection</returns>
		public ContentToContentCollection GetContentToContentByContentTypesAssociatedContentId(ContentType? contentType, ContentType associatedContentType, int? associatedContentId, int? siteId)
		{
			return DaoFactory.CreateDao<IContentToContentDao>().GetContentToContentByContentTypesAssociatedContentId(contentType, associatedContentType, associatedContentId, siteId);
		}

		#endregion ContentToContent  New

		#region ContentToContent Detail
		/// <summary>
		/// Function which returns the list of category or product, based on the parameters passed
		/// </summary>
		/// <param name="associatedContentType">Type of content to load, (category)</param>
		/// <param name="contentType">Type of content associated with, (Article)</param>
		/// <param name="contentIds">Comma seperated contentid of the product or category</param>
		/// <param name="siteId">Site of the article</param>
		public ContentToContentCollection GetContentToContentCollection(ContentType associatedContentType, ContentType contentType, string contentIds, int siteId)
		{
			return DaoFactory.CreateDao<IContentToContentDao>().GetContentToContentByAssociatedContentTypeIdContentId((int)associatedContentType, (int)contentType, contentIds, siteId);
		}

		/// <summary>
		/// Function which returns the list of category or product, based on the parameters passed
		/// </summary>
		/// <param name="associatedContentType">Type of content to get, (category)</param>
		/// <param name="contentType">Type of content associated with, (Article)</param>
		/// <param name="contentIds">Comma seperated contentid of the product or category</param>
		/// <param name="siteId">Site of the article</param>
		public ContentToContentInformationCollection GetContentToContentInformationCollection(ContentType associatedContentType, ContentType contentType, string contentIds, int? siteId)
		{
			ContentToContentCollection ctcCollection;
			if (siteId.HasValue)
			{
				ctcCollection = GetContentToContentCollection(associatedContentType, contentType, contentIds, siteId.Value);
			}
			else
			{
				ctcCollection = GetContentToContentCollection(associatedContentType, contentType, contentIds);
			}

			// Only the entity matching associatedContentType is filled on each item. The others
			// stay unset, and no entity is filled for types other than Category, Product, Vendor
			// and Article.
			return PopulateContentToContentInformationCollection(ctcCollection, associatedContentType);
		}

		/// <summary>
		/// This method is used to delete the content to content records for the given content type and content type id
		/// </summary>
		/// <param name="siteId">Site id of the content type associated</param>
		/// <param name="contentType">Content type id</param>
		/// <param name="contentId">Content id</param>
		public void DeleteContentToContent(int siteId, ContentType contentType, int contentId)
		{
			DaoFactory.CreateDao<IContentToContentDao>().DeleteContentToContent(siteId, contentType, contentId);
		}

		/// <summary>
		/// Get the content to content collection based on the specified parameters
		/// </summary>
		/// <param name="contentType">Content Type</param>
		/// <param name="contentId">Content Id</param>
		/// <param name="associatedContentType">Associated Content Type</param>
		/// <param name="associatedContentIds">Associate Content Ids</param>
		/// <param name="siteId">Site Id</param>
		public ContentToContentCollection GetContentToContentCollection(ContentType contentType, int contentId, ContentType associatedContentType, string associatedContentIds, int siteId)
		{
			return DaoFactory.CreateDao<IContentToContentDao>().GetContentToContentCollection(contentType, contentId, associatedContentType, associatedContentIds, siteId);
		}

		/// <summary>
		/// Get the content to content collection based on the specified parameters
		/// </summary>
		/// <param name="contentType">Content Type</param>
		/// <param name="contentId">Content Id</param>
		/// <param name="associatedContentType">Associated Content Type</param>
		/// <param name="associatedContentId">Associate Content Ids</param>
		/// <param name="siteId">Site Id</param>
		public ContentToContent GetContentToContent(ContentType contentType, int contentId, ContentType associatedContentType, int associatedContentId, int siteId)
		{
			// The single id is passed as invariant-culture text because the DAO takes a
			// comma-separated id list.
			ContentToContentCollection contentToContentCollection = DaoFactory.CreateDao<IContentToContentDao>().GetContentToContentCollection(contentType, contentId, associatedContentType, associatedContentId.ToString(CultureInfo.InvariantCulture), siteId);
			if (contentToContentCollection.Count > 0)
			{
				return contentToContentCollection[0];
			}
			return null;
		}

		/// <summary>
		/// This method is used to remove the default association for the articles underneath the given association.
		/// eg:
		/// Department to Category contentToContentCategory.
		/// This method is used to remove the category default setting from articletocategory association for departmenttocategoryid 4
		/// </summary>
		/// <param name="contentToContentId">Content To Content Information Id</param>
		/// <param name="settingName">Setting name to be removed.</param>
		public void RemoveDefaultCategoryForArticles(int contentToContentId, string settingName)
		{
			IContentToContentSettingDao contentToContentSettingDao = DaoFactory.CreateDao<IContentToContentSettingDao>();
			IContentToContentDao contentToContentDao = DaoFactory.CreateDao<IContentToContentDao>();
			// The referenced association must exist. Its fields are read without a null check.
			ContentToContent departmentToCategory = contentToContentDao.GetById(contentToContentId);

			ContentToContentCollection articleToCategoryCollection = contentToContentDao.GetContentToContentByContentTypesAssociatedContentId(ContentType.Article, departmentToCategory.AssociatedContentType, departmentToCategory.AssociatedContentId, departmentToCategory.SiteId);
			foreach (ContentToContent articleToCategory in articleToCategoryCollection)
			{
				// Only associations that already have the setting are changed. No new setting rows
				// are created.
				ContentToContentSetting categoryDefaultSetting = contentToContentSettingDao.GetContentToContentSetting(articleToCategory.Id, settingName);
				if (categoryDefaultSetting != null)
				{
					// The value is stored as the text "False", which
					// GetContentToContentSetting<bool> can convert back.
					categoryDefaultSetting.SettingValue = "False";
					contentToContentSettingDao.Save(categoryDefaultSetting);
				}
			}
		}
		#endregion ContentToContent Detail

		#region Content Metadata
		/// <summary>
		/// Creates a package content association in the system.
		/// </summary>
		/// <param name="contentMetadata">content association object which has to be saved.</param>
		public void SaveContentMetadata(ContentMetadata contentMetadata)
		{
			DaoFactory.CreateDao<IContentMetadataDao>().Save(contentMetadata);
		}

		/// <summary>
		/// Method to retrieve the content meta data for the specified content meta data id
		/// </summary>
		/// <param name="contentMetadataId">content meta data id</param>
		/// <returns>returns the content meta data object</returns>
		public ContentMetadata GetContentMetadata(int contentMetadataId)
		{
			return DaoFactory.CreateDao<IContentMetadataDao>().GetById(contentMetadataId);
		}


		/// <summary>
		/// Method to retrieve the content meta data for the specified content type and content meta data id
		/// </summary>
		/// <param name="contentTypeId">content type</param>		
		/// <param name="contentId">content meta data id</param>
		/// <returns>returns the content meta data object</returns>
		public ContentMetadata GetContentMetadata(int contentTypeId, int contentId)
		{
			return DaoFactory.CreateDao<IContentMetadataDao>().GetContentMetadata(contentTypeId, contentId);
		}

		/// <summary>
		/// This method is used to fetch the content metadata
		/// </summary>
		/// <param name="contentTypeId"> content type id is used to get the content metadata</param>
		/// <param name="contentId">content id is used to get the content metadata</param>
		/// <param name="pageId">page id is used to get the metadata</param>
		/// <returns>return the ContentMetadata entity </returns>
		public ContentMetadata GetContentMetadata(int contentTypeId, int contentId, int pageId)
		{
			IContentMetadataDao contentMetadataDao = DaoFactory.CreateDao<IContentMetadataDao>();
			ContentMetadataPage contentMetadataPage = DaoFactory.CreateDao<IContentMetadataPageDao>().GetPageToContentMetadataByPageIdContentTypeIdContentId(pageId, contentTypeId, contentId);
			ContentMetadata contentMetadata = contentMetadataDao.GetContentMetadata(contentTypeId, contentId);

			// A missing mapping is treated the same as one with Displayed set to false.
			if (contentMetadataPage == null || contentMetadataPage.Displayed == false)
			{
				if (contentMetadata != null)
				{
					contentMetadata.NoIndex = null;
				}
			}

			return contentMetadata;
		}

		/// <summary>
		/// Method to delete content to content for the specified site.
		/// </summary>
		/// <param name="siteId">site id for which content meta data has to be deleted.</param>
		public void DeleteContentMetadata(int siteId)
		{
			DaoFactory.CreateDao<IContentMetadataDao>().DeleteContentMetadata(siteId);
		}

		/// <summary>
		/// This method returns the list of content metadata based on the given site id and content type.
		/// </summary>
		/// <param name="siteId">specifies the site id.</param>
		/// <param name="contentTypeId">specifies content type id.</param>
		/// <param name="pageStart">specifies the start of the page</param>
		/// <param name="pageEnd">specifies the end of the page</param>
		/// <returns>returns the collection of content metadata</returns>
		public ContentMetadataCollection GetContentMetadata(int? siteId, int? contentTypeId, int pageStart, int pageEnd)
		{
			return DaoFactory.CreateDao<IContentMetadataDao>().GetContentMetadataCollection(siteId, contentTypeId, pageStart, pageEnd);
		}

		/// <summary>
		/// This method returns the list of content metadata inforamtion based on the given site id and content type.
		/// </summary>
		/// <param name="siteId">specifies the site id.</param>
		/// <param name="contentTypeId">specifies content type id.</param>
		/// <param name="pageStart">specifies the start of the page</param>
		/// <param name="pageEnd">specifies the end of the page</param>
		/// <returns>returns the collection of content metadata information</returns>
		public ContentMetadataRecordCollection GetContentMetadataInformation(int? siteId, int? contentTypeId, int pageStart, int pageEnd)
		{
			return DaoFactory.CreateDao<IContentMetadataDao>().GetContentMetadataInformation(siteId, contentTypeId, pageStart, pageEnd);
		}

		#endregion Content Metadata
		#region Content

		/// <summary>
		/// Method will return site id for the specified associated content id and content type.
		/// </summary>
		/// <param name="associatedContentType"> associated content type for which the content site id is to be found.</param>
		/// <param name="associatedContentId"> associated content id for which the content site id is to retrieved .</param>
		/// <returns>The int affected by the query.</returns>
		public int GetAssociatedContentSiteId(ContentType associatedContentType, int associatedContentId)
		{
			IArticleDao articleDao = DaoFactory.CreateDao<IArticleDao>();
			ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();
			IFileDao fileDao = DaoFactory.CreateDao<IFileDao>();
			IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
			IVendorDao vendorDao = DaoFactory.CreateDao<IVendorDao>();
			ISearchOptionDao searchOptionDao = DaoFactory.CreateDao<ISearchOptionDao>();
			ISearchGroupDao searchGroupDao = DaoFactory.CreateDao<ISearchGroupDao>();

			int contentSiteId = 0;
			switch (associatedContentType)
			{
				case ContentType.Article:
					Article article = articleDao.GetById(associatedContentId);
					if (article != null)
					{
						contentSiteId = article.SiteId;
					}
					break;
				case ContentType.Category:
					Category category = categoryDao.GetById(associatedContentId);
					if (category != null)
					{
						contentSiteId = category.SiteId;
					}
					break;
				case ContentType.File:
					File file = fileDao.GetById(associatedContentId);
					if (file != null)
					{
						contentSiteId = file.SiteId;
					}
					break;
				case ContentType.Product:
					Product product = productDao.GetById(associatedContentId);
					if (product != null)
					{
						contentSiteId = product.SiteId;
					}
					break;
				case ContentType.Vendor:
					Vendor vendor = vendorDao.GetById(associatedContentId);
					if (vendor != null)
					{
						contentSiteId = vendor.SiteId;
					}
					break;
				case ContentType.SearchOption:
					SearchOption searchOption = searchOptionDao.GetById(associatedContentId);
					// The search option is used without a null check, so a missing option id fails
					// here rather than returning 0.
					SearchGroup searchGroup = searchGroupDao.GetById(searchOption.SearchGroupId);
					// For a search option, the site comes from its search group, not from the
					// option itself.
					if (searchGroup != null)
					{
						contentSiteId = searchGroup.SiteId;
					}
					break;
				case ContentType.ArticleType:
					IArticleTypeDao articleTypeDao = DaoFactory.CreateDao<IArticleTypeDao>();
					// The article type is read without a null check, unlike the other cases.
					ArticleType articleType = articleTypeDao.GetById(associatedContentId);
					contentSiteId = articleType.SiteId;
					break;				
			}
			return contentSiteId;
		}
		#endregion Content

		#region ContentType

		/// <summary>
		/// Method will return the contents validity based on the content type and the content id.
		/// </summary>
		/// <param name="contentType">content type which needs to be validated.</param>
		/// <param name="contentId">content id which needs to be validated.</param>
		/// <returns> returns true if content is valid.</returns>
		public bool ValidateContentTypeAndContent(ContentType contentType, int contentId)
		{
			bool isContentValid = false;

			switch (contentType)
			{
				case ContentType.Article:
					if (ServiceFactory.CreateService<ArticleService>().GetArticle(contentId) != null)
					{
						isContentValid = true;
					}
					break;
				case ContentType.Category:
					if (ServiceFactory.CreateService<CategoryService>().GetById(contentId) != null)
					{
						isContentValid = true;
					}
					break;
				case ContentType.File:
					if (ServiceFactory.CreateService<FileService>().GetFile(contentId) != null)
					{
						isContentValid = true;
					}
					break;
				case ContentType.Product:
					if (ServiceFactory.CreateService<ProductService>().GetProduct(contentId) != null)
					{
						isContentValid = true;
					}
					break;
				case ContentType.Vendor:
					if (ServiceFactory.CreateService<ProductService>().GetVendor(contentId) != null)
					{
						isContentValid = true;
					}
					break;
				case ContentType.ProductSpecifications:
					break;
				case ContentType.Site:                
					break;
			}
			return isContentValid;
		}
		#endregion ContentType

		#region Content Page View Summary

		/// <summary>
		/// This method generates the content view summaries for weekly. 
		/// </summary>
		/// <param name="siteId">The site id of the weekly summaries to generate</param>
		/// <param name="batchSize">The batch size for each committed database transaction</param>
		/// <param name="currentDate">The current date at the time of the task</param>
		public void CreateWeeklyContentSummaries(int? siteId, int batchSize, DateTime currentDate)
		{
			// Existing weekly summaries are deleted first. Without this, SaveContentViewSummaries
			// would add this run's counts on top of the previous run's totals.
			this.DeleteContentSummaries(siteId, ContentPageViewSummaryType.Weekly, batchSize);

			IContentPageViewDao contentPageViewDao = DaoFactory.CreateDao<IContentPageViewDao>();

			// This loop will go through all content of the given type (based on the selected page size).
			int batchStart = 1;
			int batchEnd = batchSize;
			ContentPageViewCountCollection contentViewCountList = contentPageViewDao.GetContentPageViewCount(siteId, ContentPageViewSummaryType.Weekly, currentDate, batchStart, batchEnd);
			while (contentViewCountList.Count > 0)
			{
				this.SaveContentViewSummaries(contentViewCountList, ContentPageViewSummaryType.Weekly);
				// The next range starts just after the previous end. Changing this step would
				// cause rows to be skipped or counted twice.
				batchStart = batchEnd + 1;
				batchEnd += batchSize;
				contentViewCountList = contentPageViewDao.GetContentPageViewCount(siteId, ContentPageViewSummaryType.Weekly, currentDate, batchStart, batchEnd);
			}
		}

		/// <summary>
		/// This method deletes the entries in the database for content_page_view_summary. 
		/// </summary>
		/// <param name="siteId">The site id of the content views being cleared from the database</param>
		/// <param name="summaryType">The summary type of the views being cleared from the database</param>
		/// <param name="batchSize">The batch size for each committed database transaction</param>
		public void DeleteContentSummaries(int? siteId, ContentPageViewSummaryType summaryType, int batchSize)
		{
			DaoFactory.CreateDao<IContentPageViewSummaryDao>().DeleteContentViewSummaries(siteId, summaryType, batchSize);
		}

		/// <summary>
		/// Content page view summaries for the any time period.
		/// </summary>
		/// <param name="contentViewCountList">The a collection of non summarized view counts of content</param>
		/// <param name="summaryType">The summary type of the views being summarized into the database</param>
		public void SaveContentViewSummaries(ContentPageViewCountCollection contentViewCountList, ContentPageViewSummaryType summaryType)
		{
			IContentPageViewSummaryDao contentPageViewSummaryDao = DaoFactory.CreateDao<IContentPageViewSummaryDao>();
			foreach (ContentPageViewCount contentViewCount in contentViewCountList)
			{
				ContentPageViewSummary contentViewSummary = contentPageViewSummaryDao.GetContentViewSummary(contentViewCount.SiteId, contentViewCount.ContentType, contentViewCount.ContentId, summaryType);
				if (contentViewSummary != null)
				{
					// Counts are added, not replaced. Calling this twice with the same counts
					// doubles the totals, which is why the weekly and monthly builders delete
					// their summaries first.
					contentViewSummary.Views += contentViewCount.Views;
				}
				else
				{
					contentViewSummary = new ContentPageViewSummary();
					contentViewSummary.SiteId = contentViewCount.SiteId;
					contentViewSummary.ContentType = contentViewCount.ContentType;
					contentViewSummary.ContentId = contentViewCount.ContentId;
					contentViewSummary.SummaryType = summaryType;
					contentViewSummary.Views = contentViewCount.Views;
					contentViewSummary.Enabled = true;
				}

				contentPageViewSummaryDao.Save(contentViewSummary);
			}
		}

		/// <summary>
		/// This method generates content views summaries for monthly. 
		/// </summary>
		/// <param name="siteId">The site id of the content summaries being generated</param>
		/// <param name="batchSize">The batch size for each committed database transaction</param>
		/// <param name="currentDate">The current date for running the task</param>
		public void CreateMonthlyContentSummaries(int? siteId, int batchSize, DateTime currentDate)
		{
			this.DeleteContentSummaries(siteId, ContentPageViewSummaryType.Monthly, batchSize);

			IContentPageViewDao contentPageViewDao = DaoFactory.CreateDao<IContentPageViewDao>();

			// This loop will go through all content of the given type (based on the selected page size).
			int batchStart = 1;
			int batchEnd = batchSize;
			ContentPageViewCountCollection contentViewCountCollection = contentPageViewDao.GetContentPageViewCount(siteId, ContentPageViewSummaryType.Monthly, currentDate, batchStart, batchEnd);
			while (contentViewCountCollection.Count > 0)
			{
				this.SaveContentViewSummaries(contentViewCountCollection, ContentPageViewSummaryType.Monthly);
				batchStart = batchEnd + 1;
				batchEnd += batchSize;
				contentViewCountCollection = contentPageViewDao.GetContentPageViewCount(siteId, ContentPageViewSummaryType.Monthly, currentDate, batchStart, batchEnd);
			}
		}

		/// <summary>
		/// This method generates the content view summaries for all time. 
		/// </summary>
		/// <param name="siteId">The site id of the content summaries to generate.</param>
		/// <param name="batchSize">The batch size for each committed database transaction.</param>
		/// <param name="summaryStartTime">The starttime of the content view summary task.</param>
		public void CreateAllTimeContentSummaries(int? siteId, int batchSize, DateTime summaryStartTime)
		{
			IContentPageViewDao contentPageViewDao = DaoFactory.CreateDao<IContentPageViewDao>();

			// This loop will go through all content of the given type (based on the selected page size).
			ContentPageViewCountCollection contentViewCountList = contentPageViewDao.GetNewContentViewCount(siteId, batchSize, summaryStartTime);
			while (contentViewCountList.Count > 0)
			{
				this.SaveContentViewSummaries(contentViewCountList, ContentPageViewSummaryType.AllTime);
				contentViewCountList = contentPageViewDao.GetNewContentViewCount(siteId, batchSize, summaryStartTime);
			}
		}

		/// <summary>
		/// This method is used to get the total page views for the for content with a batch and run them through their calculation
		/// </summary>
		/// <param name="siteId">The siteId of the content view records being queried</param>
		/// <param name="batchSize">The batch size of the content view records being queried.</param>
		/// <param name="taskStartDateTime">The start time of the content view summary task.</param>
		/// <returns>IList of ContentPageViewCount</returns>
        public ContentPageViewCountCollection GetContentPageViewCountList(int siteId, int batchSize, DateTime taskStartDateTime)
        {
			return DaoFactory.CreateDao<IContentPageViewDao>().GetNewContentViewCount(siteId, batchSize, taskStartDateTime);
        }

        /// <summary>
        /// Deletes the content view records older than the specified date.
        /// </summary>
        /// <param name="siteId">The siteid of the records being deleted.</param>
        /// <param name="createdDate">As long as the record is older than this date it will be deleted.</param>
        public void DeleteContentViewRecords(int? siteId, DateTime createdDate)
        {
			DaoFactory.CreateDao<IContentPageViewDao>().DeleteContentPageViews(siteId, createdDate);
        }

		/// <summary>
		/// This method gets the content views for a given content.
		/// </summary>
        /// <param name="contentType">Content type whose content summaries are to be retrived</param>
        /// <param name="contentId">Content id whose content summaries are to be retrived</param>
        /// <param name="summaryType">Content summary type of the summaries being retrieved.</param>
		/// <returns>returns the no of content page views for the specified content and summary type.</returns>
		public int GetContentViewSummary(ContentType contentType, int contentId, ContentPageViewSummaryType summaryType)
		{
			int contentViewsCount = 0;
			ContentPageViewSummaryCollection contentPageViewSummaryCollection = DaoFactory.CreateDao<IContentPageViewSummaryDao>().GetContentViewSummaries(contentType, contentId, summaryType);
			foreach (ContentPageViewSummary pageView in contentPageViewSummaryCollection)
			{
				contentViewsCount += pageView.Views;
			}
			return contentViewsCount;
		}
		#endregion Content Page View Summary
		#region ContentAssociation

		/// <summary>
		/// Gets the content to content collection for the given associated content type, content type and content ids.
		/// </summary>
		/// <param name="associatedContentType">Associated content type.</param>
		/// <param name="contentType">Content type.</param>
		/// <param name="contentIds">Comma seperated content ids.</param>
		/// <returns>Collection of content to content entities.</returns>
		public ContentToContentCollection GetContentToContentCollection(ContentType associatedContentType, ContentType contentType, string contentIds)
		{
			return DaoFactory.CreateDao<IContentToContentDao>().GetContentToContentByAssociatedContentTypeIdContentId((int)associatedContentType, (int)contentType, contentIds);
		}

		/// <summary>
		/// Gets the article counts of the associated content for the article list.
		/// </summary>
		/// <param name="associatedContentType">Associated content type.</param>
		/// <param name="siteId">Site id.</param>
		/// <param name="parameter">Article list query parameter.</param>
		/// <returns>Collection of content article counts.</returns>
		public ContentArticleCountCollection GetContentArticleCountCollectionForArticleList(ContentType associatedContentType, int? siteId, ArticleListQueryParameter parameter)
		{
			return DaoFactory.CreateDao<IContentToContentDao>().GetContentArticleCountCollectionForArticleList(associatedContentType, siteId, parameter);
		}

		/// <summary>
		/// Populates the content to content information collection with the associated content.
		/// </summary>
		/// <param name="contentToContentCollection">Content to content collection.</param>
		/// <param name="associatedContentType">Associated content type.</param>
		/// <returns>Collection of content to content information.</returns>
		private ContentToContentInformationCollection PopulateContentToContentInformationCollection(ContentToContentCollection contentToContentCollection, ContentType associatedContentType)
		{
			CategoryService categoryService = ServiceFactory.CreateService<CategoryService>();
			ProductService productService = ServiceFactory.CreateService<ProductService>();
			ContentToContentInformationCollection contentToContentInformationCollection = new ContentToContentInformationCollection();

			foreach (ContentToContent contentToContent in contentToContentCollection)
			{
				ContentToContentInformation contentToContentInformation = new ContentToContentInformation();
				contentToContentInformation.ContentToContent = contentToContent;
				if (associatedContentType == ContentType.Category)
				{
					contentToContentInformation.Category = categoryService.GetById(contentToContent.AssociatedContentId);
				}
				else if (associatedContentType == ContentType.Product)
				{
					contentToContentInformation.Product = productService.GetProduct(contentToContent.AssociatedContentId);
				}
				else if (associatedContentType == ContentType.Vendor)
				{
					contentToContentInformation.Vendor = productService.GetVendor(contentToContent.AssociatedContentId);
				}
				else if (associatedContentType == ContentType.Article)
				{
					Article article = DaoFactory.CreateDao<IArticleDao>().GetById(contentToContent.AssociatedContentId);
					contentToContentInformation.Article = article;
				}

				contentToContentInformationCollection.Add(contentToContentInformation);
			}

			return contentToContentInformationCollection;
		}

		/// <summary>
		/// Gets the default article to category association for the given category.
		/// </summary>
		/// <param name="categoryId">Category id.</param>
		/// <returns>The default article to category association.</returns>
		public ContentToContent GetDefaultArticleToCategory(int categoryId)
		{
			return DaoFactory.CreateDao<IContentToContentDao>().GetDefaultArticleToCategory(categoryId);
		}

		/// <summary>
		/// Gets the content to content collection for the given vendor ids.
		/// </summary>
		/// <param name="vendorIds">Comma seperated vendor ids.</param>
		/// <param name="siteId">Site id.</param>
		/// <returns>Collection of content to content entities.</returns>
		public ContentToContentCollection GetContentToContentCollectionByVendorIds(string vendorIds, int siteId)
		{
			return DaoFactory.CreateDao<IContentToContentDao>().GetContentToContentByVendorIds(vendorIds, siteId);
		}

		/// <summary>
		/// Gets the associated content to content collection for the given vendor ids.
		/// </summary>
		/// <param name="vendorIds">Comma seperated vendor ids.</param>
		/// <param name="siteId">Site id.</param>
		/// <returns>Collection of content to content entities.</returns>
		public ContentToContentCollection GetAssociatedContentToContentCollectionByVendorIds(string vendorIds, int siteId)
		{
			return DaoFactory.CreateDao<IContentToContentDao>().GetAssociatedContentToContentByVendorIds(vendorIds, siteId);
		}

		/// <summary>
		/// Gets the entity for the given content type and content id.
		/// </summary>
		/// <param name="contentType">Content type.</param>
		/// <param name="contentId">Content id.</param>
		/// <returns>The entity, or null if the content type is not supported.</returns>
		public EntityBase GetEntity(ContentType contentType, int contentId)
		{
			EntityBase entity = null;
			switch (contentType)
			{
				case ContentType.Article:
					entity = ServiceFactory.CreateService<ArticleService>().GetArticle(contentId);
					break;
				case ContentType.Category:
					entity = ServiceFactory.CreateService<CategoryService>().GetById(contentId);
					break;
				case ContentType.File:
					entity = ServiceFactory.CreateService<FileService>().GetFile(contentId);
					break;
				case ContentType.Product:
					entity = ServiceFactory.CreateService<ProductService>().GetProduct(contentId);
					break;
				case ContentType.Vendor:
					entity = ServiceFactory.CreateService<ProductService>().GetVendor(contentId);
					break;
				case ContentType.ArticleType:
					entity = ServiceFactory.CreateService<ArticleService>().GetArticleType(contentId);
					break;
				case ContentType.ProductCompressionGroup:
					entity = ServiceFactory.CreateService<ProductService>().GetProductCompressionGroupById(contentId);
					break;
			}
			return entity;
		}

		/// <summary>
		/// Gets the content to content collection associated to products of the given article.
		/// </summary>
		/// <param name="siteId">Site id.</param>
		/// <param name="articleId">Article id.</param>
		/// <param name="contentCount">Number of contents to retrieve.</param>
		/// <param name="geoLocation">Geo location of the user.</param>
		/// <returns>Collection of content to content entities.</returns>
		public ContentToContentCollection GetContentToContentCollection(int siteId, int articleId, int contentCount, GeoLocation geoLocation)
		{
			return DaoFactory.CreateDao<IContentToContentDao>().GetContentToContentAssociatedToProduct(siteId, articleId, contentCount, geoLocation);
		}
		#endregion ContentAssociation

		#region ContentToContentAuto

		/// <summary>
		/// Saves the automatically generated content to content entry.
		/// </summary>
		/// <param name="contentToContentAuto">Content to content auto entity.</param>
		public void SaveContentToContentAuto(ContentToContentAuto contentToContentAuto)
		{
			DaoFactory.CreateDao<IContentToContentAutoDao>().Save(contentToContentAuto);
		}

		/// <summary>
		/// Generates the article to article associations for the given article.
		/// </summary>
		/// <param name="articleId">Article id.</param>
		/// <param name="targetedArticleTypeId">Targeted article type id.</param>
		/// <param name="score">Score of the association.</param>
		/// <returns>Collection of content to content auto entities.</returns>
		public ContentToContentAutoCollection GenerateArticletoArticleAssociation(int articleId, int targetedArticleTypeId, int score)
		{
			return DaoFactory.CreateDao<IContentToContentAutoDao>().GenerateArticleToArticleAssociation(articleId, targetedArticleTypeId, score);
		}

		/// <summary>
		/// Gets the automatically generated content to content entry.
		/// </summary>
		/// <param name="siteId">Site id.</param>
		/// <param name="contentId">Content id.</param>
		/// <param name="associateContentId">Associated content id.</param>
		/// <param name="contentType">Content type.</param>
		/// <param name="associateContentType">Associated content type.</param>
		/// <returns>The content to content auto entity.</returns>
		public ContentToContentAuto GetContentToContentAuto(int siteId, int contentId, int associateContentId, ContentType contentType, ContentType associateContentType)
		{
			return DaoFactory.CreateDao<IContentToContentAutoDao>().GetContentToContentAuto(siteId, contentId, associateContentId, contentType, associateContentType);
		}

		/// <summary>
		/// Deletes the automatically generated content to content entries for the given content.
		/// </summary>
		/// <param name="contentId">Content id.</param>
		/// <param name="contentType">Content type.</param>
		/// <param name="associateContentType">Associated content type.</param>
		public void DeleteContentToContentAutoByContentId(int contentId, ContentType contentType, ContentType associateContentType)
		{
			DaoFactory.CreateDao<IContentToContentAutoDao>().DeleteContentToContentAutoByContentId(contentId, contentType, associateContentType);
		}

		/// <summary>
		/// Saves the article of the given association again so that its search content is updated.
		/// </summary>
		/// <param name="contentToContentId">Content to content id.</param>
		public void UpdateSearchContentModifiedData(int contentToContentId)
		{
			ContentToContent contentToContent = GetContentToContent(contentToContentId);
			if (contentToContent.ContentType == ContentType.Article)
			{
				// Only articles linked to a vendor, product, search option, category or site are
				// saved again. The article is reloaded and saved with no change, so that its
				// search content is rebuilt.
				if (contentToContent.AssociatedContentType == ContentType.Vendor || contentToContent.AssociatedContentType == ContentType.Product || contentToContent.AssociatedContentType == ContentType.SearchOption || contentToContent.AssociatedContentType == ContentType.Category || contentToContent.AssociatedContentType == ContentType.Site)
				{
					ArticleService articleService = ServiceFactory.CreateService<ArticleService>();
					Article article = articleService.GetArticle(contentToContent.ContentId);
					articleService.SaveArticle(article);
				}
			}
		}
		#endregion ContentToContentAuto

		#region Search
		/// <summary>
		/// Get the search query results and included columns information using the given query.
		/// </summary>
		/// <param name="query">The source query.</param>
		/// <param name="columns">The columns from the query being returned.</param>
		/// <returns>A collection of result key value pairs</returns>
		public ContentPickerResultInformation GetContentPickerSearchResults(string query, StringCollection columns)
		{
			return DaoFactory.CreateDao<IContentSearchDao>().GetContentPickerSearchResults(query, columns);
		}

		/// <summary>
		/// Get the content picker browse results for the given query
		/// </summary>
		/// <param name="query">Query to get the results</param>
		/// <param name="columns">Colums to be included in the results</param>
		public ContentPickerResultInformation GetContentPickerBrowseResults(string query, StringCollection columns)
		{
			return DaoFactory.CreateDao<IContentSearchDao>().GetContentPickerBrowseResults(query, columns);
		}

		/// <summary>
		/// Get the key value results for the given query to populate the content picker
		/// drop down
		/// </summary>
		/// <param name="query">The source query.</param>
		/// <param name="keyColumn">The column to be used for the KeyText of the dictionary</param>
		/// <param name="valueColumn">The column to be used for the Key value of the dictionary</param>
		public Dictionary<string, string> GetContentPickerDropDownResults(string query, string keyColumn, string valueColumn)
		{
			return DaoFactory.CreateDao<IContentSearchDao>().GetContentPickerDropDownResults(query, keyColumn, valueColumn);
		}
		#endregion Search

		#region ContentRatingCount
		/// <summary>
		/// This method is used to delete the content views for internal ip address
		/// </summary>
		/// <param name="internalIpAddressList">comma seperate internal ip address</param>
		public void DeleteInternalContentViews(string internalIpAddressList)
		{
			DaoFactory.CreateDao<IContentPageViewDao>().DeleteInternalContentPageViews(internalIpAddressList);
		}
		#endregion ContentRatingCount

		#region Content Ratings
		/// <summary>
		/// This method is used to get content rating
		/// </summary>
		/// <param name="siteId">Content site id</param>
		/// <param name="contentType">Content type</param>
		/// <param name="contentId">Content id</param>
		/// <returns>returns the instance of ContentRating entity</returns>
		public ContentRating GetContentRating(int siteId, ContentType contentType, int contentId)
		{
			return DaoFactory.CreateDao<IContentRatingDao>().GetContentRating(siteId, contentType, contentId);
		}

		/// <summary>
		/// This method is used to get the list of content ratings for the given content type and content id list.
		/// </summary>
		/// <param name="siteId">Content site id</param>
		/// <param name="contentType">Content type</param>
		/// <param name="contentIds">List of content ids comma separated</param>
		/// <returns>returns the content rating collection</returns>
		public ContentRatingCollection GetContentRatings(int siteId, ContentType contentType, string contentIds)
		{
			return DaoFactory.CreateDao<IContentRatingDao>().GetContentRatings(siteId, contentType, contentIds);
		}

		/// <summary>
		/// This method is used to get the content rating based on the content rating id.
		/// </summary>
		/// <param name="contentRatingId">Content rating id</param>
		public ContentRating GetContentRatingByContentRatingId(int contentRatingId)
		{
			return DaoFactory.CreateDao<IContentRatingDao>().GetById(contentRatingId);
		}

		/// <summary>
		/// This method is used to save the content rating
		/// </summary>
		public void SaveContentRating(ContentRating contentRating)
		{
			DaoFactory.CreateDao<IContentRatingDao>().Save(contentRating);
		}

		/// <summary>
		/// This method is used to get the product content rating count for a given site id.
		/// </summary>
		/// <param name="siteId">Content site id</param>
		/// <returns>return the product content rating count</returns>
		public int GetProductContentRatingCount(int? siteId)
		{
			return DaoFactory.CreateDao<IContentRatingDao>().GetProductContentRatingCount(siteId);
		}

		/// <summary>
		/// This method is used to get the collection of content rating by content type and content id list
		/// </summary>
		/// <param name="contentIdList">Content id list</param>
		/// <param name="contentTypeId">Content type id</param>
		/// <returns>return the collection of content ratings</returns>
		public ContentRatingCollection GetContentRatingByContentTypeContentIdList(string contentIdList, int contentTypeId)
		{
			return DaoFactory.CreateDao<IContentRatingDao>().GetContentRatingByContentTypeContentIdList(contentIdList, contentTypeId);
		}

		/// <summary>
		/// This method is used to delete content ratings without content ids.
		/// </summary>
		/// <param name="contentType">Content type</param>
		/// <param name="contentIds">Content id list comma separated</param>
		/// <param name="siteId">Content site id</param>
		public void DeleteContentRatingsWithoutContentIds(ContentType contentType, string contentIds, int? siteId)
		{
			DaoFactory.CreateDao<IContentRatingDao>().DeleteContentRatingsWithoutContentIds(contentType, contentIds, siteId);
		}

		/// <summary>
		/// This method is used to delete content ratings by content site id
		/// </summary>
		/// <param name="siteId">Content site id</param>
		public void DeleteContentRatingsBySiteId(int siteId)
		{
			DaoFactory.CreateDao<IContentRatingDao>().DeleteContentRatingsBySiteId(siteId);
		}

		#endregion Content Ratings

		#region Product Data

		/// <summary>
		/// Method to return the system meta tags based on the content passed.
		/// </summary>
		/// <param name="productId">mentions the product id</param>
		/// <param name="categoryId">mentions the category id</param>
		/// <param name="pageId">Content page id is used to get the metadata based on the pageid.</param>
		/// <returns>returns the content metadata object along with the meta tags.</returns>
		public ContentMetadata GetProductMetadata(int productId, int categoryId, int pageId)
		{
			ContentMetadata contentMetadata = null;
			ProductService productService = ServiceFactory.CreateService<ProductService>();

            if (productId > 0)
            {
                // The product record is loaded with content type id 2 and passed through the page
                // filter, so NoIndex may already have been cleared for this page.
                contentMetadata = GetContentMetadata(2, productId, pageId);
            }

            // The category is consulted only when a category id is given and the product either
            // has no metadata or has a blank NoIndex. A product's own NoIndex always takes
            // precedence.
            if ((categoryId > 0 && contentMetadata != null && string.IsNullOrWhiteSpace(contentMetadata.NoIndex)) || (categoryId > 0 && contentMetadata == null))
            {
                ContentMetadata categoryContentMetadata = GetContentMetadata(1, categoryId, pageId);
                // Only a non-blank category NoIndex is copied. A blank one leaves the product
                // value as it is.
                if (categoryContentMetadata != null && !string.IsNullOrWhiteSpace(categoryContentMetadata.NoIndex))
                {
                    if (contentMetadata == null)
                    {
                        // A new, otherwise empty metadata object is created just to carry the
                        // category NoIndex.
                        contentMetadata = new ContentMetadata();
                    }
                    contentMetadata.NoIndex = categoryContentMetadata.NoIndex;
                }
            }

			// The SEO tag description needs both ids. When it is not blank, it replaces any
			// description from the stored metadata.
			if (productId > 0 && categoryId > 0)
			{
				string productContentMetadata = productService.GetProductSeoTagContent(productId, categoryId);
				if (!string.IsNullOrWhiteSpace(productContentMetadata))
				{
					if (contentMetadata == null)
					{
						contentMetadata = new ContentMetadata();
					}
					contentMetadata.Description = productContentMetadata;
				}
			}

            // May be null when neither id gives any metadata or SEO text.
            return contentMetadata;
		}

		/// <summary>
		/// This method gets the product's meta description with catalog number based on the includecatNumInSeoTag parameter at the category level.
		/// </summary>
		/// <param name="productId">The product id for which the meta description (with cat number) has to be obtained.</param>
		/// <param name="categoryId">The category id for which the value of includecatNumInSeoTag has to be retrieved.</param>
		/// <returns>returns the product meta description with the catalog number.</returns>
		public string GetProductMetaDescriptionWithCatalogNumber(int productId, int categoryId)
		{
			string metaDescription = string.Empty;
			CategoryParameter categoryParameter = ServiceFactory.CreateService<CategoryService>().GetCategoryParameter(categoryId, ParameterType.IncludeCatalogNumberInSeoTags);

			// The parameter is split on commas without trimming or ignoring case.
			// "A,IncludeInTitleAndDesc" matches, but "A, IncludeInTitleAndDesc" with a space does
			// not.
			if (categoryParameter != null && !string.IsNullOrEmpty(categoryParameter.ParameterValue) && ((categoryParameter.ParameterValue.Split(',')).Contains("IncludeInTitleAndDesc")))
			{
				IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
				IVendorDao vendorDao = DaoFactory.CreateDao<IVendorDao>();
				Product product = productDao.GetById(productId);

                if (product != null)
                {
                    string catNum = string.Empty;
                    string vendorName = string.Empty;
                    // Only the first vendor returned for the product is used.
                    Vendor vendor = vendorDao.GetVendorsByProductId(productId).FirstOrDefault();

                    if (vendor != null)
                    {
                        vendorName = vendor.Name;
                    }

                    // The catalogue number is wrapped in brackets and added straight after the
                    // name, with no space. A blank number adds nothing.
                    if (!string.IsNullOrWhiteSpace(product.CatalogNumber))
                    {
                        catNum = string.Format(CultureInfo.InvariantCulture, "({0})", product.CatalogNumber);
                    }
                    // [ProductName] ([CatalogNumber]) from [SupplierName]
                    metaDescription = string.Format(CultureInfo.InvariantCulture, "{0}{1} from {2}", product.Name, catNum, vendorName);
                }
			}

			return metaDescription;
		}

		#endregion Product Data

		#region ContentParameter

		/// <summary>
		/// Saves a content parameter
		/// </summary>
		/// <param name="contentParameter">Instance of ContentParameter entity</param>
		public void SaveContentParameter(ContentParameter contentParameter)
		{
			DaoFactory.CreateDao<IContentParameterDao>().Save(contentParameter);
		}

		/// <summary>
		/// This method delete the content parameter based on the content parameter id.
		/// </summary>
		/// <param name="contentParameterId">content parameter id</param>
		public void DeleteContentParameterById(int contentParameterId)
		{
			DaoFactory.CreateDao<IContentParameterDao>().DeleteById(contentParameterId);
		}

		/// <summary>
		/// This method returns the content parameter based on the given content parameter id.
		/// </summary>
		/// <param name="contentParameterId">content parameter id.</param>
		/// <returns>returns the content parameter entity</returns>
		public ContentParameter GetContentParameterById(int contentParameterId)
		{
			return DaoFactory.CreateDao<IContentParameterDao>().GetById(contentParameterId);
		}

		/// <summary>
		/// This method is used to get the content parameters based on the given content type and content id.
		/// </summary>
		/// <param name="contentType">content type</param>
		/// <param name="contentId">content id</param>
		/// <returns>returns the content parameter collection</returns>
		public ContentParameterCollection GetContentParameterByContentTypeContentId(ContentType contentType, int contentId)
		{
			return DaoFactory.CreateDao<IContentParameterDao>().GetContentParametersByContentIdContentType(contentType, contentId);
		}

		/// <summary>
		/// This method is used to get the content parameter for the specified content type, content id and content parameter type.
		/// </summary>
		/// <param name="contentType">content type</param>
		/// <param name="contentId">content id</param>
		/// <param name="contentParameterType">content parameter type</param>
		/// <returns>return the instance of ContentParameter entity</returns>
		public ContentParameter GetContentParameterByContentIdParameterType(ContentType contentType, int contentId, string contentParameterType)
		{
			return DaoFactory.CreateDao<IContentParameterDao>().GetContentParameterByContentTypeContentIdParameterType(contentType, contentId, contentParameterType);
		}

		/// <summary>
		/// This method is used to get the content parameters based on the given content type, content parameter type and content ids.
		/// </summary>
		/// <param name="contentType">content type</param>
		/// <param name="contentParameterType">content parameter type</param>
		/// <param name="contentIds">content id</param>
		/// <returns>returns the content parameter collection</returns>
		public ContentParameterCollection GetContentParametersByContentTypeParameterTypeContentIds(ContentType contentType, string contentParameterType, string contentIds)
		{
			return DaoFactory.CreateDao<IContentParameterDao>().GetContentParametersByContentTypeParameterTypeContentIds(contentType, contentParameterType, contentIds);
		}

		#endregion ContentParameter

		#region Methods used by windows service to put the data in content summary table.

		/// <summary>
		/// This method returns the first and the last content page view id of the records calculated based on the content server time.
		/// </summary>
		/// <param name="siteId">Site id of the records.</param>
		/// <param name="startDate">The upper bound for resulting page views.</param>
		/// <param name="endDate">The lower bound for the resulting page views.</param>
		/// <returns>returns the minimum and maximum content page view id</returns>
		public Tuple<int, int> GetContentPageViewBoundries(int siteId, DateTime startDate, DateTime endDate)
		{
			return DaoFactory.CreateDao<IContentPageViewDao>().GetContentPageViewBoundries(siteId, startDate, endDate);
		}

		/// <summary>
		/// This method returns the collection of ContentPageViewCount
		/// </summary>
		/// <param name="siteId">Site id of the content view records being queried</param>
		/// <param name="minContentPageViewId">The minimum content page view id of the range being queried</param>
		/// <param name="maxContentPageViewId">The maximum content page view id of the range being queried</param>
		/// <param name="batchSize">Batchsize of the query</param>
		/// <returns>returns the collection of content view count</returns>
		public ContentPageViewCountCollection GetContentPageViewCount(int siteId, int minContentPageViewId, int maxContentPageViewId, int batchSize)
		{
			return DaoFactory.CreateDao<IContentPageViewDao>().GetContentPageViewCount(siteId, minContentPageViewId, maxContentPageViewId, batchSize);
		}

		/// <summary>
		/// This method is used save the content view summary
		/// </summary>
		/// <param name="siteId">Site id of the content page view</param>
		/// <param name="minContentPageViewId">The minimum content page view id of the range being summarized</param>
		/// <param name="maxContentPageViewId">The maximum content page view id of the range being summarized</param>
		/// <param name="summaryType">Summary type of the content page view</param>
		/// <param name="batchSize">Batchsize of the query</param>
		/// <returns>Returns the batch ending content page view id</returns>
		public int UpdateContentViewSummaryList(int siteId, int minContentPageViewId, int maxContentPageViewId, ContentPageViewSummaryType summaryType, int batchSize)
		{
			return DaoFactory.CreateDao<IContentPageViewSummaryDao>().UpdateContentViewSummaryList(siteId, minContentPageViewId, maxContentPageViewId, summaryType, batchSize);
		}

		/// <summary>
		/// This method is update the content page view summary for all time summary type
		/// </summary>
		/// <param name="siteId">Site id of the content page view</param>
		/// <param name="minContentPageViewId">The minimum content page view id of the range being summarized</param>
		/// <param name="maxContentPageViewId">The maximum content page view id of the range being summarized</param>
		/// <param name="batchSize">Batch size of the query</param>
		/// <returns>returns the batch ending content page view id</returns>
		public int UpdateAllTimeContentViewSummaryList(int siteId, int minContentPageViewId, int maxContentPageViewId, int batchSize)
		{
			return DaoFactory.CreateDao<IContentPageViewSummaryDao>().UpdateAllTimeContentViewSummaryList(siteId, minContentPageViewId, maxContentPageViewId, batchSize);
		}

		/// <summary>
		/// This method returns the last updated content view summary
		/// </summary>
		/// <param name="siteId">Site id of the content page view</param>
		/// <param name="summaryType">Summary type of the content page view</param>
		/// <returns>returns the last updated content view summary</returns>
		public ContentPageViewSummary GetLastUpdatedContentViewSummary(int siteId, ContentPageViewSummaryType summaryType)
		{
			return DaoFactory.CreateDao<IContentPageViewSummaryDao>().GetLastUpdatedContentViewSummary(siteId, summaryType);
		}	

		#endregion Methods used by windows service to put the data in content summary table.

		#region Methods for Site Reset

		/// <summary>
		/// Deletes the site's content (custom) fields: the option and field mappings go before the
		/// options, and the options before the fields.
		/// </summary>
		/// <param name="siteId">Site id</param>
		public void DeleteContentFormFields(int siteId)
		{
			DaoFactory.CreateDao<IFieldOptionToFieldOptionDao>().DeleteFieldOptionMappingsBySite(siteId);
			DaoFactory.CreateDao<IFieldToFieldDao>().DeleteFieldMappingsBySite(siteId);
			DaoFactory.CreateDao<IFieldOptionDao>().DeleteFieldOptionListBySiteId(siteId);
			DaoFactory.CreateDao<IFieldDao>().DeleteFieldListBySiteId(siteId);
		}

		/// <summary>
		/// Deletes the lead forms that the site's content shows.
		/// </summary>
		/// <param name="siteId">Site id</param>
		public void DeleteContentApplicationLeadForms(int siteId)
		{
			DaoFactory.CreateDao<ILeadFormDao>().DeleteLeadFormListBySiteId(siteId);
		}

		/// <summary>
		/// Deletes the forms attached to the site's content.
		/// </summary>
		/// <param name="siteId">Site id</param>
		public void DeleteContentForms(int siteId)
		{
			DaoFactory.CreateDao<IFormDao>().DeleteForms(siteId);
		}

		/// <summary>
		/// Deletes the site's syndicated links: the automatic content to content links, which may
		/// point to content of other sites.
		/// </summary>
		/// <param name="siteId">Site id</param>
		public void DeleteSyndications(int siteId)
		{
			DaoFactory.CreateDao<IContentToContentAutoDao>().DeleteContentToContentAutoBySiteId(siteId);
		}

		/// <summary>
		/// Deletes what the site holds on its content items: the ratings and the metadata.
		/// </summary>
		/// <param name="siteId">Site id</param>
		public void ResetContents(int siteId)
		{
			DeleteContentRatingsBySiteId(siteId);
			DeleteContentMetadata(siteId);
		}

		/// <summary>
		/// Deletes the page history of the site: the earlier (legacy) urls of its pages and content,
		/// which redirect to the current ones.
		/// </summary>
		/// <param name="siteId">Site id</param>
		public void DeletePageHistory(int siteId)
		{
			DaoFactory.CreateDao<ILegacyFixedUrlDao>().DeleteLegacyFixedUrlListBySiteId(siteId);
		}

		/// <summary>
		/// Deletes the site's own short (vanity) urls.
		/// </summary>
		/// <param name="siteId">Site id</param>
		public void DeletePrivateUrls(int siteId)
		{
			DaoFactory.CreateDao<IVanityUrlDao>().DeleteVanityUrlBySiteId(siteId);
		}

		#endregion Methods for Site Reset
	}
}
