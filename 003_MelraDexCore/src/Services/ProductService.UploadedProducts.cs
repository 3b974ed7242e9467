/*
 * Stages spreadsheet product rows, then turns a staged batch into live products, models, vendor
 * links, categories, specifications and compression groups; it also offers thin readers over the
 * staged data. SaveUploadedProductInformation writes each row, with its categories and
 * specifications, into staging inside one transaction, and turns row-number child references into
 * staged ids. SaveUploadedProductByBatchId reads a batch back and processes each staged row in its
 * own transaction. For each row it either creates or reuses a live product or adds a model, and
 * the private Get...Information helpers build the linked records and delete the staged rows they
 * use up. Vendor, category and specification-type lookups are shared across the rows of one batch,
 * and rows run in collection order, so parent ids rewritten on earlier rows reach later ones.
 */
using System;
using System.Collections;
using System.Linq;
using System.Transactions;
using System.Globalization;
using System.Collections.Generic;
using MelraDex.Messaging;
using MelraDex.Core.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections.ParameterCollections;

namespace MelraDex.Core.Services
{
	public partial class ProductService : ServiceBase, IProductService
	{
		/// <summary>
		/// Writes every row inside one TransactionScope, so any exception, such as a bad child
		/// number, rolls back the whole upload. Rows are numbered from 2, and row n is element n -
		/// 2 of the collection; ChildProductOnExcel holds such row numbers. Example: row 2 lists
		/// "4,5". Row 2 is saved (say id 10), rows 4 and 5 are saved at once (ids 11 and 12), and
		/// row 2 is saved again with "11,12". When the loop later reaches rows 4 and 5, they are
		/// not saved again.
		/// </summary>
		public void SaveUploadedProductInformation(UploadedProductInformationCollection uploadProductInformationCollection)
		{
			UploadProduct uploadProduct = null;

			// Maps a row number to the staged id returned by SaveUploadProduct; a row found here
			// was already saved, either as an earlier child or in its own turn.
			Hashtable excelReferenceIdTable = new Hashtable();
			int startId = 2;
			// Holds the id of the last non-Model row handled, so a Model row without a parent
			// attaches to the product row above it.
			int uploadedProductId = 0;

			using (TransactionScope scope = new TransactionScope())
			{
				foreach (UploadedProductInformation uploadProductInformation in uploadProductInformationCollection)
				{
					if (excelReferenceIdTable.ContainsKey(startId))
					{
						// An already saved row is not saved again, but its id becomes the current
						// parent for the Model rows that follow, and its categories and
						// specifications are still written below.
						uploadedProductId = (int)excelReferenceIdTable[startId];
						uploadProduct = uploadProductInformation.UploadProduct;
					}
					else
					{
						uploadProduct = uploadProductInformation.UploadProduct;
						if ((ProductType)uploadProduct.ProductType == ProductType.Model)
						{
							// A Model row with no parent takes uploadedProductId and is flagged
							// temporary; if no product row came before it, that id is still 0.
							if (uploadProduct.UploadedParentProductId == 0)
							{
								uploadProduct.UploadedParentProductId = uploadedProductId;
								uploadProduct.IsTempParentProductId = true;
							}

							// Model rows are saved without entering excelReferenceIdTable and
							// without changing uploadedProductId.
							this.SaveUploadProduct(uploadProduct);
						}
						else
						{
							uploadedProductId = this.SaveUploadProduct(uploadProduct);
							excelReferenceIdTable.Add(startId, uploadedProductId);
						}
					}

					// Each child row number is replaced by the staged id of that row, and a row
					// that has not come up yet is saved first.
					if (!String.IsNullOrEmpty((uploadProduct.ChildProductOnExcel)))
					{
						string[] childProductArray = uploadProduct.ChildProductOnExcel.Split(',');

						string childProduct = String.Empty;
						int childProductSerialNo = 0;
						foreach (string productArray in childProductArray)
						{
							// Int32.Parse throws on an empty entry or non-numeric text, which ends
							// the scope without Complete and discards the whole upload.
							childProductSerialNo = Int32.Parse(productArray, CultureInfo.InvariantCulture);

							if (excelReferenceIdTable.ContainsKey(childProductSerialNo))
							{
								if (String.IsNullOrEmpty(childProduct))
								{
									childProduct = excelReferenceIdTable[childProductSerialNo].ToString();
								}
								else
								{
									childProduct = childProduct + "," + (int)excelReferenceIdTable[childProductSerialNo];
								}
							}
							else
							{
								// Row number n sits at index n - 2, so child numbers must refer to
								// rows inside this upload.
								UploadProduct childUploadedProduct = uploadProductInformationCollection[(childProductSerialNo - 2)].UploadProduct;

								int childProductRefId = this.SaveUploadProduct(childUploadedProduct);
								excelReferenceIdTable.Add(childProductSerialNo, childProductRefId);

								if (String.IsNullOrEmpty(childProduct))
								{
									childProduct = childProductRefId.ToString(CultureInfo.InvariantCulture);
								}
								else
								{
									childProduct = childProduct + "," + childProductRefId;
								}
							}
						}

						// The row is saved a second time with row numbers swapped for staged ids,
						// and the returned id becomes the current parent for later Model rows.
						uploadProduct = uploadProductInformation.UploadProduct;
						uploadProduct.ChildProductOnExcel = childProduct;
						uploadedProductId = this.SaveUploadProduct(uploadProduct);
					}

					// Categories and specifications take uploadProduct.Id, so the upload product
					// must carry its stored id by this point.
					foreach (UploadedProductCategory uploadedProductCategory in
							 uploadProductInformation.UploadedProductCategories)
					{
						uploadedProductCategory.UploadedProductId = uploadProduct.Id;
						this.SaveUploadedProductCategory(uploadedProductCategory);
					}

					foreach (UploadProductSpecification specification in uploadProductInformation.Specifications)
					{
						specification.ProductUploadId = uploadProduct.Id;
						this.SaveUploadProductSpecification(specification);
					}

					// Keeps startId equal to the next row's number, matching the n - 2 index rule.
					startId++;
				}

				scope.Complete();
			}
		}

