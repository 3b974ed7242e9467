/*
 * Moves products between the live catalogue and the archive tables, using DAOs obtained from
 * DaoFactory on each call. Most methods pass their arguments straight to a single DAO.
 * ReArchiveProducts is the exception: it combines vendor, category and specification lookups from
 * ProductService and CategoryService into a new ArchivedProduct. It then saves that product with
 * its category and seller links and removes the live product, one transaction per product. The
 * link-saving methods take the archived product's Id, so the archived product must be saved before
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dto.Sync.ProductSync;
using MelraDex.Core.Services.Interfaces;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// This service is responsible for managing archived products.
    /// </summary>

    public class ArchivedProductService : ServiceBase, IArchivedProductService
    {
        /// <summary>
        /// Inserts an <see cref="ArchivedProduct"/> into the database.
        /// </summary>
        /// <param name="archivedProduct">The <see cref="ArchivedProduct"/> that represents an archived product.</param>
        public void SaveArchivedProduct(ArchivedProduct archivedProduct)
        {
            // Saves the entity as given; ReArchiveProducts reads archivedProduct.Id after this
            // call to key the category and vendor links.
            DaoFactory.CreateDao<IArchivedProductDao>().Save(archivedProduct);
        }

        /// <summary>
        /// The specification type that ReArchiveProducts looks up to fill ArchivedProduct.Quantity;
        /// because it is a public mutable field, changing it on an instance changes which
        /// specification is copied.
        /// </summary>
        public string SpecificationType = "Quantity";

        /// <summary>
        /// Get all <see cref="ArchivedProduct"/> by given criteria.
        /// </summary>
        /// <param name="vendorId">supplier id of product</param>
        /// <param name="catalogNumber">catalog number of a product</param>
        /// <param name="productName">name of product</param>
        /// <param name="productId">id of product</param>
        /// <param name="categoryId">id of category</param>
        /// <param name="startIndex">the index that holds the first item of the page</param>
        /// <param name="endIndex">the index that holds the last item of the page</param>
        /// <param name="siteId">id of site</param>
        public ArchivedProductCollection GetArchivedProducts(int vendorId, string catalogNumber, string productName, int productId, int categoryId, int startIndex, int endIndex, int siteId)
        {
            // All filters and both page bounds go to the DAO unchanged, so how zero ids, null
            // strings or the index range are treated is decided there.
            return DaoFactory.CreateDao<IArchivedProductDao>().GetArchivedProducts(vendorId, catalogNumber, productName, productId, categoryId, startIndex, endIndex, siteId);
        }

        /// <summary>
        /// Get a <see cref="ArchivedProduct"/> object by given id.
        /// </summary>
        /// <param name="id">the id of the retrieved archived product.</param>
        /// <returns>An instance of <see cref="ArchivedProduct"/> object.</returns>
        public ArchivedProduct GetArchivedProduct(int id)
        {
            return DaoFactory.CreateDao<IArchivedProductDao>().GetById(id);
        }

        /// <summary>
        /// Each category of the product becomes one ArchivedProductCategory row keyed by
        /// archivedProductId, copying only CategoryId; an empty collection saves nothing, and
        /// repeated category ids are saved as separate rows.
        /// </summary>
        public void SaveArchivedProductCategories(ProductCategoryCollection productCategories, int archivedProductId)
        {
            var archivedProductCategoryDao = DaoFactory
                .CreateDao<IArchivedProductCategoryDao>();

            foreach (ProductCategory productCategory in productCategories)
            {
                var archivedProductCategory = new ArchivedProductCategory
                {
                    ArchivedProductId = archivedProductId,
                    CategoryId = productCategory.CategoryId
                };

                archivedProductCategoryDao.Save(archivedProductCategory);
            }
        }

        /// <summary>
        /// The batch size is passed through; which products qualify and how many come back is
        /// decided by the DAO.
        /// </summary>
        public List<int> GetProductIdsToBeRestored(int batchSize)
        {
            return DaoFactory.CreateDao<IArchivedProductDao>().GetProductIdsToBeRestored(batchSize);
        }

        public void RemoveArchivedProduct(int productId)
        {
            DaoFactory.CreateDao<IArchivedProductDao>().RemoveArchivedProduct(productId);
        }

        /// <summary>
        /// The ids arrive as one string rather than a list, so any splitting of it happens in the
        /// DAO.
        /// </summary>
        public void ChangeStatusOfFailedProducts(string productIds, bool isErrorStatus)
        {
            DaoFactory.CreateDao<IArchivedProductDao>().ChangeStatusOfFailedProducts(productIds, isErrorStatus);
        }

        /// <summary>
        /// Each DTO's live product becomes an archive entry: seller vendors are kept for the
        /// archive link table, the manufacturer's VendorId becomes ArchivedProduct.VendorId, and
        /// IsRestore and IsRestoreError are both set. Each product runs in its own
        /// TransactionScope, so if one throws, products already processed stay committed and later
        /// ones in the list are not reached.
        /// </summary>
        public void ReArchiveProducts(List<ProductSyncDto> reArchivingProductDtos)
        {
            var productService = ServiceFactory.CreateService<ProductService>();
            var categoryService = ServiceFactory.CreateService<CategoryService>();

            foreach (ProductSyncDto item in reArchivingProductDtos)
            {
                // Stays 0, and the seller list stays empty, when the product has no vendor rows.
                var vendorStatusId = 0;
                var productVendorCollection = productService.GetProductVendorsByProductId(item.ProductId);
                var supplierProductVendorCollection = new List<ProductVendor>();

                if (productVendorCollection.Any())
                {
                    supplierProductVendorCollection = productVendorCollection.Where(x => x.IsSeller).ToList();
                    vendorStatusId = productVendorCollection.First(x => x.IsManufacturer).VendorId;
                }

                ProductCategoryCollection productCategoryCollection = categoryService.GetProductCategoriesForProduct(item.ProductId);
                // Only the first specification of type SpecificationType for this product and site
                // is used, and Quantity takes its SpecificationValue.
                var specificaitonCollection = productService.GetSpecificationsBySpecificationType(item.ProductId.ToString(), SpecificationType, item.SiteId);
                var itemSpecification = specificaitonCollection.FirstOrDefault();
                var quantity = itemSpecification.Value?.SpecificationValue;
                var archivedProduct = new ArchivedProduct
                {
                    CatalogNumber = item.CatalogNumber,
                    IsRestore = true,
                    ProductId = item.ProductId,
                    ProductName = item.ProductName,
                    SiteId = item.SiteId,
                    VendorId = vendorStatusId,
                    IsRestoreError = true,
                    Quantity = quantity
                };

                // The archive save, the link saves and the removal of the live product commit
                // together; if any throws, Complete is skipped and disposing the scope rolls all
                // of them back.
                using (TransactionScope transaction = new TransactionScope())
                {
                    SaveArchivedProduct(archivedProduct);
                    // Must follow SaveArchivedProduct, because the links are keyed by
                    // archivedProduct.Id as that save leaves it.
                    SaveArchivedProductCategories(productCategoryCollection, archivedProduct.Id);
                    SaveArchivedProductVendors(supplierProductVendorCollection, archivedProduct.Id);
                    productService.RemoveArchivedProductandRelations(item.ProductId);
                    transaction.Complete();
                }
            }
        }

        public ArchivedProduct GetArchivedProductByProductId(int productId)
        {
            return DaoFactory.CreateDao<IArchivedProductDao>().GetArchivedProductByProductId(productId);
        }

        /// <summary>
        /// Works like SaveArchivedProductCategories, creating one ArchivedProductVendor per entry
        /// and copying only VendorId; ReArchiveProducts passes only seller vendors here, and an
        /// empty list saves nothing.
        /// </summary>
        public void SaveArchivedProductVendors(List<ProductVendor> productVendors, int archivedProductId)
        {
            var archivedProductVendorDao = DaoFactory
               .CreateDao<IArchivedProductVendorDao>();

            foreach (var productVendor in productVendors)
            {
                var archivedProductVendor = new ArchivedProductVendor
                {
                    ArchivedProductId = archivedProductId,
                    VendorId = productVendor.VendorId
                };

                archivedProductVendorDao.Save(archivedProductVendor);
            }
        }
    }
}
