/*
 * Reads display status records per product or per site, deletes those of one product, restores a
 * single record, and updates content-modified flags from a task's last run date.
 */
using System;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	public interface IProductDisplayStatusDao : IDao<Entities.ProductDisplayStatus>
	{
		Collections.ProductDisplayStatusCollection GetProductDisplayStatusListByProductId(int productId);

		Collections.ProductDisplayStatusCollection GetProductDisplayStatusListBySiteId(int siteId);

		void DeleteProductDisplayStatusByProductId(int productId);
		void UpdateProductContentModified(DateTime? taskLastRunDate);
		void RestoreProductDisaplayStatus(Entities.ProductDisplayStatus productDispalyStatus);
	}
}