		/// <summary>
		/// Wraps each staged product of the site with its staged specifications, using one
		/// specification query per product; UploadedProductCategories is not filled here.
		/// </summary>
		public UploadedProductInformationCollection GetUploadedProductInformation(int siteId)
		{
			UploadedProductInformationCollection uploadedInformationCollection = new UploadedProductInformationCollection();

			UploadedProductCollection uploadedProductCollection = DaoFactory.CreateDao<IUploadedProductDao>().GetUploadedProductCollection(siteId);

			foreach (UploadProduct uploadedProduct in uploadedProductCollection)
			{
				UploadedProductInformation uploadedInformationEntity = new UploadedProductInformation();
				UploadedProductSpecificationCollection specificationCollection = DaoFactory.CreateDao<IUploadedProductSpecificationDao>().GetUploadedProductSpecificationCollection(uploadedProduct.Id);

				uploadedInformationEntity.Specifications.AddRange(specificationCollection);
				uploadedInformationEntity.UploadProduct = uploadedProduct;

				uploadedInformationCollection.Add(uploadedInformationEntity);
			}

			return uploadedInformationCollection;
		}


		public UploadedProductSpecificationCollection GetUploadedProductSpecificationByUploadedProductId(int uploadedProductId)
		{
			UploadedProductSpecificationCollection specificationCollection = DaoFactory.CreateDao<IUploadedProductSpecificationDao>().GetUploadedProductSpecificationCollection(uploadedProductId);
			return specificationCollection;
		}

		public UploadedProductCollection GetUploadedProducts(int siteId)
		{
			UploadedProductCollection uploadedProductCollection = DaoFactory.CreateDao<IUploadedProductDao>().GetUploadedProductCollection(siteId);
			return uploadedProductCollection;
		}

		public UploadedProductCollection GetUploadedProductByBatchId(string batchId)
		{
			UploadedProductCollection uploadedProductCollection = DaoFactory.CreateDao<IUploadedProductDao>().GetUploadedProductCollectionByBatchId(batchId);
			return uploadedProductCollection;
		}
		public SpecificationTypeCollection GetSpecifications(int siteId)
		{
			SpecificationTypeCollection specTypeCollection = DaoFactory.CreateDao<ISpecificationTypeDao>().GetSpecificationTypesBySiteId(siteId);
			return specTypeCollection;
		}

