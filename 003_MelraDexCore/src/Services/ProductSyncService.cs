/*
 * Restores one product from a restore DTO into the relational tables inside a single
 * TransactionScope. The product row is written first, then each group of related rows through its
 * own DAO, then the archived record is removed and the content-modified flag is written. For
 * groups with child rows (multimedia items, vendors with prices, content links), the parent's old
 * Id is used to pick its children before the Id is reset to 0 and saved. The Id read back after
 * Save becomes the children's parent key. An exception at any step skips scope.Complete, so the
 * transaction is not committed.
 */
using System.Transactions;
using System.Linq;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Dto.Sync.ProductSync;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Data.Entities.Settings;
using MelraDex.Core.Services.Interfaces;
using System.Collections.Generic;

namespace MelraDex.Core.Services
{
	public class ProductSyncService : ServiceBase, IProductSyncService
	{
		/// <summary>
		/// A caller passing true for productContentModifiedStatus keeps it; when false it is
		/// recomputed from the product's visibility after restore.
		/// </summary>
		public void SaveProduct(ProductRestoreEntityDto productEntityDto, bool productContentModifiedStatus = false)
		{
			using (TransactionScope scope = new TransactionScope())
			{
				// Must run first: it throws if the product already exists, and it changes Hidden,
				// ShowInMatrix and ShowDetailPage on the same Product object that the flag
				// computation below reads.
				var productEnabled = this.RestoreProduct(productEntityDto.Product);
				this.RestoreRelatedEntitiesOfProduct<Citation, ICitationDao>(productEntityDto.Citation);
				this.RestoreRelatedEntitiesOfProduct<ProductCompressionGroupToProduct, IProductCompressionGroupToProductDao>(productEntityDto.ProductCompressionGroupToProduct);
				this.RestoreProductDisplayStatuses(productEntityDto.ProductDisplayStatus);
				this.RestoreProductMultiMediaItems(productEntityDto.ProductMultimediaItem, productEntityDto.ProductMultimediaItemSetting);
				this.RestoreRelatedEntitiesOfProduct<ProductParameter, IProductParameterDao>(productEntityDto.ProductParameter);
				this.RestoreRelatedEntitiesOfProduct<ProductCategory, IProductCategoryDao>(productEntityDto.ProductToCategory);
				this.RestoreProductUrl(productEntityDto.ProductToUrl);
				this.RestoreProductToVendor(productEntityDto.ProductToVendor, productEntityDto.ProductToVendorToPrice);
				this.RestoreActionUrl(productEntityDto.ActionUrl);
				this.RestoreRelatedEntitiesOfProduct<Specification, ISpecificationDao>(productEntityDto.Specification);
				this.RestoreRelatedEntitiesOfProduct<ProductSearchOption, IProductSearchOptionDao>(productEntityDto.ProductToSearchOption);
				this.RestoreContentToContent(productEntityDto.ContentToContent, productEntityDto.ContentToContentSetting);
				this.RestoreRelatedEntitiesOfProduct<ContentLocation, IContentLocationDao>(productEntityDto.ContentLocation);
				this.RestoreRelatedEntitiesOfProduct<ActionContent, IActionContentDao>(productEntityDto.ActionContent);
				// Runs after RestoreProduct, which reads this same archived record to decide the
				// enabled and hidden state.
				ServiceFactory.CreateService<ArchivedProductService>().RemoveArchivedProduct(productEntityDto.Product.Id);

				var productDao = DaoFactory.CreateDao<IProductDao>();
				if (!productContentModifiedStatus)
				{
					// Example: if the archived record says RestoreHidden, RestoreProduct sets
					// Hidden true and both Show flags false, so this evaluates to true; a visible
					// product with ShowInMatrix true gives false.
					productContentModifiedStatus =
						productEntityDto.Product.Hidden &&
						!productEntityDto.Product.ShowInMatrix &&
						!productEntityDto.Product.ShowDetailPage;
				}
				productDao.UpdateProductContentModifiedStatus(productEntityDto.Product.Id.ToString(), productContentModifiedStatus);
				
				// Only reached when every step above returned without throwing.
				scope.Complete();
			}
		}

		private bool RestoreProduct(Product product)
		{
			var productDao = DaoFactory.CreateDao<IProductDao>();
			// A product already present aborts the whole restore before any row is written.
			if (productDao.GetById(product.Id) != null) { throw new System.Exception("Product Exists in the Product Table."); }
			product.SearchContentModified = true;
			bool hidden;
			// Enabled is the inverse of the archived RestoreDisabled value, and hidden receives
			// RestoreHidden.
			product.Enabled = !this.RestoreProductAsDisabled(product.Id, out hidden);

			//if hidden is true, set hidden on disabled product.
			if (hidden)
			{
				product.Hidden = true;
				product.ShowInMatrix = false;
				product.ShowDetailPage = false;
			}

			productDao.RestoreProductFromMongo(product);

			return product.Enabled;
		}

		private void RestoreProductUrl(IEnumerable<ProductUrl> productUrls)
		{
			var productUrlDao = DaoFactory.CreateDao<IProductUrlDao>();
			foreach (var productUrl in productUrls)
			{
				// URLs with Id 0 are skipped; the rest are passed with their existing Id.
				if (productUrl.Id != 0)
				{
					productUrlDao.RestoreProductUrl(productUrl);
				}
			}
		}

		private void RestoreProductDisplayStatuses(IEnumerable<ProductDisplayStatus> productDisplayStatuses)
		{
			var productDisplayStatusDao = DaoFactory.CreateDao<IProductDisplayStatusDao>();
			foreach (var productDisplayStatus in productDisplayStatuses)
			{
				productDisplayStatusDao.RestoreProductDisaplayStatus(productDisplayStatus);
			}
		}

