/*
 * Reads a product's URLs, deletes them by site id, restores one URL record, and updates
 * content-modified flags.
 */
using System;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	public interface IProductUrlDao : IDao<Entities.ProductUrl>
	{
		MelraDex.Core.Data.Collections.ProductUrlCollection GetProductUrls(int productId);

		void DeleteProductToUrl(int siteId);
		void UpdateProductContentModified(DateTime? taskLastRunDate);
		void RestoreProductUrl(Entities.ProductUrl productUrl);
	}
}