		/// <summary>
		/// Returns new collection of Products given searchtext
		/// </summary>
		/// <param name="siteId">siteid</param>
		/// <param name="search">search text</param>
		/// <returns>Collection of Products</returns>
		public ProductCollection GetSearchedProducts(int siteId, string search, int categoryId, int? vendorId, int startIndex, int endIndex, string sortBy, GeoLocation location, string filterVendorIds, int sortBySpecificationTypeId, string sortOrderBy)
		{
			IProductDao productDao = DaoFactory.CreateDao<IProductDao>();

			// The search text is normalized by SearchService before the DAO query; every other
			// argument passes through unchanged.
			search = SearchService.PrepareSearchContentText(search);

			return productDao.GetProductsForSearch(siteId, search, categoryId, vendorId, startIndex, endIndex, sortBy, location, filterVendorIds, sortBySpecificationTypeId, sortOrderBy);
		}

		/// <summary>
		/// Builds category links only for a staged non-Model product flagged IsTempParentProductId;
		/// for any other row the result is empty. Every staged category is deleted either way, so
		/// the staged categories are used up even when none is linked. A validation failure throws
		/// ServiceException, which leaves the caller's row scope without Complete.
		/// </summary>
		private ProductCategoryInformationCollection GetProductCategoryInformation(UploadProduct uploadProduct, UploadedProductCategoryCollection uploadedProductCategories, Dictionary<int, Category> categories, int siteId, Product product)
		{
			var productCategoryInformationCollection = new ProductCategoryInformationCollection();
			foreach (UploadedProductCategory uploadedProductCategory in uploadedProductCategories)
			{
				if (uploadProduct.IsTempParentProductId && (ProductType)uploadProduct.ProductType != ProductType.Model)
				{
					ProductCategory productCategory = null;
					// SaveUploadedProductByBatchId fills this dictionary under the same condition,
					// so the key is present; the null check catches an id for which the category
					// DAO stored null.
					Category category = categories[uploadedProductCategory.CategoryId];

					if (category == null)
					{
						throw new ServiceException("Category not found !! Cannot Proceed, Please Correct the Uploaded Information");
					}

					if (category.SiteId != siteId)
					{
						throw new ServiceException("Invalid category for site !! Cannot Proceed, Please Correct the Uploaded Information");
					}

					// Only leaf categories take products; a branch category stops the row.
					if (!category.IsLeaf())
					{
						throw new ServiceException("Not a leaf category !! Cannot Proceed, Please Correct the Uploaded Information");
					}

					productCategory = new ProductCategory();
					productCategory.CategoryId = category.Id;
					productCategory.ProductId = product.Id;
					productCategory.Enabled = true;

					ProductCategoryInformation productCategoryInformation = new ProductCategoryInformation();
					productCategoryInformation.ProductCategory = productCategory;
					productCategoryInformation.Category = category;

					productCategoryInformationCollection.Add(productCategoryInformation);
				}

				DeleteUploadedProductCategory(uploadedProductCategory.Id);
			}
			return productCategoryInformationCollection;
		}