		private void RestoreActionUrl(IEnumerable<ActionUrl> actionUrls)
		{
			var actionUrlDao = DaoFactory.CreateDao<IActionUrlDao>();
			foreach (var actionUrl in actionUrls)
			{
				if (actionUrl.Id != 0)
				{
					actionUrlDao.RestoreActionUrl(actionUrl);
				}
			}
		}

		private void RestoreProductMultiMediaItems(IEnumerable<ProductMultimediaItem> productMultimediaItems, IEnumerable<ProductMultimediaItemSetting> productMultimediaItemSettings)
		{
			var productMultimediaItemDao = DaoFactory.CreateDao<IProductMultimediaItemDao>();
			var productMultimediaItemSettingDao = DaoFactory.CreateDao<IProductMultimediaItemSettingDao>();
			foreach (var multimediaItem in productMultimediaItems)
			{
				// Settings must be selected before the Id reset on the next line, since they still
				// reference the old item Id. Example: item 42's settings are captured, the item is
				// saved and receives a new Id such as 310, and each setting is repointed to 310.
				var multimediaItemSettings = productMultimediaItemSettings.Where(i => i.MultimediaItemId == multimediaItem.Id).ToList();
				multimediaItem.Id = 0;
				productMultimediaItemDao.Save(multimediaItem);
				foreach (var productMultimediaItemSetting in multimediaItemSettings)
				{
					productMultimediaItemSetting.MultimediaItemId = multimediaItem.Id;
					productMultimediaItemSettingDao.Save(productMultimediaItemSetting);
				}
			}
		}

		private void RestoreProductToVendor(IEnumerable<ProductVendor> productVendors, IEnumerable<ProductVendorPrice> productVendorPrices)
		{
			var productVendorDao = DaoFactory.CreateDao<IProductVendorDao>();
			var productVendorPriceDao = DaoFactory.CreateDao<IProductVendorPriceDao>();
			foreach (var productVendor in productVendors)
			{
				var prices = productVendorPrices.Where(i => i.ProductVendorId == productVendor.Id).ToList();
				productVendor.Id = 0;
				productVendorDao.Save(productVendor);
				foreach (var productVendorPrice in prices)
				{
					// Prices with Id 0 are skipped; the others keep their own Id but take the
					// vendor's newly saved Id.
					if (productVendorPrice.Id != 0)
					{
						productVendorPrice.ProductVendorId = productVendor.Id;
						productVendorPriceDao.RestoreProductVendorPrice(productVendorPrice);
					}
				}
			}
		}

		/// <summary>
		/// Same re-keying pattern as the multimedia restore, with two child groups (settings and
		/// legacy URLs) both captured by the old FixedUrl Id before the reset.
		/// </summary>
		private void RestoreFixedUrl(IEnumerable<FixedUrl> fixedUrls, IEnumerable<FixedUrlSetting> fixedUrlSettings, IEnumerable<LegacyFixedUrl> legacyFixedUrls)
		{
			var fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
			var fixedUrlSettingDao = DaoFactory.CreateDao<IFixedUrlSettingDao>();
			var legacyFixedUrlDao = DaoFactory.CreateDao<ILegacyFixedUrlDao>();

			foreach (var url in fixedUrls)
			{
				var settings = fixedUrlSettings.Where(i => i.FixedUrlId == url.Id).ToList();
				var legacyUrls = legacyFixedUrls.Where(i => i.FixedUrlId == url.Id).ToList();
				url.Id = 0;
				fixedUrlDao.Save(url);
				foreach (var setting in settings)
				{
					setting.FixedUrlId = url.Id;
					fixedUrlSettingDao.Save(setting);
				}
				foreach (var legacyUrl in legacyUrls)
				{
					legacyUrl.FixedUrlId = url.Id;
					legacyFixedUrlDao.Save(legacyUrl);
				}
			}
		}

		private void RestoreContentToContent(IEnumerable<ContentToContent> contentToContents, IEnumerable<ContentToContentSetting> contentToContentSettings)
		{
			var contentToContentDao = DaoFactory.CreateDao<IContentToContentDao>();
			var contentToContentSettingDao = DaoFactory.CreateDao<IContentToContentSettingDao>();
			foreach (var content in contentToContents)
			{
				// Settings are captured by the old link Id before the reset. After
				// RestoreContentToContent, content.Id supplies the new parent key.
				var settings = contentToContentSettings.Where(i => i.ContentToContentId == content.Id).ToList();
				content.Id = 0;
				contentToContentDao.RestoreContentToContent(content);
				foreach (var setting in settings)
				{
					setting.ContentToContentId = content.Id;
					contentToContentSettingDao.Save(setting);
				}
			}
		}

		/// <summary>
		/// Saves each entity as given, with no Id reset, through a DAO of type T2. A null
		/// collection writes nothing.
		/// </summary>
		private void RestoreRelatedEntitiesOfProduct<T1, T2>(IEnumerable<T1> entities)
			where T1 : EntityBase, new()
			where T2 : IDao<T1>
		{
			if (entities != null)
			{
				T2 dao = DaoFactory.CreateDao<T2>();
				foreach (T1 entity in entities)
				{
					dao.Save(entity);
				}
			}
		}

		/// <summary>
		/// Looks up the archived record by product Id. The out parameter reports its RestoreHidden
		/// value, and the return value is its RestoreDisabled value.
		/// </summary>
		private bool RestoreProductAsDisabled(int productId, out bool isRestoreHidden)
		{
			var service = ServiceFactory.CreateService<ArchivedProductService>();
			var result = service.GetArchivedProductByProductId(productId);
			isRestoreHidden = result.RestoreHidden;
			return result.RestoreDisabled;
		}

	}
}