		/// <summary>
		/// Builds the manufacturer vendor link with its price. A Generic (standard) product that is not
		/// flagged temporary gets no vendor, and the empty collection is returned.
		/// </summary>
		private ProductVendorInformationCollection GetProductVendorInformation(UploadProduct uploadProduct, Product product, int siteId, Dictionary<int, Vendor> vendors)
		{
			ProductVendorInformationCollection productVendorCollection = new ProductVendorInformationCollection();

			if (!uploadProduct.IsTempParentProductId && (ProductType)uploadProduct.ProductType == ProductType.Generic)
			{
				return productVendorCollection;
			}

			ProductVendor productVendor = new ProductVendor();

			productVendor.IsManufacturer = true;
			productVendor.IsSeller = false;

			productVendor.ProductId = product.Id;

			productVendor.Enabled = true;
			productVendor.LeadEnabled = true;

			// SaveUploadedProductByBatchId adds this row's VenderId before calling here, so the
			// key exists; the null check covers a null stored for that id.
			Vendor vendor = vendors[uploadProduct.VenderId];

			if (vendor == null)
			{
				throw new ServiceException("Invalid Vendor Id Found !! Cannot Proceed, Please Correct the Uploaded Information");
			}

			if (vendor.SiteId != siteId)
			{
				throw new ServiceException("Invalid Vendor for the site !! Cannot Proceed, Please Correct the Uploaded Information");
			}

			productVendor.VendorId = uploadProduct.VenderId;

			ProductVendorPriceInformation productVendorPriceInformation = new ProductVendorPriceInformation();

			ProductVendorPrice productVendorPrice = new ProductVendorPrice();

			// All four country flags get the same value, and the price is taken as uploaded, in
			// the default currency.
			productVendorPrice.CountryFlag1 = Int64.MaxValue;
			productVendorPrice.CountryFlag2 = Int64.MaxValue;
			productVendorPrice.CountryFlag3 = Int64.MaxValue;
			productVendorPrice.CountryFlag4 = Int64.MaxValue;

			// The default currency is read through the DAO on every call, so once per product row.
			Currency currency = this.GetDefaultCurrency();

			productVendorPrice.CurrencyId = currency.Id;
			productVendorPrice.Price = uploadProduct.Price;
			productVendorPriceInformation.Price = productVendorPrice;

			ProductVendorInformation productVendorInformation = new ProductVendorInformation();

			productVendorInformation.ProductVendor = productVendor;
			productVendorInformation.Vendor = vendor;
			productVendorInformation.PriceInformations.Add(productVendorPriceInformation);

			productVendorCollection.Add(productVendorInformation);

			return productVendorCollection;
		}

		public Currency GetDefaultCurrency()
		{
			ICurrencyDao currencyDao = DaoFactory.CreateDao<ICurrencyDao>();
			return currencyDao.GetDefaultCurrency();
		}

		/// <summary>
		/// Uses the same temporary non-Model rule as the category helper: specifications are built
		/// only then, but every staged specification passed in is deleted. Specification types are
		/// matched by name, ignoring case. A missing type is saved and added to the shared
		/// collection, so a later row in the batch with the same name reuses it instead of adding
		/// another.
		/// </summary>
		private SpecificationInformationCollection GetSpecificationInformation(SpecificationTypeCollection productSpecificationTypeCollection, UploadProduct uploadProduct, int siteId, Product product, UploadedProductSpecificationCollection uploadedProductSpecificationCollection)
		{
			IUploadedProductSpecificationDao uploadedProductSpecificationDao = DaoFactory.CreateDao<IUploadedProductSpecificationDao>();
			SpecificationInformationCollection specificationInformationCollection = new SpecificationInformationCollection();

			foreach (UploadProductSpecification uploadProSpecification in uploadedProductSpecificationCollection)
			{
				//------Save specification only if the product is a new product or is a temporary product otherwise ignore 
				if (uploadProduct.IsTempParentProductId && (ProductType)uploadProduct.ProductType != ProductType.Model)
				{
					// FirstOrDefault takes the first match if the site has several types whose
					// names differ only in case.
					SpecificationType specificationType = productSpecificationTypeCollection.FirstOrDefault(item => item.SpecType.Equals(uploadProSpecification.SpecificationName, StringComparison.OrdinalIgnoreCase));

					if (specificationType == null)
					{
						specificationType = new SpecificationType();
						specificationType.SiteId = siteId;
						specificationType.SpecType = uploadProSpecification.SpecificationName;
						specificationType.ValidationExpression = string.Empty;
						specificationType.Enabled = true;

						// The new type is saved before use, because its Id is read for the
						// specification below.
						this.SaveSpecificationType(specificationType);
						productSpecificationTypeCollection.Add(specificationType);
					}

					Specification specification = new Specification();
					specification.ContentId = product.Id;
					specification.SpecificationTypeId = specificationType.Id;
					specification.SpecificationValue = uploadProSpecification.SpecificationValue;
					specification.Enabled = true;
					// DisplayOptions gets the same fixed value used for model specifications.
					specification.DisplayOptions = 15;

					SpecificationInformation specificationInformation = new SpecificationInformation();

					specificationInformation.SpecificationType = specificationType;
					specificationInformation.Specification = specification;

					specificationInformationCollection.Add(specificationInformation);
				}

				uploadedProductSpecificationDao.Delete(uploadProSpecification);
			}

			return specificationInformationCollection;
		}

		/// <summary>
		/// Model form of the helper above. It loads the staged specifications itself and has no
		/// temporary-flag condition. It marks each specification ContentType.Model against model.Id
		/// and deletes each staged specification as soon as its record is built. The model must be
		/// saved beforehand, because model.Id is read.
		/// </summary>
		private SpecificationInformationCollection GetModelSpecificationInformation
			(SpecificationTypeCollection productSpecificationTypeCollection, UploadProduct uploadProduct,
			 int siteId, Model model)
		{
			IUploadedProductSpecificationDao uploadedProductSpecificationDao = DaoFactory.CreateDao<IUploadedProductSpecificationDao>();
			SpecificationInformationCollection specificationInformationCollection = new SpecificationInformationCollection();

			UploadedProductSpecificationCollection uploadedProductSpecificationCollection = uploadedProductSpecificationDao.GetUploadedProductSpecificationCollection(uploadProduct.Id);

			foreach (UploadProductSpecification uploadProSpecification in uploadedProductSpecificationCollection)
			{
				SpecificationType specificationType = productSpecificationTypeCollection.FirstOrDefault(item => item.SpecType.Equals(uploadProSpecification.SpecificationName, StringComparison.OrdinalIgnoreCase));

				if (specificationType == null)
				{
					specificationType = new SpecificationType();
					specificationType.SiteId = siteId;
					specificationType.SpecType = uploadProSpecification.SpecificationName;
					specificationType.ValidationExpression = string.Empty;
					specificationType.Enabled = true;

					this.SaveSpecificationType(specificationType);
					productSpecificationTypeCollection.Add(specificationType);
				}

				Specification specification = new Specification();
				specification.ContentId = model.Id;
				specification.SpecificationTypeId = specificationType.Id;
				specification.SpecificationValue = uploadProSpecification.SpecificationValue;
				specification.ContentType = ContentType.Model;
				specification.Enabled = true;
				specification.DisplayOptions = 15;

				SpecificationInformation specificationInformation = new SpecificationInformation();

				specificationInformation.SpecificationType = specificationType;
				specificationInformation.Specification = specification;

				specificationInformationCollection.Add(specificationInformation);
				uploadedProductSpecificationDao.Delete(uploadProSpecification);
			}

			return specificationInformationCollection;
		}

		/// <summary>
		/// Publishes one staged batch row by row, each row in its own TransactionScope. A failing
		/// row rolls back only itself, while earlier rows stay committed, and processedRecordCount
		/// counts the rows that reached Complete. Compression groups gathered over the whole batch
		/// are saved once at the end.
		/// </summary>
		public void SaveUploadedProductByBatchId(string batchId, int siteId, out int processedRecordCount)
		{
			// Maps a staged upload id to the live product id created or reused for it; it is
			// checked when a row comes up again and is passed to ChildProductsManipulation.
			Hashtable productRefIdTable = new Hashtable();
			// Maps a compression product name to the live product ids uploaded under it;
			// productVendorCollections keeps only the first row's vendor links for each name.
			Dictionary<string, IList<int>> productCompressionGroups = new Dictionary<string, IList<int>>();
			Dictionary<string, ProductVendorInformationCollection> productVendorCollections = new Dictionary<string, ProductVendorInformationCollection>();
			Dictionary<int, Category> categories = new Dictionary<int, Category>();
			Dictionary<int, Vendor> vendors = new Dictionary<int, Vendor>();
			// productIds is passed to every SaveProductInformation call and then to
			// SaveCompressionProducts.
			List<int> productIds = new List<int>();

			IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
			ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();
			IUploadedProductSpecificationDao uploadedProductSpecificationDao = DaoFactory.CreateDao<IUploadedProductSpecificationDao>();
			IProductCompressionGroupDao productCompressionGroupDao = DaoFactory.CreateDao<IProductCompressionGroupDao>();

			// Loaded once and grown by both specification helpers as new types are saved, so it is
			// shared across rows.
			SpecificationTypeCollection productSpecificationTypeCollection = this.GetSpecificationTypesBySiteId(siteId);
			UploadedProductCollection uploadedProductCollection = this.GetUploadedProductCollectionByBatchId(batchId);

			processedRecordCount = 0;

			var productCompressionGroupCollection = productCompressionGroupDao.GetProductCompressionGroupsBySiteId(siteId);

			foreach (UploadProduct uploadProduct in uploadedProductCollection)
			{
				// Caches vendors by VenderId across rows; GetProductVendorInformation indexes this
				// dictionary, so the entry must exist before the row is processed.
				if (!vendors.ContainsKey(uploadProduct.VenderId))
				{
					vendors.Add(uploadProduct.VenderId, this.GetVendor(uploadProduct.VenderId));
				}

				UploadedProductCategoryCollection uploadedProductCategories = this.GetUploadedProductCategories(uploadProduct.Id);
				UploadedProductSpecificationCollection uploadedProductSpecificationCollection =
					uploadedProductSpecificationDao.GetUploadedProductSpecificationCollection(uploadProduct.Id);

				// Categories are fetched only for rows that GetProductCategoryInformation will
				// link, using the same condition, so its dictionary lookup finds them.
				foreach (UploadedProductCategory uploadedProductCategory in uploadedProductCategories)
				{
					if (uploadProduct.IsTempParentProductId && (ProductType)uploadProduct.ProductType != ProductType.Model)
					{
						if (!categories.ContainsKey(uploadedProductCategory.CategoryId))
						{
							categories.Add(uploadedProductCategory.CategoryId, categoryDao.GetById(uploadedProductCategory.CategoryId));
						}
					}
				}

				// The lookups above run outside the row scope, and every write below runs inside
				// it.
				using (TransactionScope scope = new TransactionScope())
				{
					Url url = null;

					// A URL record is built only when the row has URL text, and it is named after
					// the product.
					if (!String.IsNullOrEmpty(uploadProduct.Url))
					{
						url = new Url();
						url.UrlTypeId = UrlType.Product;
						url.UrlName = uploadProduct.ProductName;
						url.UrlText = uploadProduct.Url;
						url.Enabled = true;
					}

					// Set only for a Generic row with child references in either field; it decides
					// whether ChildProductsManipulation runs.
					bool isProductSaved = false;

					if ((ProductType)uploadProduct.ProductType == ProductType.Generic)
					{
						// A Generic (standard) row that has children needs ChildProductsManipulation to swap
						// the staged child ids for live product ids.
						if (!String.IsNullOrEmpty(uploadProduct.ChildProductOnDB) || !String.IsNullOrEmpty(uploadProduct.ChildProductOnExcel))
						{
							isProductSaved = true;
						}
					}

					if ((ProductType)uploadProduct.ProductType != ProductType.Model)
					{
						// ------------------ Product Information -------------
						Product product;

						// A row already mapped in productRefIdTable reuses its live product
						// instead of creating another.
						if (IsProductSaved(productRefIdTable, uploadProduct.Id))
						{
							int productId = GetGeneratedProductId(productRefIdTable, uploadProduct.Id);
							product = this.GetProduct(productId);
						}
						else
						{
							// A non-Model row with a parent id is attached to that existing live
							// product, which is mapped as its own, and no new product is created.
							if (uploadProduct.UploadedParentProductId > 0)
							{
								int parentProductId = uploadProduct.UploadedParentProductId;

								product = this.GetProduct(parentProductId);
								productRefIdTable.Add(uploadProduct.Id, product.Id);
							}
							else
							{
								product = new Product();
								product.CatalogNumber = uploadProduct.CatalogNumber;
								product.SiteId = siteId;
								product.Name = uploadProduct.ProductName;
								// New products start enabled with rank 2. Without a compression
								// name they also show in the matrix and on the detail page;
								// otherwise those two flags are not set here.
								product.Rank = 2;
								product.Enabled = true;
								product.ProductType = (ProductType)uploadProduct.ProductType;

								//Compression group overide the ShowInMatrix value
								if (string.IsNullOrWhiteSpace(uploadProduct.CompressionProductName))
								{
									product.ShowInMatrix = true;
									product.ShowDetailPage = true;
								}
								// Saved before mapping, so that product.Id can be recorded and
								// used by the links built below.
								productDao.Save(product);

								productRefIdTable.Add(uploadProduct.Id, product.Id);
							}
						}

						//----------If child product is there set the Temp Id to new product Id-------
						if (isProductSaved)
						{
							ChildProductsManipulation(uploadedProductCollection, uploadProduct, product, productRefIdTable, siteId);
						}


						// Rows whose parent is this staged id are pointed at the live product and
						// lose the temporary flag. Rows run in collection order, so this only
						// affects children that come later, such as Model rows that then take a
						// live ProductId.
						foreach (UploadProduct childUploadProduct in uploadedProductCollection.Where(act => act.UploadedParentProductId == uploadProduct.Id).ToList())
						{
							childUploadProduct.UploadedParentProductId = product.Id;
							childUploadProduct.IsTempParentProductId = false;
						}

						// ------------------ Default Product Parameters Information ------------

						ProductParameterCollection defaultProductParameterCollection = this.GetDefaultProductParameters(product.Id);

						//-------------Category Information-------------------

						ProductCategoryInformationCollection productCategoryInformationCollection = this.GetProductCategoryInformation(uploadProduct, uploadedProductCategories, categories, siteId, product);

						//---------------Product Vendor Information-----------
						ProductVendorInformationCollection productVendorCollection = this.GetProductVendorInformation(uploadProduct, product, siteId, vendors);

						//-------------------Specification Information-----------------
						SpecificationInformationCollection specificationInformationCollection = this.GetSpecificationInformation(productSpecificationTypeCollection, uploadProduct, siteId, product, uploadedProductSpecificationCollection);

						// Groups rows by compression name; the first row's vendor collection
						// stands for the group when SaveCompressionProducts runs.
						if (!string.IsNullOrWhiteSpace(uploadProduct.CompressionProductName))
						{
							//--------------------Product Compression Group Setup-----------------------

							if (!productCompressionGroups.ContainsKey(uploadProduct.CompressionProductName))
							{
								productCompressionGroups.Add(uploadProduct.CompressionProductName, new List<int> { product.Id });
							}
							else
							{
								productCompressionGroups[uploadProduct.CompressionProductName].Add(product.Id);
							}

							if (!productVendorCollections.ContainsKey(uploadProduct.CompressionProductName))
							{
								productVendorCollections.Add(uploadProduct.CompressionProductName, productVendorCollection);
							}
						}


						// The staged row is deleted inside this row's scope before its links are
						// saved; the in-memory uploadProduct still supplies the fields used below.
						DeleteUploadedProduct(uploadProduct);

						//------------------Product to product relation ----------
						string childProduct = string.Empty;
						// Child ids from the database field come first, then those from the
						// spreadsheet field. Example: ChildProductOnDB "7" and ChildProductOnExcel
						// "11,12" give "7,11,12", which becomes three product-to-product links
						// with this product as parent.
						if (!String.IsNullOrEmpty(uploadProduct.ChildProductOnDB))
						{
							childProduct = uploadProduct.ChildProductOnDB;
						}

						if (!String.IsNullOrEmpty(uploadProduct.ChildProductOnExcel))
						{
							if (String.IsNullOrEmpty(childProduct))
							{
								childProduct = uploadProduct.ChildProductOnExcel;
							}
							else
							{
								childProduct = childProduct + "," + uploadProduct.ChildProductOnExcel;
							}
						}


						ProductToProductInformationCollection productToProductInformationCollection = new ProductToProductInformationCollection();


						if (!String.IsNullOrEmpty(childProduct))
						{
							string[] relatedProdctArray = childProduct.Split(',');

							foreach (string id in relatedProdctArray)
							{
								ProductToProductInformation productToProductInformation = new ProductToProductInformation();
								productToProductInformation.ProductToProduct = new ProductToProduct();
								productToProductInformation.ProductToProduct.ParentProductId = product.Id;
								// Each entry must be an integer; a parse failure throws and rolls
								// back this row only.
								productToProductInformation.ProductToProduct.ProductId = int.Parse(id, CultureInfo.InvariantCulture);
								productToProductInformation.ProductToProduct.Enabled = true;
								productToProductInformationCollection.Add(productToProductInformation);
							}
						}

						var modelInfoCollection = new ModelInformationCollection();
						// The model collection passed on this path is always empty, and the flag
						// passed is the inverse of IsTempParentProductId.
						this.SaveProductInformation(product, productCategoryInformationCollection, specificationInformationCollection, productVendorCollection, url, defaultProductParameterCollection, modelInfoCollection, productToProductInformationCollection, string.Empty, !uploadProduct.IsTempParentProductId, productIds);

						if (!string.IsNullOrWhiteSpace(uploadProduct.CompressionProductName))
						{
							// Runs only for rows with a compression name and uses the live product
							// id saved above.
							SaveUploadedProductToCompressionGroup(uploadProduct, product.Id, productCompressionGroupCollection);

						}

					}
					else
					{
						// ------------------ Model Information -------------
						Model model = new Model();
						model.Enabled = true;
						// UploadedParentProductId is a live product id here once a parent row
						// earlier in the batch has rewritten it.
						model.ProductId = uploadProduct.UploadedParentProductId;
						model.Name = uploadProduct.ProductName;
						model.CatalogNumber = uploadProduct.CatalogNumber;

						// Display order continues after the parent's highest: a maximum of 3 gives
						// this model 4.
						int lastDisplayOrderNumber = this.GetModelMaxDisplayOrderByProductId(uploadProduct.UploadedParentProductId);
						lastDisplayOrderNumber++;
						model.DisplayOrder = lastDisplayOrderNumber;
						// Saved before its specifications, because
						// GetModelSpecificationInformation reads model.Id.
						this.SaveModel(model);

						//------------------Specification Information-----------------

						SpecificationInformationCollection modelSpecificationInformationCollection = this.GetModelSpecificationInformation(productSpecificationTypeCollection, uploadProduct, siteId, model);

						// Model specifications are saved one by one here, not through
						// SaveProductInformation.
						foreach (SpecificationInformation modelSpecInformation in modelSpecificationInformationCollection)
						{
							this.SaveSpecification(modelSpecInformation.Specification);
						}

						// Staged categories are not linked for a model; they are only deleted.
						foreach (UploadedProductCategory uploadedProductCategory in this.GetUploadedProductCategories(uploadProduct.Id))
						{
							DeleteUploadedProductCategory(uploadedProductCategory.Id);
						}


						// Reads the staged specifications again and deletes any that remain after
						// GetModelSpecificationInformation.
						foreach (UploadProductSpecification uploadProSpecification in uploadedProductSpecificationDao.GetUploadedProductSpecificationCollection(uploadProduct.Id))
						{
							uploadedProductSpecificationDao.Delete(uploadProSpecification);
						}

						UpdateSKUStatus(uploadProduct.UploadedParentProductId);
						DeleteUploadedProduct(uploadProduct);
					}

					scope.Complete();

					// Incremented only after Complete, so the count covers only rows whose scope
					// reached Complete.
					processedRecordCount++;
				}
			}

			// Runs after the loop with groups from all processed rows and outside the per-row
			// scopes, so a failure here leaves the committed rows in place.
			SaveCompressionProducts(siteId, productVendorCollections, productCompressionGroups, productIds);
		}

		/// <summary>
		/// Links a product to its named compression group, matching the title with a case-sensitive
		/// current-culture comparison; a name with no match links nothing. A row with no group name
		/// gets the default group instead.
		/// </summary>
		private void SaveUploadedProductToCompressionGroup(UploadProduct uploadProduct, int productId, ProductCompressionGroupCollection productCompressionGroupCollection)
		{
			ProductCompressionGroupToProduct productCompressionGroupToProduct =
										new ProductCompressionGroupToProduct();
			//--------------------------Compression Products-----------

			if (!string.IsNullOrWhiteSpace(uploadProduct.CompressionGroup))
			{
				var productGroup =
					productCompressionGroupCollection.FirstOrDefault(
						x => x.GroupTitle.Equals(uploadProduct.CompressionGroup, StringComparison.CurrentCulture));

				if (productGroup != null)
				{
					productCompressionGroupToProduct.ProductCompressionGroupId = productGroup.Id;
					productCompressionGroupToProduct.ProductId = productId;
					productCompressionGroupToProduct.Enabled = true;
					try
					{
						SaveProductCompressionGroupToProduct(productCompressionGroupToProduct);
					}
					catch (ConstraintException)
					{
						//Product is already assigned to compression group so nothing to do
					}
				}
			}
			else
			{
				AddDefaultCompressionGroupToProduct(productId);
			}
		}
	}
}
