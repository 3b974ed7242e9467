namespace MelraDex.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Globalization;
    using System.Transactions;
    using System.Collections.Specialized;
    using System.Web;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Collections.ParameterCollections;
    using MelraDex.Core.Data.CompositeEntities;
    using MelraDex.Core.Data.Dao.Interfaces;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Data.Entities.Parameters;
    using MelraDex.Core.Helpers;


    /// <summary>
    /// Keeps no data beyond the branch-type lookup built in the constructor. DAOs and other
    /// services are created fresh inside each method instead of being stored in fields, so an
    /// instance holds no per-request state and any instance works like any other. Several methods
    /// also create another CategoryService through ServiceFactory and call it in the same way.
    /// </summary>
    public class CategoryService : ServiceBase, ICategoryService
    {
        /// <summary>
        /// Maps the concatenated enum names of a parent and a child CategoryType to the
        /// CategoryBranchType stored on a new branch. For example, a Trunk parent with a Branch
        /// child gives the key "TrunkBranch", which maps to TrunkToBranch. It is filled once in the
        /// constructor and only read afterwards.
        /// </summary>
        private IDictionary<string, CategoryBranchType> _categoryTypeBranchDictionary;

        #region Constructors

        /// <summary>
        /// NOTES: 
        /// 1. Trunk <--> Branch
        /// 2. Branch <--> Branch
        /// 3. Branch <--> Leaf
        /// 4. Trunk <--> Leaf
        /// </summary>
        public CategoryService()
        {
            // Enum.ToString returns the member name, and adding an enum to a string calls ToString
            // on it, so each key is two type names joined together. Both Branch-to-Leaf and
            // Trunk-to-Leaf pairs map to BranchToCategoryLeaf. There is no key with Leaf as the
            // parent or with Trunk as the child.
            _categoryTypeBranchDictionary = new Dictionary<string, CategoryBranchType>
                                                {
                                                    { CategoryType.Trunk.ToString() + CategoryType.Branch, CategoryBranchType.TrunkToBranch },
                                                    { CategoryType.Branch.ToString() + CategoryType.Branch, CategoryBranchType.BranchToBranch },
                                                    { CategoryType.Branch.ToString() + CategoryType.Leaf, CategoryBranchType.BranchToCategoryLeaf },
                                                    { CategoryType.Trunk.ToString() + CategoryType.Leaf, CategoryBranchType.BranchToCategoryLeaf }
                                                };
            
        }

        #endregion

        #region Helper Methods
        /// <summary>
        /// Builds the same name-concatenation key as the constructor and looks it up. The
        /// dictionary indexer throws KeyNotFoundException for any pair that has no key, such as a
        /// Leaf parent or a Trunk child. Its only caller is SaveCategoryBranch, which calls it for
        /// new branches before opening a transaction, so an unmapped pair fails before anything is
        /// written.
        /// </summary>
        private CategoryBranchType GetCategoryBranchType(CategoryType parentType, CategoryType childType)
        {
            return _categoryTypeBranchDictionary[parentType.ToString() + childType.ToString()];
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Fetch all Category objects which have categoryType Trunk.
        /// </summary>
        /// <param name="siteId"></param>
        /// <returns>Found categories</returns>
        public CategoryCollection GetTrunkCategoriesBySiteId(int siteId)
        {
            // Passes straight through to the DAO; the sorted three-argument overload further down
            // reaches a different DAO overload.
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();
            return categoryDao.GetTrunkCategoriesBySiteId(siteId);
        }

        public CategoryCollection GetChildCategoriesByCategoryId(int categoryId)
        {
            // Int32.MaxValue, the largest int, is passed as the count limit, so this overload asks
            // for as many direct children as the DAO will return.
            return GetChildCategoriesByCategoryId(categoryId, Int32.MaxValue);
        }

        public CategoryCollection GetAllChildCategoriesByCategoryId(int categoryId)
        {
            // Same Int32.MaxValue pattern as the one above, but it reaches the DAO's
            // GetAllChildCategoriesByCategoryId instead of the direct-children query.
            return GetAllChildCategoriesByCategoryId(categoryId, Int32.MaxValue);
        }


        public CategoryCollection GetCategories(int siteId, CategoryType categoryType)
        {
            // Returns categories of one CategoryType for a site; GetCategoriesBySiteIdCategoryType
            // further down reaches a different DAO method with the same arguments.
            return DaoFactory.CreateDao<ICategoryDao>().GetCategories(siteId, categoryType);
        }

        public CategoryCollection GetCategories(int siteId, string articleTypeIds, string childCategoryIds, int startIndex, int endIndex)
        {
            // The article type ids and child category ids arrive as ready-made strings and are not
            // parsed or checked here; startIndex and endIndex are handed to the DAO unchanged.
            return DaoFactory.CreateDao<ICategoryDao>().GetCategories(siteId, articleTypeIds, childCategoryIds, startIndex, endIndex);
        }

        public CategoryCollection GetChildCategoriesByCategoryId(int categoryId, int noOfCategories)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetChildCategoriesByCategoryId(categoryId, noOfCategories);
        }

        public CategoryCollection GetAllChildCategoriesByCategoryId(int categoryId, int noOfCategories)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetAllChildCategoriesByCategoryId(categoryId, noOfCategories);
        }

        public CategoryCollection GetTrunkCategoryBySiteIdPageList(int siteId, int pageSize, int pageIndex, string sortBy, string sortOrder)
        {
            // The arguments are forwarded in the same order; sortBy and sortOrder are raw strings,
            // and only the DAO decides which values are accepted.
            return DaoFactory.CreateDao<ICategoryDao>().GetTrunkCategoryBySiteIdPageList(siteId, pageSize, pageIndex, sortBy, sortOrder);
        }


        public CategoryCollection GetAllChildCategoriesByParentCategoryID(int categoryID, int pageSize, int pageIndex, string sortBy, string sortOrder)
        {
            // The paging and sorting arguments go to the DAO exactly as received, with categoryID
            // treated as the parent whose children are listed.
            return DaoFactory.CreateDao<ICategoryDao>().GetAllChildCategriesByParentCategoryID(categoryID, pageSize, pageIndex, sortBy, sortOrder);
        }

        public int GetChildCategoryCount(int categoryId)
        {
            // Returns the DAO's count of children linked under the category; no enabled filter is
            // applied in this method.
            return DaoFactory.CreateDao<ICategoryDao>().GetChildCategoryCountByCategoryId(categoryId);
        }

        public int GetParentCategoryCount(int categoryId)
        {
            // Counterpart of GetChildCategoryCount that counts the categories above the given one
            // instead.
            return DaoFactory.CreateDao<ICategoryDao>().GetParentCategoryCountByCategoryId(categoryId);
        }

        public int GetNoOfProducts(int categoryId, ProductStatus productStatus)
        {
            // Calls the same DAO method as GetProductsCountByCategoryId further down, so the two
            // public methods return identical counts for identical arguments.
            return DaoFactory.CreateDao<ICategoryDao>().GetProductsCountByCategoryId(categoryId, productStatus);
        }

        public CategoryCollection GetChildCategoriesByCategoryIdProductExistence(int categoryId)
        {
            return GetChildCategoriesByCategoryIdProductExistence(categoryId, Int32.MaxValue);
        }

        public CategoryCollection GetChildCategoriesByCategoryIdProductExistence(int categoryId, int noOfCategories)
        {
            // The one-argument overload above routes here with Int32.MaxValue as the limit.
            return DaoFactory.CreateDao<ICategoryDao>().GetChildCategoriesByCategoryIdProductExistence(categoryId, noOfCategories);
        }

        public CategoryCollection GetChildCategoriesByCategoryIdProductOrVendorExistence(int categoryId, int noOfCategories)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetChildCategoriesByCategoryIdProductOrVendorExistence(categoryId, noOfCategories);
        }

        public CategoryCollection GetChildCategoriesByCategoryIdProductOrVendorExistence(int categoryId)
        {
            // Calls the DAO directly with Int32.MaxValue rather than through the two-argument
            // overload above; the result is the same.
            return DaoFactory.CreateDao<ICategoryDao>().GetChildCategoriesByCategoryIdProductOrVendorExistence(categoryId, Int32.MaxValue);
        }

        public CategoryCollection GetChildCategoriesByCategoryIdProductExistenceSortedByDisplayName(int categoryId, int noOfCategories)
        {
            // Same children query as GetChildCategoriesByCategoryIdProductExistence, but the DAO
            // method named for display-name sorting is used.
            return DaoFactory.CreateDao<ICategoryDao>().GetChildCategoriesByCategoryIdProductExistenceSortedByDisplayName(categoryId, noOfCategories);
        }

        public Category GetById(int categoryId)
        {
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();
            // Same DAO call as GetCategory near the end of the class; callers may use either.
            return categoryDao.GetById(categoryId);
        }

        /// <summary>
        /// Writes join rows between a category and specification types. A null collection saves
        /// nothing. For each entry, the category id and the id of its SpecificationType are copied
        /// onto its CategorySpecificationType before saving, so every entry needs both objects set.
        /// Stored rows that are missing from the collection are left alone;
        /// SaveCategorySpecifications is the variant that deletes them.
        /// </summary>
        public void SaveCategoryToProductSpecificationType(SpecificationInformationCollection specificationInformationCollection, int categoryId)
        {
            ICategorySpecificationTypeDao catProdSpecTypeDataAccess = DaoFactory.CreateDao<ICategorySpecificationTypeDao>();
            if (specificationInformationCollection != null)
            {
                foreach (SpecificationInformation specInt in specificationInformationCollection)
                {
                    specInt.CategorySpecificationType.CategoryId = categoryId;
                    specInt.CategorySpecificationType.SpecificationTypeId = specInt.SpecificationType.Id;
                    catProdSpecTypeDataAccess.Save(specInt.CategorySpecificationType);
                }
            }
        }

        /// <summary>
        /// Saves the row exactly as given, without filling in any ids.
        /// </summary>
        public void SaveCategorySpecificationType(CategorySpecificationType categorySpecType)
        {
            ICategorySpecificationTypeDao catProdSpecTypeDataAccess = DaoFactory.CreateDao<ICategorySpecificationTypeDao>();
            catProdSpecTypeDataAccess.Save(categorySpecType);
        }

        public CategoryParentCollection GetAllPathsCategoriesByCategoryId(int categoryId)
        {
            ICategoryDao catDataAccess = DaoFactory.CreateDao<ICategoryDao>();
            // Forwards to the DAO, which returns a CategoryParentCollection rather than a plain
            // CategoryCollection.
            return catDataAccess.GetAllPathsCategoriesByCategoryId(categoryId);

        }

        /// <summary>
        /// Builds one matrix element for each direct child of the category. Each element carries
        /// the child and, when the child has any products, the first product returned by
        /// GetProductsByCategoryId. A child with three children of its own still yields one
        /// element; a category with five children costs one child query plus five product queries.
        /// </summary>
        public CategoryMatrixElementCollection GetCategoryMatrixElementsByCategoryId(int categoryId)
        {
            CategoryMatrixElementCollection categoryMatrixElements = new CategoryMatrixElementCollection();
            CategoryCollection categoryCollection = new CategoryCollection();
            categoryCollection = GetChildCategoriesByCategoryId(categoryId);
            IProductDao prodDataAccess = DaoFactory.CreateDao<IProductDao>();

            // The loop keeps the order in which GetChildCategoriesByCategoryId returned the
            // children.
            foreach (Category category in categoryCollection)
            {
                ProductCollection prodColl = new ProductCollection();
                prodColl = prodDataAccess.GetProductsByCategoryId(category.Id);

                CategoryMatrixElement catMatElem = new CategoryMatrixElement();
                catMatElem.Category = category;

                // Guards the index-0 read; for a child with no products the element's Product is
                // left at whatever CategoryMatrixElement's constructor sets.
                if (prodColl.Count > 0)
                {
                    catMatElem.Product = prodColl[0];
                }

                categoryMatrixElements.Add(catMatElem);
            }

            return categoryMatrixElements;
        }

        /// <summary>
        /// Removes one parent-child link and then re-evaluates both ends of it inside one
        /// transaction.
        /// </summary>
        public void DeleteCategoryBranch(CategoryBranch categoryBranch)
        {
            ICategoryBranchDao categoryBranchDataAccess = DaoFactory.CreateDao<ICategoryBranchDao>();

            using (TransactionScope scope = new TransactionScope())
            {
                // The delete comes first, so the enabled-child and enabled-parent counts read
                // inside DisableCategoryHierarchy are taken after the branch is gone.
                categoryBranchDataAccess.Delete(categoryBranch);

                // This cascade may disable the parent, the child or both, and spread further from
                // there. Because it runs inside this scope, any exception rolls back the delete as
                // well.
                DisableCategoryHierarchy(categoryBranch);

                scope.Complete();
            }
        }

        public void DeleteCategoryBranch(int categoryBranchId)
        {
            // Looks the branch up by id and hands whatever comes back to the object overload,
            // which reads its CategoryId and SubcategoryId.
            var categoryBranch = GetCategoryBranch(categoryBranchId);
            DeleteCategoryBranch(categoryBranch);
        }

        public CategoryBranch GetCategoryBranch(Category category, Category subcategory)
        {
            // Reads Id from both arguments, so both must be non-null; the first argument is the
            // parent side and the second the child side.
            return GetCategoryBranch(category.Id, subcategory.Id);
        }

        public CategoryBranch GetCategoryBranch(int categoryId, int subcategoryId)
        {
            ICategoryBranchDao catDataAccess = DaoFactory.CreateDao<ICategoryBranchDao>();
            return catDataAccess.GetCategoryBranch(categoryId, subcategoryId);
        }

        public int GetProductsCountByCategoryId(int categoryId, ProductStatus productStatus)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetProductsCountByCategoryId(categoryId, productStatus);
        }

        /// <summary>
        /// Fetches all Category Parameters assigned to the requested Category.
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public CategoryParameterCollection GetCategoryParametersByCategoryId(int categoryId)
        {
            return DaoFactory.CreateDao<ICategoryParameterDao>().GetCategoryParametersByCategoryId(categoryId);
        }

        /// <summary>
        /// Fetch the filtered categories.
        /// </summary>
        /// <param name="siteId">SiteId</param>
        /// <param name="search">Search text</param>
        /// <param name="numberOfItems">Maximum number of items to fetch.</param>
        /// <returns>Filtered categories</returns>
        public CategoryCollection GetFilteredCategories(int siteId, string search, int numberOfItems)
        {
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();
            return categoryDao.GetFilteredCategories(siteId, search, numberOfItems);
        }

        /// <summary>
        /// Fetch single category parameter matched with the category id and parameter type.
        /// </summary>
        /// <param name="categoryId">Category Id</param>
        /// <param name="parameterType">Parameter type</param>
        /// <returns>Category matching parameter</returns>

        public CategoryParameter GetCategoryParameter(int categoryId, ParameterType parameterType)
        {
            var categoryParameterDao = DaoFactory.CreateDao<ICategoryParameterDao>();
            // Returns a single parameter for the category and type;
            // FixedGuidedBrowseExistsForCategory relies on this for the FixedGuidedBrowseId
            // parameter.
            return categoryParameterDao.GetCategoryParameter(categoryId, parameterType);
        }

        public CategoryCollection GetCategoriesBySiteIdCategoryType(int siteId, CategoryType categoryType)
        {
            ICategoryDao categoryDataAccess = DaoFactory.CreateDao<ICategoryDao>();

            // Passes both filters straight to the DAO.
            return categoryDataAccess.GetCategoriesBySiteIdCategoryType(siteId, categoryType);
        }

        /// <summary>
        /// Pairs every category that holds the product with its product-category link row, which
        /// takes one category query plus one link query per category. The collection keeps the
        /// order of GetCategoriesByProductId.
        /// </summary>
        public ProductCategoryInformationCollection GetProductCategoryInformationByProductId(int productId)
        {
            ICategoryDao categoryDataAccess = DaoFactory.CreateDao<ICategoryDao>();
            CategoryCollection categories = categoryDataAccess.GetCategoriesByProductId(productId);

            ProductCategoryInformationCollection collection = new ProductCategoryInformationCollection();

            IProductCategoryDao productCategoryDataAccess = DaoFactory.CreateDao<IProductCategoryDao>();

            foreach (Category category in categories)
            {
                ProductCategoryInformation productCategoryInformation = new ProductCategoryInformation();
                // The link is fetched by the pair (productId, category.Id); the same pair is used
                // when a MatrixB child's generic product is linked.
                productCategoryInformation.ProductCategory = productCategoryDataAccess.GetByProductIdAndCategoryId(productId, category.Id);
                productCategoryInformation.Category = category;
                collection.Add(productCategoryInformation);
            }
            return collection;
        }

        /// <summary>
        /// Full editor save for a category and everything attached to it, all in one transaction.
        /// The steps are: snapshot the stored row, save the category, link it under a parent,
        /// propagate any Enabled change, handle matrix-type changes, then save specifications,
        /// parameters, the fixed URL and metadata. The steps after the save read category.Id, so
        /// for a new category they use the id present on the entity once catDataAccess.Save
        /// returns.
        /// </summary>
        public void SaveCategoryInformation(int parentCategoryId, Category category, CategoryBranch catBranch, SpecificationInformationCollection specificationInformationCollection, CategoryParameterCollection parameterCollection, FixedUrl fixedUrl, ContentMetadata categoryMetadata)
        {
            var catDataAccess = DaoFactory.CreateDao<ICategoryDao>();
            SiteService siteService = ServiceFactory.CreateService<SiteService>();

            Category beforeSaveInstance = null;

            using (TransactionScope scope = new TransactionScope())
            {
                // A positive Id means the category already exists. The stored copy must be read
                // before Save overwrites it, because every later comparison of old and new Enabled
                // flags or MatrixType values depends on it. New categories leave
                // beforeSaveInstance null, which skips those comparisons.
                if (category.Id > 0)
                {
                    beforeSaveInstance = catDataAccess.GetById(category.Id);
                }

                // Saves the category with the Enabled value the caller supplied. Propagating that
                // value to other categories is done separately by SaveCategoryHierarchy below.
                catDataAccess.Save(category);

                // Zero or a negative parentCategoryId means no parent link is created here.
                // catBranch may still be null when a parent id is given; in that case only the
                // generic-product step can run.
                if (parentCategoryId > 0)
                {
                    // Save the genereic product and product category
                    SaveGenericProductAndCategoryProduct(parentCategoryId, catBranch, category);
                }

                // Only an existing category whose Enabled flag changed starts a cascade; a new
                // category never does from this line.
                SaveCategoryHierarchy(category, beforeSaveInstance);

                // Switching an existing category from another matrix type to MatrixB disables its
                // hierarchy and drops all of its branches and product links. A category that is
                // already MatrixB, or a new one, skips this.
                if (category.MatrixType == MatrixType.MatrixB)
                {
                    if (beforeSaveInstance != null)
                    {
                        if (beforeSaveInstance.MatrixType != MatrixType.MatrixB)
                        {
                            DisableCategoryHierarchy(category.Id);
                            DeleteCategoryBranchesByCategoryId(category.Id);
                            DeleteProductCategories(category.Id);
                        }
                    }
                }

                // The reverse change, from MatrixB to another type, runs the heavier clean-up that
                // also deletes the products of the category's children.
                if (category.MatrixType != MatrixType.MatrixB)
                {
                    if (beforeSaveInstance != null)
                    {
                        if (beforeSaveInstance.MatrixType == MatrixType.MatrixB)
                        {
                            DisableAndDeleteCategoriesAndProducts(category.Id);
                        }
                    }
                }

                // Passes a possibly null collection on; the callee skips a null collection.
                SaveCategoryToProductSpecificationType(specificationInformationCollection, category.Id);

                // Each parameter gets this category's id and is saved. Stored parameters that are
                // not in the collection stay as they are.
                if (parameterCollection != null)
                {
                    ICategoryParameterDao catParamDao = DaoFactory.CreateDao<ICategoryParameterDao>();

                    foreach (CategoryParameter catParam in parameterCollection)
                    {
                        catParam.CategoryId = category.Id;
                        catParamDao.Save(catParam);
                    }
                }

                // Only an existing leaf is checked. In the condition below, && binds tighter than
                // ||, so it reads (new A and old D) or (new D and old A). For example, a leaf
                // moving from MatrixA to MatrixD runs the product-type check, while MatrixA to
                // MatrixC does not.
                if (beforeSaveInstance != null)
                {
                    if (category.IsLeaf())
                    {
                        if (category.MatrixType == MatrixType.MatrixA && beforeSaveInstance.MatrixType == MatrixType.MatrixD || category.MatrixType == MatrixType.MatrixD && beforeSaveInstance.MatrixType == MatrixType.MatrixA)
                        {
                            DisableCategoryHierarchyForNotMatchingProductCategoryType(category);
                        }
                    }
                }

                // Links the fixed URL to the category by id before saving it through SiteService.
                if (fixedUrl != null)
                {
                    fixedUrl.ContentId = category.Id;

                    if (category.Type != CategoryType.Trunk)
                    {
                        if (beforeSaveInstance == null)
                        {
                            // Only a new non-trunk category has "{id}-{formatted name}/" appended
                            // to the Url the caller passed. For example, a caller Url of "/tools/"
                            // and a new category with id 42 give "/tools/42-" followed by
                            // StringHelper.FormatUrl(category.Name) and "/". Existing categories
                            // and trunks keep the Url exactly as passed.
                            fixedUrl.Url = fixedUrl.Url + category.Id.ToString(CultureInfo.InvariantCulture) + "-" + StringHelper.FormatUrl(category.Name) + "/";
                        }
                    }

                    siteService.SaveFixedUrl(fixedUrl);
                }

                if (categoryMetadata != null)
                {
                    ContentService contentService = ServiceFactory.CreateService<ContentService>();
                        // Only ContentId is set here; SaveCategoryMetadata further down also sets
                        // SiteId and ContentType.
                        categoryMetadata.ContentId = category.Id;
                    contentService.SaveContentMetadata(categoryMetadata);
                }

                // If any earlier step throws, the scope is disposed without Complete. That rolls
                // back the category save and every nested scope that joined this ambient
                // transaction.
                scope.Complete();
            }
        }

        /// <summary>
        /// Used after a leaf switches between MatrixA and MatrixD. Each enabled product link whose
        /// product no longer fits the new matrix type, as judged by
        /// ProductService.IsMatchingProductCategoryType, is disabled. Links that are already
        /// disabled are skipped.
        /// </summary>
        private void DisableCategoryHierarchyForNotMatchingProductCategoryType(Category category)
        {
            ProductService productService = ServiceFactory.CreateService<ProductService>();
            ProductCategoryCollection productCategories = GetProductCategories(category.Id);

            foreach (ProductCategory productCategory in productCategories)
            {
                if (productCategory.Enabled)
                {
                    if (!productService.IsMatchingProductCategoryType(productCategory.ProductId, category.MatrixType))
                    {
                        productCategory.Enabled = false;
                        productService.SaveProductCategory(productCategory);
                        // The re-check runs once for each link it disables. Each time it asks
                        // whether any enabled item remains, so the category is disabled at the
                        // first point where none is left.
                        DisableCategoryHierarchyWithoutEnabledItems(productCategory.CategoryId);
                    }
                }
            }
        }

        /// <summary>
        /// Clean-up for a category leaving MatrixB. It disables the category's hierarchy, deletes
        /// its branches and product links, then deletes the product links and products of the
        /// children the DAO returns, and finally runs the disable cascade once more.
        /// </summary>
        private void DisableAndDeleteCategoriesAndProducts(int categoryId)
        {
            ICategoryDao catDataAccess = DaoFactory.CreateDao<ICategoryDao>();
            IProductCategoryDao prodCatDataAccess = DaoFactory.CreateDao<IProductCategoryDao>();
            ProductService protDataAccess = ServiceFactory.CreateService<ProductService>();
            DisableCategoryHierarchy(categoryId);
            DeleteCategoryBranchesByCategoryId(categoryId);
            DeleteProductCategories(categoryId);

            // Empty sortBy and sortOrder strings are passed, so the DAO's default ordering
            // applies. For each child returned, every product link is deleted first and then the
            // product it pointed to.
            foreach (Category category in catDataAccess.GetChildCategoriesByCategoryId(categoryId, String.Empty, String.Empty))
            {
                foreach (ProductCategory productCategory in prodCatDataAccess.GetProductCategories(category.Id))
                {
                    prodCatDataAccess.DeleteById(productCategory.Id);
                    protDataAccess.DeleteProduct(productCategory.ProductId);
                }
            }

            // The second cascade runs after the deletions, so it re-reads the category and its
            // counts with the links and products already removed.
            DisableCategoryHierarchy(categoryId);
        }

        /// <summary>
        /// Links a saved category under its parent. When the parent is MatrixB, it also makes sure
        /// the category has exactly one generic product linked to it.
        /// </summary>
        private void SaveGenericProductAndCategoryProduct(int parentCategoryId, CategoryBranch catBranch, Category category)
        {
            ICategoryDao catDataAccess = DaoFactory.CreateDao<ICategoryDao>();
            IProductCategoryDao prodCatDataAccess = DaoFactory.CreateDao<IProductCategoryDao>();
            ProductService productService = ServiceFactory.CreateService<ProductService>();

            // The parent is loaded before the branch is saved, and only its MatrixType is used.
            Category parentCategory = catDataAccess.GetById(parentCategoryId);

            // The caller's branch gets both ends filled in. SaveCategoryBranch then computes the
            // branch type for a new branch from the two category types and propagates its Enabled
            // state.
            if (catBranch != null)
            {
                catBranch.SubcategoryId = category.Id;
                catBranch.CategoryId = parentCategoryId;
                this.SaveCategoryBranch(catBranch);
            }

            // Only a MatrixB parent gives its children a generic product; other parent types stop
            // after the branch.
            if (parentCategory.MatrixType == MatrixType.MatrixB)
            {
                Product product = null;
                product = productService.GetGenericProductByCategoryId(category.Id);

                // An existing generic product is reused, otherwise a new one is created. The
                // fields below are written on every save, so renaming the category renames the
                // product, and a disabled product is re-enabled.
                if (product == null)
                {
                    product = new Product();
                }
                product.Enabled = true;
                product.Name = category.Name;
                // Rank is set to the fixed value 2 on every save.
                product.Rank = 2;
                product.SiteId = category.SiteId;
                product.ProductType = ProductType.Generic;
                productService.SaveProduct(product);

                // Uses product.Id as it is after SaveProduct, so a newly created product is linked
                // by the id it has at that point. The link is created or reused the same way as
                // the product and is always saved as enabled.
                ProductCategory productCategory = prodCatDataAccess.GetByProductIdAndCategoryId(product.Id, category.Id);

                if (productCategory == null)
                {
                    productCategory = new ProductCategory();
                }
                productCategory.Enabled = true;
                productCategory.CategoryId = category.Id;
                productCategory.ProductId = product.Id;
                prodCatDataAccess.Save(productCategory);
            }
        }

        /// <summary>
        /// Saves a category-vendor link and, when its Enabled state is new or has changed, enables
        /// or disables the category hierarchy to match. The save and the cascade share one
        /// transaction.
        /// </summary>
        public void SaveCategoryVendor(CategoryVendor categoryVendor)
        {
            CategoryVendor beforeSaveInstance = null;

            // The stored copy is read before the transaction opens; only its Enabled flag is
            // compared below.
            if (categoryVendor.Id > 0)
            {
                beforeSaveInstance = GetCategoryVendor(categoryVendor.Id);
            }

            using (TransactionScope scope = new TransactionScope())
            {
                ICategoryVendorDao categoryVendorDao = DaoFactory.CreateDao<ICategoryVendorDao>();
                categoryVendorDao.Save(categoryVendor);

                // A new link (no stored copy) or a change in Enabled starts the check; re-saving
                // an unchanged link does not.
                if (beforeSaveInstance == null || beforeSaveInstance.Enabled != categoryVendor.Enabled)
                {
                    Category category = GetCategory(categoryVendor.CategoryId);
                    // Two cases act. An enabled link on a disabled category runs the enable
                    // cascade. A disabled link on an enabled category disables the hierarchy only
                    // if no other enabled item remains. For example, a new disabled link on an
                    // enabled category reaches the second case and usually leaves the category
                    // enabled because its other items still count.
                    if (categoryVendor.Enabled && !category.Enabled)
                    {
                        EnableCategoryHierarchy(category);
                    }
                    else if (category.Enabled && !categoryVendor.Enabled)
                    {
                        // This overload takes the Category object already loaded above, so the
                        // category is not fetched again.
                        DisableCategoryHierarchyWithoutEnabledItems(category);
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Deletes every branch row for the category in one DAO call; unlike DeleteCategoryBranch,
        /// no enabled-state cascade follows.
        /// </summary>
        public void DeleteCategoryBranchesByCategoryId(int categoryId)
        {
            ICategoryBranchDao categoryBranchDao = DaoFactory.CreateDao<ICategoryBranchDao>();
            categoryBranchDao.DeleteCategoryBranchByCategoryId(categoryId);
        }

        /// <summary>
        /// Deletes every product link of the category in one call, again without any cascade.
        /// </summary>
        public void DeleteProductCategories(int categoryId)
        {
            IProductCategoryDao productCategoryDao = DaoFactory.CreateDao<IProductCategoryDao>();
            productCategoryDao.DeleteProductCategoryByCategoryId(categoryId);
        }

        /// <summary>
        /// Deletes one product link and disables the category when nothing enabled remains, all in
        /// one transaction.
        /// </summary>
        public void DeleteProductCategory(int productCategoryId, int categoryId)
        {
            CategoryService categoryService = ServiceFactory.CreateService<CategoryService>();
            IProductCategoryDao productCategoryDao = DaoFactory.CreateDao<IProductCategoryDao>();

            using (TransactionScope scope = new TransactionScope())
            {
                // The link is deleted first, so the checks below no longer count it.
                productCategoryDao.DeleteById(productCategoryId);

                // Only enabled products and enabled vendors are checked here. An external URL or a
                // fixed guided browse, which EnableItemsExistForCategory(Category) also counts,
                // does not keep the category enabled on this path.
                if (!categoryService.IsEnabledProductsAvailable(categoryId) && !categoryService.IsEnableAssociatedVendorExist(categoryId))
                {
                    DisableCategoryHierarchy(categoryId);
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// The no-filter overload; the next overload adds a matrix-type filter.
        /// </summary>
        public CategoryCollection GetLeafCategoriesWithoutMatrixBParentBySiteId(int siteId)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetLeafCategoriesWithoutMatrixBParentBySiteId(siteId);
        }

        /// <summary>
        /// Turns a ProductType into a comma-separated list of MatrixType integer values for the
        /// DAO. ProductType.Product gives the values of MatrixA and MatrixD joined by a comma;
        /// every other ProductType gives only MatrixC's value.
        /// </summary>
        public CategoryCollection GetLeafCategoriesWithoutMatrixBParentBySiteId(int siteId, ProductType productType)
        {
            string matrixTypeIdList = string.Empty;

            if (productType == ProductType.Product)
            {
                // InvariantCulture keeps the integers free of culture-specific formatting, which
                // matters because the DAO receives them as text.
                matrixTypeIdList = ((int)MatrixType.MatrixA).ToString(CultureInfo.InvariantCulture) + "," + ((int)MatrixType.MatrixD).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                matrixTypeIdList = ((int)MatrixType.MatrixC).ToString(CultureInfo.InvariantCulture);
            }

            return DaoFactory.CreateDao<ICategoryDao>().GetLeafCategoriesWithoutMatrixBParentBySiteIdMatrixTypeIdList(siteId, matrixTypeIdList);
        }

        /// <summary>
        /// Search variant with a three-way mapping. Generic gives the values of MatrixA, MatrixD
        /// and MatrixC; Product gives MatrixA and MatrixD; anything else, including a null
        /// productType, gives MatrixC alone.
        /// </summary>
        public CategoryCollection GetLeafCategoriesWithoutMatrixBParentBySiteIdSearch(int siteId, string value, ProductType? productType)
        {
            string matrixTypeIdList = string.Empty;

            // Comparing a nullable enum with == is false when productType is null, so null falls
            // through to the final else.
            if (productType == ProductType.Generic)
            {
                matrixTypeIdList = ((int)MatrixType.MatrixA).ToString(CultureInfo.InvariantCulture) + "," + ((int)MatrixType.MatrixD).ToString(CultureInfo.InvariantCulture) + "," + ((int)MatrixType.MatrixC).ToString(CultureInfo.InvariantCulture);
            }
            else if (productType == ProductType.Product)
            {
                matrixTypeIdList = ((int)MatrixType.MatrixA).ToString(CultureInfo.InvariantCulture) + "," + ((int)MatrixType.MatrixD).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                matrixTypeIdList = ((int)MatrixType.MatrixC).ToString(CultureInfo.InvariantCulture);
            }

            return DaoFactory.CreateDao<ICategoryDao>().GetLeafCategoriesWithoutMatrixBParentBySiteIdMatrixTypeIdListSearch(siteId, value, matrixTypeIdList);
        }       

        /// <summary>
        /// Passes the site id straight to the DAO; the paged variant near the end of the class adds
        /// id and name filters.
        /// </summary>
        public CategoryCollection GetOrphanedCategoriesBySiteId(int siteId)
        {
            ICategoryDao categoryDataAccess = DaoFactory.CreateDao<ICategoryDao>();

            return categoryDataAccess.GetOrphanedCategoriesBySiteId(siteId);
        }

        /// <summary>
        /// Boolean check with the parent id first and the child id second, passed on unchanged.
        /// </summary>
        public bool IsParentCategory(int categoryId, int subcategoryId)
        {
            ICategoryDao categoryDataAccess = DaoFactory.CreateDao<ICategoryDao>();
            return categoryDataAccess.IsParentCategory(categoryId, subcategoryId);
        }

        /// <summary>
        /// Same argument order as IsParentCategory, but a different DAO query.
        /// </summary>
        public bool IsAssociatedCategory(int categoryId, int subcategoryId)
        {
            ICategoryDao categoryDataAccess = DaoFactory.CreateDao<ICategoryDao>();
            return categoryDataAccess.IsAssociatedCategory(categoryId, subcategoryId);
        }

        /// <summary>
        /// check whether enable products are exist for a category
        /// </summary>
        /// <param name="leafCategoryId"></param>
        /// <returns></returns>
        public bool IsEnabledProductsAvailable(int leafCategoryId)
        {
            return DaoFactory.CreateDao<ICategoryDao>().IsEnabledProductsAvailable(leafCategoryId);
        }

        public CategoryCollection GetCategoriesByProductId(int productId)
        {
            ICategoryDao categoryDataAccess = DaoFactory.CreateDao<ICategoryDao>();
            CategoryCollection collection = new CategoryCollection();

            return categoryDataAccess.GetCategoriesByProductId(productId);
        }

        public CategoryCollection GetCategoriesByProductId(string productIds)
        {
            ICategoryDao categoryDataAccess = DaoFactory.CreateDao<ICategoryDao>();
            CategoryCollection collection = new CategoryCollection();

            return categoryDataAccess.GetCategoriesByProductId(productIds);
        }

        public CategoryCollection GetCategoriesBySiteId(int siteId)
        {
            ICategoryDao categoryDataAccess = DaoFactory.CreateDao<ICategoryDao>();
            CategoryCollection collection = new CategoryCollection();

            return categoryDataAccess.GetCategoriesBySiteId(siteId);
        }


        /// <summary>
        /// Fetch all Category objects that have categoryType Trunk sorted in appropriate order.
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="sortBy"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public CategoryCollection GetTrunkCategoriesBySiteId(int siteId, string sortBy, string sortOrder)
        {
            ICategoryDao categoryDataAccess = DaoFactory.CreateDao<ICategoryDao>();
            return categoryDataAccess.GetTrunkCategoriesBySiteId(siteId, sortBy, sortOrder);
        }

        /// <summary>
        /// Fetchs all Category objects associated via CategoryBranch objects to a Category.
        /// </summary>
        /// <param name="categoryId"></param>
        /// <param name="sortBy"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public CategoryCollection GetChildCategoriesByCategoryId(int categoryId, string sortBy, string sortOrder)
        {
            ICategoryDao categoryDataAccess = DaoFactory.CreateDao<ICategoryDao>();
            return categoryDataAccess.GetChildCategoriesByCategoryId(categoryId, sortBy, sortOrder);
        }


        public CategoryCollection GetParentCategoriesByChildCategoryId(int childCategoryId)
        {
            ICategoryDao categoryDataAccess = DaoFactory.CreateDao<ICategoryDao>();
            return categoryDataAccess.GetParentCategoriesByChildCategoryId(childCategoryId);
        }

        public CategoryCollection GetSelectedChildCategories(int categoryId, int noOfCategories)
        {
            ICategoryDao categoryDataAccess = DaoFactory.CreateDao<ICategoryDao>();
            return categoryDataAccess.GetSelectedChildCategories(categoryId, noOfCategories);
        }

        /// <summary>
        /// Pairs each stored vendor link of the category with its Vendor, at a cost of one
        /// GetVendor call per link. The result keeps the DAO's order of links.
        /// </summary>
        public CategoryVendorInformationCollection GetCategoryVendorInformationByCategoryId(int categoryId)
        {
            ICategoryVendorDao categoryVendorDao = DaoFactory.CreateDao<ICategoryVendorDao>();
            ProductService productService = ServiceFactory.CreateService<ProductService>();
            CategoryVendorCollection vendorCollection = categoryVendorDao.GetCategoryVendorsByCategoryId(categoryId);
            CategoryVendorInformationCollection collection = new CategoryVendorInformationCollection();

            // The CategoryVendorInformation.Category property is left unset here; only Vendor and
            // CategoryVendor are filled.
            foreach (CategoryVendor categoryVendor in vendorCollection)
            {
                var vendorCategoryInformation = new CategoryVendorInformation();
                vendorCategoryInformation.Vendor = productService.GetVendor(categoryVendor.VendorId);
                vendorCategoryInformation.CategoryVendor = categoryVendor;
                collection.Add(vendorCategoryInformation);
            }
            return collection;
        }

        /// <summary>
        /// Builds one entry for every leaf category of the site that has no MatrixB parent, not
        /// just the leaves already linked to the vendor.
        /// </summary>
        public CategoryVendorInformationCollection GetCategoryVendorInformationByVendorId(int siteId, int vendorId)
        {
            CategoryCollection categoryCollection = GetLeafCategoriesWithoutMatrixBParentBySiteId(siteId);
            ICategoryVendorDao categoryVendorDao = DaoFactory.CreateDao<ICategoryVendorDao>();
            CategoryVendorInformationCollection collection = new CategoryVendorInformationCollection();

            foreach (Category category in categoryCollection)
            {
                var vendorCategoryInformation = new CategoryVendorInformation();
                vendorCategoryInformation.Category = category;
                // CategoryVendor holds whatever the DAO returns for this category and vendor pair,
                // so unlinked leaves still appear with that value.
                vendorCategoryInformation.CategoryVendor = categoryVendorDao.GetCategoryVendor(category.Id, vendorId);
                collection.Add(vendorCategoryInformation);
            }
            return collection;
        }

        public int GetCategoryProductSpecificationTypeMaxSortOrder(int categoryId)
        {
            return DaoFactory.CreateDao<ICategorySpecificationTypeDao>().GetMaxSortOrder(categoryId);
        }

        public CategorySpecificationType GetCategoryProductSpecificationTypeByCategoryIdSpecTypeId(int categoryId, int specTypeId)
        {
            return DaoFactory.CreateDao<ICategorySpecificationTypeDao>().GetCategorySpecificationTypeByCategoryIdSpecTypeId(categoryId, specTypeId);
        }

        public Category GetTrunkCategory(int categoryId)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetTrunkCategory(categoryId);
        }

        public CategoryCollection GetLeafCategories(int vendorId)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetLeafCategories(vendorId);
        }

        public CategoryVendor GetCategoryVendor(int categoryId, int vendorId)
        {
            return DaoFactory.CreateDao<ICategoryVendorDao>().GetCategoryVendor(categoryId, vendorId);
        }

        /// <summary>
        /// One-int overload looks up by the link's own id; the two-int overload above looks up by
        /// category and vendor.
        /// </summary>
        public CategoryVendor GetCategoryVendor(int categoryVendorId)
        {
            return DaoFactory.CreateDao<ICategoryVendorDao>().GetById(categoryVendorId);
        }

        /// <summary>
        /// Fetches the link and passes it to the object overload, which reads its Id and
        /// CategoryId, so the id must exist.
        /// </summary>
        public void DeleteCategoryVendor(int categoryVendorId)
        {
            CategoryVendor categoryVendor = DaoFactory.CreateDao<ICategoryVendorDao>().GetById(categoryVendorId);
            DeleteCategoryVendor(categoryVendor);
        }

        /// <summary>
        /// The row is deleted and the category then re-checked for remaining enabled items. The two
        /// steps share no TransactionScope here, so each call commits separately unless the caller
        /// supplies an ambient transaction.
        /// </summary>
        public void DeleteCategoryVendor(CategoryVendor categoryVendor)
        {
            DaoFactory.CreateDao<ICategoryVendorDao>().DeleteById(categoryVendor.Id);
            // Runs after the delete, so the removed vendor is no longer counted as an enabled
            // item.
            DisableCategoryHierarchyWithoutEnabledItems(categoryVendor.CategoryId);
        }

        public bool IsEnableAssociatedVendorExist(int leafCategoryId)
        {
            // Any count other than zero counts as an existing enabled vendor.
            return  DaoFactory.CreateDao<ICategoryDao>().GetEnableAssociatedVendorCount(leafCategoryId) != 0;
        }

        public CategoryCollection GetCategoriesBySiteIdLikeCategoryName(int siteId, string value, bool? isEnabled)
        {
            ICategoryDao categoryDataAccess = DaoFactory.CreateDao<ICategoryDao>();
            CategoryCollection collection = new CategoryCollection();

            return categoryDataAccess.GetCategoriesBySiteIdLikeCategoryName(siteId, value, isEnabled);
        }

        public CategoryCollection GetLeafCategories(int siteId, int startRowIndex, int endRowIndex)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetLeafCategories(siteId, startRowIndex, endRowIndex);
        }

        public CategoryVendorCollection GetCategoryVendors(int vendorId)
        {
            return DaoFactory.CreateDao<ICategoryVendorDao>().GetCategoryVendorsByVendorId(vendorId);
        }

        public CategoryVendorCollection GetCategoryVendorsByVendorIds(string vendorIds)
        {
            return DaoFactory.CreateDao<ICategoryVendorDao>().GetCategoryVendorsByVendorIds(vendorIds);
        }

        /// <summary>
        /// Saves one list of vendor links and deletes another in a single transaction, saves first.
        /// No Enabled comparison or category cascade runs here, unlike SaveCategoryVendor and
        /// DeleteCategoryVendor.
        /// </summary>
        public void UpdateCategoryVendorAssociations(CategoryVendorCollection saveList, CategoryVendorCollection deleteList)
        {
            ICategoryVendorDao dao = DaoFactory.CreateDao<ICategoryVendorDao>();

            using (TransactionScope scope = new TransactionScope())
            {
                foreach (CategoryVendor categoryVendor in saveList)
                {
                    dao.Save(categoryVendor);
                }
                // Deletes run after all saves, so a link that appears in both lists ends up
                // deleted.
                foreach (CategoryVendor categoryVendor in deleteList)
                {
                    dao.Delete(categoryVendor);
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// Site-wide bulk deletes follow. None of them runs a hierarchy cascade, and any ordering
        /// between them is left to the caller.
        /// </summary>
        public void DeleteCategoryVendors(int siteId)
        {
            DaoFactory.CreateDao<ICategoryVendorDao>().DeleteCategoryVendors(siteId);
        }

        public void DeleteCategoryBranches(int siteId)
        {
            DaoFactory.CreateDao<ICategoryBranchDao>().DeleteCategoryBranches(siteId);
        }

        public void DeleteCategoryParameters(int siteId)
        {
            DaoFactory.CreateDao<ICategoryParameterDao>().DeleteCategoryParameters(siteId);
        }

        public void DeleteCategories(int siteId)
        {
            DaoFactory.CreateDao<ICategoryDao>().DeleteCategories(siteId);
        }

        public CategoryCollection GetCategoriesByVendorIdProductExistence(int vendorId)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetCategoriesByVendorIdProductExistence(vendorId);
        }

        public ProductCategoryCollection GetProductCategories(int categoryId)
        {
            return DaoFactory.CreateDao<IProductCategoryDao>().GetProductCategories(categoryId);
        }

        public CategoryBranch GetCategoryBranch(int categoryBranchId)
        {
            return DaoFactory.CreateDao<ICategoryBranchDao>().GetById(categoryBranchId);
        }


        /// <summary>
        /// Recomputes the stored product count of every category of a site in batches of batchSize.
        /// Categories are read again for each batch, and the loop stops at the first empty batch.
        /// </summary>
        public void RecreateCategoriesProductCount(int siteId, int batchSize, bool includeSearchCategories)
        {
            // Starts at 1, so the DAO's startIndex is 1-based.
            int startIndex = 1;
            CategoryCollection categories = new CategoryCollection();

            if (includeSearchCategories)
            {
                categories = GetCategories(siteId, batchSize, startIndex);
            }
            else
            {
                categories = GetCategoriesWithoutSearchCategories(siteId, batchSize, startIndex);
            }

            // A batchSize of 0 or less keeps startIndex from advancing, so the loop ends only if
            // the first batch is empty.
            while (categories.Count > 0)
            {
                UpdateProductCountForCategories(categories);

                // For example, batchSize 100 asks for startIndex 1, then 101, then 201, until a
                // batch comes back empty.
                startIndex += batchSize;

                if (includeSearchCategories)
                {
                    categories = GetCategories(siteId, batchSize, startIndex);
                }
                else
                {
                    categories = GetCategoriesWithoutSearchCategories(siteId, batchSize, startIndex);
                }
            }
        }

        /// <summary>
        /// Calls UpdateProductCount once per category; the counting itself happens in the DAO.
        /// </summary>
        private void UpdateProductCountForCategories(CategoryCollection categories)
        {
            ICategoryDao dao = DaoFactory.CreateDao<ICategoryDao>();

            foreach (Category category in categories)
            {
                dao.UpdateProductCount(category.Id);
            }
        }

        /// <summary>
        /// Rebuilds product-count contribution rows for leaf categories, paged by inclusive row
        /// ranges. With batchSize 100, the ranges are 1–100, 101–200, and so on, until an empty
        /// page.
        /// </summary>
        public void RecreateCategoryProductCountContribution(int siteId, int batchSize, bool includeSearchCategories)
        {
            int startRowIndex = 1;
            int endRowIndex = batchSize;
            CategoryCollection categories = new CategoryCollection();

            if (includeSearchCategories)
            {
                categories = GetLeafCategories(siteId, startRowIndex, endRowIndex);
            }
            else
            {
                categories = GetLeafCategoriesWithoutSearchCategories(siteId, startRowIndex, endRowIndex);
            }

            while (categories.Count > 0)
            {
                UpdateCategoryProductCountContribution(categories);

                // The next start is one past the previous end, so consecutive ranges neither
                // overlap nor leave gaps.
                startRowIndex = endRowIndex + 1;
                endRowIndex += batchSize;

                if (includeSearchCategories)
                {
                    categories = GetLeafCategories(siteId, startRowIndex, endRowIndex);
                }
                else
                {
                    categories = GetLeafCategoriesWithoutSearchCategories(siteId, startRowIndex, endRowIndex);
                }
            }
        }

        private void UpdateCategoryProductCountContribution(CategoryCollection categories)
        {
            foreach (Category category in categories)
            {
                SaveCategoryProductCountContribution(category);
            }
        }

        public CategoryBranchCollection GetParentCategoryBranchListForCategory(int categoryId)
        {
            return DaoFactory.CreateDao<ICategoryBranchDao>().GetParentCategoryBranchListForCategory(categoryId);
        }

        /// <summary>
        /// Writes contribution rows for one leaf category. It writes one row for each product that
        /// counts, then one for each parent branch above the leaf that does not have a row yet.
        /// </summary>
        private void SaveCategoryProductCountContribution(Category leafCategory)
        {
            ProductCollection products = DaoFactory.CreateDao<IProductDao>().GetProductsByCategoryIdWithEnabledAssociation(leafCategory.Id);
            ProductService productService = ServiceFactory.CreateService<ProductService>();
            ICategoryProductCountContributionDao dao = DaoFactory.CreateDao<ICategoryProductCountContributionDao>();

            foreach (Product product in products)
            {
                // Finds the first enabled vendor of the product, one vendor query per product. The
                // query runs even for disabled products.
                Vendor enabledProductVendor = productService.GetVendorsByProductId(product.Id).FirstOrDefault(v => v.Enabled);

                // A product counts only when it is enabled and has at least one enabled vendor.
                // Rows written here get no existence check, unlike the branch rows below.
                if (product.Enabled && enabledProductVendor != null)
                {
                    CategoryProductCountContribution contribution = new CategoryProductCountContribution();
                    contribution.CategoryId = leafCategory.Id;
                    contribution.ProductId = product.Id;
                    contribution.Enabled = true;
                    dao.Save(contribution);
                }
            }

            // Walks the branches that have this leaf as the child, as returned by
            // GetParentCategoryBranchListForCategory.
            foreach (CategoryBranch branch in DaoFactory.CreateDao<ICategoryBranchDao>().GetParentCategoryBranchListForCategory(leafCategory.Id))
            {
                CategoryProductCountContribution contribution = dao.GetCategoryProductContribution(branch.CategoryId, branch.SubcategoryId);

                // A branch row is created only when the DAO finds none for the (CategoryId,
                // SubcategoryId) pair, so a parent shared by many leaves gets one row per branch.
                if (contribution == null)
                {
                    contribution = new CategoryProductCountContribution();
                    contribution.CategoryId = branch.CategoryId;
                    contribution.SubcategoryId = branch.SubcategoryId;
                    contribution.Enabled = true;
                    dao.Save(contribution);
                }
            }
        }

        /// <summary>
        /// Batch reader used by RecreateCategoriesProductCount; note the argument order is siteId,
        /// batchSize, then startIndex.
        /// </summary>
        public CategoryCollection GetCategories(int siteId, int batchSize, int startIndex)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetCategories(siteId, batchSize, startIndex);
        }

        /// <summary>
        /// A null siteId is passed to the DAO as is; what null selects is up to the DAO.
        /// </summary>
        public void DeleteCategoryProductCountContributions(int? siteId)
        {
            DaoFactory.CreateDao<ICategoryProductCountContributionDao>().DeleteCategoryProductCountContributionBySiteId(siteId);
        }

        /// <summary>
        /// Turns a nullable ProductType into a single MatrixType filter. Product gives MatrixA,
        /// Service gives MatrixD, any other value gives MatrixC, and null leaves the filter null.
        /// The same mapping appears in the three methods that follow.
        /// </summary>
        public CategoryCollection GetCategoriesBySiteIdCategoryTypeLikeCategoryName(int siteId, string searchText, CategoryType? categoryType, ProductType? productType, int selectLimit, bool? enabled, int? vendorId)
        {
            MatrixType? matrixType = null;

            if (productType.HasValue)
            {
                if (productType == ProductType.Product)
                {
                    matrixType = MatrixType.MatrixA;
                }
                else if (productType == ProductType.Service)
                {
                    matrixType = MatrixType.MatrixD;
                }
                else
                {
                    matrixType = MatrixType.MatrixC;
                }
            }

            return DaoFactory.CreateDao<ICategoryDao>().GetCategoriesBySiteIdCategoryTypeLikeCategoryName(siteId, searchText, categoryType, matrixType, selectLimit, enabled, vendorId);
        }

        /// <summary>
        /// Fetch all categories which are matched with the given search filters.
        /// </summary>
        /// <param name="siteId">SiteId</param>
        /// <param name="searchText">Search Text</param>
        /// <param name="selectLimit">Maximum number of items to fetch.</param>
        /// <param name="enabled">Enabled</param>
        /// <param name="vendorId">Vendor Id</param>
        /// <param name="categoryTypeIds">Category type ids</param>
        /// <param name="isFlat">Is flat view or not</param>
        /// <param name="isSearch">Is search</param>
        /// <param name="isAutoGenerated">Is auto generated</param>
        /// <returns>Categories which are matched with the given filters</returns>
        public CategoryCollection GetCategoriesBySearchFilters(int siteId, string searchText, int selectLimit, bool? enabled, int? vendorId, int[] categoryTypeIds, bool isFlat, bool isSearch, bool isAutoGenerated)
        {
            // Turns the two flags into a three-state filter. When isSearch and isFlat are equal
            // (both true or both false) the filter is null. Otherwise it is isSearch: search
            // without flat gives true, and flat without search gives false.
            var searchFlag = !(isSearch ^ isFlat)
                                 ? null
                                 : (bool?)isSearch;
            // Enumerable.ToList throws ArgumentNullException when categoryTypeIds is null, so
            // callers must pass at least an empty array.
            return DaoFactory.CreateDao<ICategoryDao>().GetCategoriesBySearchFilters(siteId, searchText, selectLimit,
                                                                                     enabled, vendorId,
                                                                                     categoryTypeIds.ToList(), searchFlag, isAutoGenerated);
        }

        /// <summary>
        /// Same ProductType-to-MatrixType mapping as the single-type method above; here
        /// categoryTypes is a string the DAO interprets.
        /// </summary>
        public CategoryCollection GetCategoriesBySiteIdCategoryTypesLikeCategoryName(int siteId, string searchText, string categoryTypes, ProductType? productType, int selectLimit, bool? enabled, int? vendorId)
        {
            MatrixType? matrixType = null;
            if (productType.HasValue)
            {
                if (productType == ProductType.Product)
                {
                    matrixType = MatrixType.MatrixA;
                }
                else if (productType == ProductType.Service)
                {
                    matrixType = MatrixType.MatrixD;
                }
                else
                {
                    matrixType = MatrixType.MatrixC;
                }
            }
            return DaoFactory.CreateDao<ICategoryDao>().GetCategoriesBySiteIdCategoryTypesLikeCategoryName(siteId, searchText, categoryTypes, matrixType, selectLimit, enabled, vendorId);
        }


        /// <summary>
        /// Same mapping again, with paging.
        /// </summary>
        public CategoryCollection GetCategoriesBySiteIdCategoryTypePageSizePageIndex(int siteId, int pageIndex, int pageSize, int? categoryType, ProductType? productType, bool? enabled, int? vendorId)
        {
            MatrixType? matrixType = null;

            if (productType.HasValue)
            {
                if (productType == ProductType.Product)
                {
                    matrixType = MatrixType.MatrixA;
                }
                else if (productType == ProductType.Service)
                {
                    matrixType = MatrixType.MatrixD;
                }
                else
                {
                    matrixType = MatrixType.MatrixC;
                }
            }

            // The DAO receives categoryType before pageIndex and pageSize, an order that differs
            // from this method's parameter list.
            return DaoFactory.CreateDao<ICategoryDao>().GetCategoriesBySiteIdCategoryTypePageIndexPageSize(siteId, categoryType, pageIndex, pageSize, matrixType, enabled, vendorId);
        }

        /// <summary>
        /// Same mapping once more, for a string list of category types with paging.
        /// </summary>
        public CategoryCollection GetCategoriesByCategoryTypes(int siteId, int pageIndex, int pageSize, string categoryTypes, ProductType? productType, bool? enabled, int? vendorId)
        {
            MatrixType? matrixType = null;

            if (productType.HasValue)
            {
                if (productType == ProductType.Product)
                {
                    matrixType = MatrixType.MatrixA;
                }
                else if (productType == ProductType.Service)
                {
                    matrixType = MatrixType.MatrixD;
                }
                else
                {
                    matrixType = MatrixType.MatrixC;
                }
            }

            return DaoFactory.CreateDao<ICategoryDao>().GetCategoriesByCategoryTypes(siteId, categoryTypes, pageIndex, pageSize, matrixType, enabled, vendorId);
        }

        public void SaveCategoryParameter(CategoryParameter categoryParameter)
        {
            DaoFactory.CreateDao<ICategoryParameterDao>().Save(categoryParameter);
        }
                
        /// <summary>
        /// The contentModified flag goes to a separate DAO save method; plain saves elsewhere in
        /// this class use Save without it.
        /// </summary>
        public void SaveProductCategory(ProductCategory productCategory, bool contentModified)
        {
            DaoFactory.CreateDao<IProductCategoryDao>().SaveWithContentModifiedStatus(productCategory, contentModified);            
        }

        public CategoryCollection GetParentCategories(int subcategoryId)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetParentCategories(subcategoryId);
        }

        /// <summary>
        /// Returns the DAO's ancestor chain for the category; GetChildCategoryHierarchy further
        /// down is the descendant counterpart.
        /// </summary>
        public CategoryCollection GetParentsHierarchy(int categoryId)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetParentsHierarchy(categoryId);                            
        }

        public ProductCategoryCollection GetProductCategoriesForProduct(int productId)
        {
            return DaoFactory.CreateDao<IProductCategoryDao>().GetProductCategoriesForProduct(productId);
        }

        public CategoryCollection GetCategoriesByVendorId(int vendorId, int siteId)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetCategoriesByVendorId(vendorId, siteId);
        }

        public SubHome GetSubHomebyId(int subHomeId)
        {
            return DaoFactory.CreateDao<ISubHomeDao>().GetById(subHomeId);
        }

        public void DeleteSubHomeById(int subHomeId)
        {
            DaoFactory.CreateDao<ISubHomeDao>().DeleteById(subHomeId);
        }

        public SubHomeCollection GetSubHomesBySiteId(int siteId, string sortExpression, string sortOrder)
        {
            return DaoFactory.CreateDao<ISubHomeDao>().GetSubHomesBySiteIdWithSorting(siteId, sortExpression, sortOrder);
        }

        public SubHomeCollection GetSubHomesBySiteId(int siteId)
        {
            return DaoFactory.CreateDao<ISubHomeDao>().GetSubHomesBySiteId(siteId);
        }

        public SubHomeCollection GetEnabledSubHomesBySiteId(int siteId)
        {
            return DaoFactory.CreateDao<ISubHomeDao>().GetEnabledSubHomesBySiteId(siteId);
        }

        public void SaveSubHome(SubHome subHome)
        {
            DaoFactory.CreateDao<ISubHomeDao>().Save(subHome);
        }

        /// <summary>
        /// Loads every sub-home of the site and picks the one with a matching id in memory. It
        /// returns null when the id is absent or belongs to another site.
        /// </summary>
        public SubHome GetSubHome(int siteId,int subHomeId)
        {
            return DaoFactory.CreateDao<ISubHomeDao>().GetSubHomesBySiteId(siteId).FirstOrDefault(s => s.Id== subHomeId);
        }
         
        public CategoryCollection GetChildCategoryHierarchy(int categoryId)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetChildrenHierarchy(categoryId);
        }
        

        public ProductCategory GetByProductIdAndCategoryId(int productId, int categoryId)
        {
            return DaoFactory.CreateDao<IProductCategoryDao>().GetByProductIdAndCategoryId(productId, categoryId);
        }             

        public CategoryCollection GetTrunkCategoriesBySiteIdManualCategoryIds(int siteId, string manualCategoryIds)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetTrunkCategoriesBySiteIdManualCategoryIds(siteId, manualCategoryIds);
        }

        public CategoryCollection GetCategoriesWithManualCategoryIds(int siteId, CategoryType categoryType, string manualCategoryIds)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetCategoriesWithManualCategoryIds(siteId, categoryType, manualCategoryIds);
        }

        public CategoryCollection GetChildCategoriesByCategoryIdProductExistenceSortedByDisplayNameWithManualCategoryIds(int categoryId, int noOfCategories, string manualCategories)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetChildCategoriesByCategoryIdProductExistenceSortedByDisplayNameWithManualCategoryIds(categoryId, noOfCategories, manualCategories);
        }

        public CategoryCollection GetChildCategoriesByCategoryIdProductOrVendorExistenceWithCategoryIds(int categoryId, string manualCategories)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetChildCategoriesByCategoryIdProductOrVendorExistenceWithCategoryIds(categoryId, Int32.MaxValue, manualCategories);
        }

        public CategoryCollection GetRecentlyModifiedIndexedCategories(int siteId, int batchSize)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetRecentlyModifiedIndexedCategories(siteId, batchSize);
        }

        public CategoryCollection GetUnindexedCategories(int siteId, int batchSize)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetUnindexedCategories(siteId, batchSize);
        }


        /// <summary>
        /// Gathers everything the category editor shows. It takes the category, its branch under
        /// the given parent, fixed URL, specifications, metadata, page metadata, parameters, search
        /// groups, aspects, guided browses, fixed guided browses, completeness factors and, when
        /// present, its URL and search options, each fetched from the service that owns it.
        /// </summary>
        public CategoryTabInformation GetCategoryTabInformation(int categoryId, int parentCategoryId)
        {
            var tabInformation = new CategoryTabInformation();
            tabInformation.Category = GetById(categoryId);
            tabInformation.ParentCategoryId = parentCategoryId;
            // parentCategoryId is passed as the parent side and categoryId as the child side of
            // the branch lookup.
            tabInformation.CategoryBranch = GetCategoryBranch(parentCategoryId, categoryId);
            var fixedUrlService = ServiceFactory.CreateService<FixedUrlService>();
            tabInformation.FixedUrlInformation = fixedUrlService.GetFixedUrlInformation(ContentType.Category, categoryId);
            var productService = ServiceFactory.CreateService<ProductService>();
            tabInformation.Specifications.AddRange(productService.GetSpecificationInformation(new []{categoryId}));
            var contentService = ServiceFactory.CreateService<ContentService>();
            tabInformation.Metadata = contentService.GetContentMetadata(1, categoryId);
            var pageService = ServiceFactory.CreateService<PageService>();
            tabInformation.ContentMetadataPageCollection.AddRange(pageService.GetPageContentMetadataList(categoryId, (int)ContentType.Category));
            tabInformation.Parameters.AddRange(GetCategoryParametersByCategoryId(categoryId));
            var searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();
            tabInformation.SearchGroups.AddRange(searchCategoryService.GetCategorySearchGroupInformation(categoryId));            
            tabInformation.SearchAspects.AddRange(searchCategoryService.GetSearchAspectInformation(categoryId));
            tabInformation.GuidedBrowses.AddRange(searchCategoryService.GetGuidedBrowseInformation(categoryId));
            tabInformation.FixedGuidedBrowses.AddRange(searchCategoryService.GetFixedGuidedBrowseInformationCollection(categoryId));
            tabInformation.CompletenessFactors.AddRange(productService.GetProductCompletenessFactors(ContentType.Category, categoryId));
            // UrlId is nullable; it is cast to int only after the null check.
            if (tabInformation.Category.UrlId != null)
            {
                var urlService = ServiceFactory.CreateService<UrlService>();
                tabInformation.CategoryUrl = urlService.GetUrlByUrlId((int)tabInformation.Category.UrlId);
            }
            if (tabInformation.Category.AutoGenerated)
            {
                var categoryService = ServiceFactory.CreateService<CategoryService>();
                tabInformation.CategorySearchOptions.AddRange(categoryService.GetCategorySearchOptionsByCategoryId(categoryId));
            }
            return tabInformation;
        }

        /// <summary>
        /// Replaces the category's search groups with the incoming set. Stored groups whose id is
        /// not in the set are deleted, and then every incoming group is saved.
        /// </summary>
        public void SaveCategorySearchGroups(Category category, CategorySearchGroupInformationCollection categorySearchGroups)
        {
            SearchCategoryService searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();
            foreach (CategorySearchGroupInformation existingCategorySearchGroupInfo in searchCategoryService.GetCategorySearchGroupInformation(category.Id))
            {
                if (categorySearchGroups.FirstOrDefault(csg => csg.CategorySearchGroup.Id == existingCategorySearchGroupInfo.CategorySearchGroup.Id) == null)
                {
                    // A group's search options are deleted before the group, so no option row is
                    // left pointing at a removed group.
                    searchCategoryService.DeleteCategorySearchGroupSearchOptionsByCategorySearchGroupId(existingCategorySearchGroupInfo.CategorySearchGroup.Id);
                    searchCategoryService.DeleteCategorySearchGroup(existingCategorySearchGroupInfo.CategorySearchGroup.Id);
                }
            }
            foreach (CategorySearchGroupInformation categorySearchGroupInformation in categorySearchGroups)
            {
                SaveCategorySearchGroupInformation(category.Id, categorySearchGroupInformation);
            }
        }

        /// <summary>
        /// Replaces the category's search aspects with the incoming set in the same way, and for
        /// each kept aspect also trims its contents.
        /// </summary>
        public void SaveCategorySearchAspects(Category category, CategorySearchAspectInformationCollection aspects)
        {
            SearchCategoryService searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();
            foreach (CategorySearchAspect existingCategorySearchAspect in searchCategoryService.GetSearchAspectsByCategoryId(category.Id))
            {
                // Matching is by aspect Id. A new incoming aspect still has its initial id here,
                // so it matches no stored aspect and removes nothing.
                if (aspects.FirstOrDefault(csa => csa.CategorySearchAspect.Id == existingCategorySearchAspect.Id) == null)
                {
                    searchCategoryService.DeleteSearchAspectContentsBySearchAspectId(existingCategorySearchAspect.Id);
                    searchCategoryService.DeleteCategorySearchAspect(existingCategorySearchAspect.Id);
                }
            }
            foreach (CategorySearchAspectInformation info in aspects)
            {
                // The aspect is saved before its contents are read, so the contents lookup uses
                // the aspect's saved Id.
                info.CategorySearchAspect.CategoryId = category.Id;
                searchCategoryService.SaveCategorySearchAspect(info.CategorySearchAspect);
                // Stored contents missing from the incoming list are deleted by Id.
                foreach (CategorySearchAspectContent content in searchCategoryService.GetSearchAspectContentsBySearchAspectId(info.CategorySearchAspect.Id))
                {
                    if (info.Contents.FirstOrDefault(st => st.Id == content.Id) == null)
                    {
                        searchCategoryService.DeleteCategorySearchAspectContent(content.Id);
                    }
                }
                // Only contents with Id 0 are saved. Contents that already exist are kept but not
                // re-saved, so edits to them are not written here.
                foreach (CategorySearchAspectContent content in info.Contents)
                {
                    if (content.Id == 0)
                    {
                        content.CategorySearchAspectId = info.CategorySearchAspect.Id;
                        searchCategoryService.SaveCategorySearchAspectContent(content);
                    }
                }
            }
        }

        /// <summary>
        /// Completes and saves a category's fixed URL. It picks the page by category kind when
        /// PageId is 0, builds the URL and query string when Url is empty, and otherwise only adds,
        /// replaces or removes the "soids" query entry. The last step is SaveFixedUrlInformation.
        /// </summary>
        public void SaveFixedUrl(Category category, FixedUrlInformation fixedUrlInformation, int siteId, int parentCategoryId, int trunkCategoryId, int grandparentId, CategorySearchOptionCollection categorySearchOptions = null)
        {
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            FixedUrlService fixedUrlService = ServiceFactory.CreateService<FixedUrlService>();
            String pageType = String.Empty;
            FixedUrl fixedUrl = fixedUrlInformation.FixedUrl;
            // PageId 0 means no page is assigned yet, so one is chosen from the category's kind.
            if (fixedUrl.PageId == 0)
            {
                // The choice is made in this order: any MatrixB category gets "CategoryMatrix"; a
                // leaf gets "VendorMatrix" for MatrixC and "VerticalMatrix" otherwise; every other
                // category gets "ProductDirectoryBranch".
                if (category.MatrixType == MatrixType.MatrixB)
                {
                    pageType = "CategoryMatrix";
                }
                else if (category.Type == CategoryType.Leaf)
                {
                    if (category.MatrixType == MatrixType.MatrixC) 
                    {
                            pageType = "VendorMatrix";
                    }
                    else
                    {
                        pageType = "VerticalMatrix";
                    }
                }
                else
                {
                    pageType = "ProductDirectoryBranch";
                }
                // The page is looked up by site and page-type name, and its Id is used directly.
                Page page = siteService.GetPage(siteId, pageType);
                fixedUrl.PageId = page.Id;
            }
            // An empty Url means a full rebuild: the query string, URL, site, content type,
            // content id and Enabled are all set below. A non-empty Url keeps everything except
            // the "soids" entry.
            if (string.IsNullOrEmpty(fixedUrl.Url))
            {
                String queryString = String.Empty;

                // Builds the query from positive ids only. For example, parent 12 and grandparent
                // 3 give "pcatid=12&gpcatid=3", while parent 0 and grandparent 3 give "gpcatid=3".
                if (parentCategoryId > 0)
                {
                    queryString += "pcatid=" + parentCategoryId;
                }

                // An "&" is added only when something came before, so the query never starts with
                // a separator.
                if (grandparentId > 0)
                {
                    if (!string.IsNullOrEmpty(queryString))
                    {
                        queryString += "&";
                    }
                    queryString += "gpcatid=" + grandparentId;
                }

                // Adds "soids=" followed by StringHelper's comma-separated list of the options'
                // SearchOptionId values, only when at least one option is given.
                if (categorySearchOptions != null && categorySearchOptions.Any())
                {
                    if (!string.IsNullOrEmpty(queryString))
                    {
                        queryString += "&";
                    }
                    queryString += "soids=" + StringHelper.GetCommaSeparatedString(categorySearchOptions, x => x.SearchOptionId);
                }

                StringBuilder url = new StringBuilder();
                // The trunk is loaded even for trunk categories, but it is only used on the
                // non-trunk path.
                Category trunkCategory = GetById(trunkCategoryId);
                // A non-trunk URL is the trunk's stored fixed URL followed by "{id}-{formatted
                // name}/". For example, a trunk URL "/tools/" and category 42 give "/tools/42-"
                // plus StringHelper.FormatUrl(category.Name) and "/".
                if (category.Type != CategoryType.Trunk)
                {
                    if (trunkCategory != null)
                {
                    FixedUrl trunkFixedUrl = siteService.GetFixedUrl(ContentType.Category, trunkCategory.Id);
                    url.Append(trunkFixedUrl.Url + category.Id.ToString(CultureInfo.InvariantCulture) + "-" +
                               StringHelper.FormatUrl(category.Name) + "/");
                    }
                    else
                    {
                        // A non-trunk category whose trunkCategoryId finds no category stops here
                        // with MelraDexException, before anything is saved.
                        throw new MelraDexException("Invalid trunk category.");
                    }
                }
                else
                {
                    // A trunk gets a root-level URL: its formatted name between two slashes.
                    string categoryName = StringHelper.FormatUrl(category.Name);
                    url.AppendFormat("/{0}/", categoryName);
                }

                // These fields are written only when the URL was empty; an existing fixed URL
                // keeps its site, content type, content id and Enabled as given.
                fixedUrl.Url = url.ToString();
                fixedUrl.SiteId = siteId;
                fixedUrl.ContentType = ContentType.Category;
                fixedUrl.ContentId = category.Id;
                fixedUrl.QueryString = queryString;
                fixedUrl.Enabled = true;
            }
            else if (categorySearchOptions != null && categorySearchOptions.Any())
            {
                // An existing Url with search options only updates "soids". An empty query string
                // becomes just "soids=..."; otherwise the query is parsed and the entry is set or
                // added.
                if (string.IsNullOrEmpty(fixedUrl.QueryString))
                {
                    fixedUrl.QueryString = "soids=" + StringHelper.GetCommaSeparatedString(categorySearchOptions, x => x.SearchOptionId);
                }
                else
                {
                    // HttpUtility.ParseQueryString returns a collection whose ToString url-encodes
                    // the values, so the result is run through UrlDecode to keep commas and
                    // similar characters literal.
                    NameValueCollection query = HttpUtility.ParseQueryString(fixedUrl.QueryString);
                    if (!string.IsNullOrEmpty(query["soids"]))
                    {
                        query["soids"] = StringHelper.GetCommaSeparatedString(categorySearchOptions, x => x.SearchOptionId);
                    }
                    else
                    {
                        query.Add("soids", StringHelper.GetCommaSeparatedString(categorySearchOptions, x => x.SearchOptionId));
                    }
                    // Other query entries, such as pcatid and gpcatid, survive the parse and
                    // rebuild.
                    fixedUrl.QueryString = HttpUtility.UrlDecode(query.ToString());
                }
            }
            else if (fixedUrl.QueryString != null)
            {
                // With no search options and a non-null query string, an existing "soids" entry is
                // removed and the rest of the query is rebuilt the same way. A query without
                // "soids" is left untouched.
                NameValueCollection query = HttpUtility.ParseQueryString(fixedUrl.QueryString);
                if (query["soids"] != null)
                {
                    query.Remove("soids");
                    fixedUrl.QueryString = HttpUtility.UrlDecode(query.ToString());
                }
            }

            // This method updates the Category table with the urlId.  
            fixedUrlService.SaveFixedUrlInformation(fixedUrlInformation);
        }

        /// <summary>
        /// Runs the same parent-link, matrix-type and leaf A/D handling as SaveCategoryInformation,
        /// but it neither saves the category nor opens its own TransactionScope; the cascades it
        /// calls open their own scopes.
        /// </summary>
        public void SaveCategoryTabInformation(int parentCategoryId, Category category, CategoryBranch catBranch)
        {
            var catDataAccess = DaoFactory.CreateDao<ICategoryDao>();

            Category beforeSaveInstance = null;
            // The stored copy is the only source of the old values, so this must run before the
            // category's new values are saved. If it runs after, old and new matrix types are the
            // same and none of the branches below fire.
            if (category.Id > 0)
            {
                beforeSaveInstance = catDataAccess.GetById(category.Id);
            }

            // Same parent-link step as in SaveCategoryInformation, including the generic product
            // for MatrixB parents.
            if (parentCategoryId > 0)
            {
                // Save the genereic product and product category
                SaveGenericProductAndCategoryProduct(parentCategoryId, catBranch, category);
            }

            // Other type to MatrixB: disable the hierarchy, then drop branches and product links.
            if (category.MatrixType == MatrixType.MatrixB)
            {
                if (beforeSaveInstance != null)
                {
                    if (beforeSaveInstance.MatrixType != MatrixType.MatrixB)
                    {
                        DisableCategoryHierarchy(category.Id);
                        DeleteCategoryBranchesByCategoryId(category.Id);
                        DeleteProductCategories(category.Id);
                    }
                }
            }

            // MatrixB to another type: the clean-up that also deletes the children's products.
            if (category.MatrixType != MatrixType.MatrixB)
            {
                if (beforeSaveInstance != null)
                {
                    if (beforeSaveInstance.MatrixType == MatrixType.MatrixB)
                    {
                        DisableAndDeleteCategoriesAndProducts(category.Id);
                    }
                }
            }

            // Leaf switching between MatrixA and MatrixD, read as (new A and old D) or (new D and
            // old A).
            if (beforeSaveInstance != null)
            {
                if (category.IsLeaf())
                {
                    if (category.MatrixType == MatrixType.MatrixA && beforeSaveInstance.MatrixType == MatrixType.MatrixD || category.MatrixType == MatrixType.MatrixD && beforeSaveInstance.MatrixType == MatrixType.MatrixA)
                    {
                        DisableCategoryHierarchyForNotMatchingProductCategoryType(category);
                    }
                }
            }
        }

        /// <summary>
        /// A null collection is skipped. Each parameter gets the category id and is saved; stored
        /// parameters missing from the collection remain.
        /// </summary>
        public void SaveCategoryParameters(Category category, CategoryParameterCollection parameters)
        {
            if (parameters != null)
            {
                ICategoryParameterDao catParamDao = DaoFactory.CreateDao<ICategoryParameterDao>();
                foreach (CategoryParameter catParam in parameters)
                {
                    catParam.CategoryId = category.Id;
                    catParamDao.Save(catParam);
                }
            }
        }

        /// <summary>
        /// A null metadata object is skipped. SiteId, ContentType and ContentId are all taken from
        /// the category before the save.
        /// </summary>
        public void SaveCategoryMetadata(Category category, ContentMetadata metadata)
        {
            if (metadata != null)
            {
                ContentService contentService = ServiceFactory.CreateService<ContentService>();
                metadata.SiteId = category.SiteId;
                metadata.ContentType = ContentType.Category;
                metadata.ContentId = category.Id;
                contentService.SaveContentMetadata(metadata);
            }
        }

        /// <summary>
        /// Replaces the category's specification join rows with the incoming set. Stored rows whose
        /// SpecificationTypeId is not among the incoming SpecificationType ids are deleted, then
        /// each incoming row is saved with the category id.
        /// </summary>
        public void SaveCategorySpecifications(Category category, SpecificationInformationCollection specifications)
        {
            ProductService productService = ServiceFactory.CreateService<ProductService>();
            // FirstOrDefault on a null collection throws ArgumentNullException, so specifications
            // must not be null.
            foreach (CategorySpecificationType categorySpecificationType in productService.GetCategoryProductSpecificationTypeByCategoryId(category.Id))
            {
                if (specifications.FirstOrDefault(cs => cs.SpecificationType.Id == categorySpecificationType.SpecificationTypeId) == null)
                {
                    productService.DeleteCategorySpecification(categorySpecificationType.Id);
                }
            }
            // Only CategoryId is set here, so each incoming CategorySpecificationType must already
            // carry its SpecificationTypeId.
            foreach (SpecificationInformation specifcationInformation in specifications)
            {
                specifcationInformation.CategorySpecificationType.CategoryId = category.Id;
                SaveCategorySpecificationType(specifcationInformation.CategorySpecificationType);
            }
        }

        /// <summary>
        /// Deletes the removed associations first, then saves the new ones with AssociatedContentId
        /// set to this category. Only the new ones are stamped with the category id.
        /// </summary>
        public void SaveCategoryAssociations(Category category, ContentToContentCollection newAssociations, ContentToContentCollection deletedAssociations)
        {
            ContentService contentService = ServiceFactory.CreateService<ContentService>();
            foreach (ContentToContent content in deletedAssociations)
            {
                contentService.DeleteContentToContent(content);
            }
            foreach (ContentToContent content in newAssociations)
            {
                content.AssociatedContentId = category.Id;
                contentService.SaveContentToContent(content);
            }
        }

        /// <summary>
        /// Propagates Enabled only for an existing category whose flag differs from the stored
        /// copy; a null stored copy means the category is new and nothing happens.
        /// </summary>
        public void SaveCategoryHierarchy(Category savedCategory, Category beforeSaveCategory)
        {
            if (beforeSaveCategory != null && savedCategory.Enabled != beforeSaveCategory.Enabled)
            {
                SaveCategoryHierarchy(savedCategory);
            }
        }

        /// <summary>
        /// Saves a category while routing any change to Enabled through the hierarchy rules instead
        /// of writing the flag directly.
        /// </summary>
        public void SaveCategory(Category category)
        {
            ICategoryDao categoryDataAccess = DaoFactory.CreateDao<ICategoryDao>();
            Category beforeSaveInstance = null;
            if (category.Id > 0)
            {
                beforeSaveInstance = categoryDataAccess.GetById(category.Id);
            }
            // A new category is always stored disabled, whatever the caller set. It can become
            // enabled later through the enable cascades, for example when a vendor link or a
            // branch is enabled.
            if (beforeSaveInstance == null)
            {
                category.Enabled = false;
                categoryDataAccess.Save(category);
            }
            else
            {
                // An existing category is first saved with its stored Enabled value. For example,
                // stored false and requested true: the row is saved with false, then Enabled is
                // set to true in memory and SaveCategoryHierarchy runs EnableCategoryHierarchy.
                // That cascade decides whether the category really ends up enabled.
                bool enabled = category.Enabled;
                category.Enabled = beforeSaveInstance.Enabled;
                categoryDataAccess.Save(category);
                // An unchanged Enabled flag leaves the plain save above as the only write.
                if (enabled != beforeSaveInstance.Enabled)
                {
                    category.Enabled = enabled;
                    SaveCategoryHierarchy(category);
                }
            }
        }

        /// <summary>
        /// Saves the row as given, with no snapshot and no cascade; the fixed-guided-browse code
        /// uses this when it has already decided the Enabled value.
        /// </summary>
        public void SaveCategoryOnly(Category category)
        {
            DaoFactory.CreateDao<ICategoryDao>().Save(category);
        }

        /// <summary>
        /// Saves the incoming vendor links for a category and deletes the stored links that are not
        /// in the set. Both steps go through the single-link methods, so each change can start its
        /// own cascade.
        /// </summary>
        public void SaveCategoryVendors(Category category, CategoryVendorCollection categoryVendors)
        {
            // The stored links are read before any save, so links created below are not in this
            // snapshot and are never considered for deletion.
            CategoryVendorCollection savedCategoryVendors = DaoFactory.CreateDao<ICategoryVendorDao>().GetCategoryVendorsByCategoryId(category.Id);
            foreach (CategoryVendor categoryVendor in categoryVendors)
            {
                categoryVendor.CategoryId = category.Id;
                SaveCategoryVendor(categoryVendor);
            }
            // A stored link survives only when an incoming link has the same Id; each removed link
            // is deleted and its category re-checked for remaining enabled items.
            foreach (CategoryVendor existingCategoryVendor in savedCategoryVendors)
            {
                CategoryVendor categoryVendor = categoryVendors.FirstOrDefault(c => c.Id == existingCategoryVendor.Id);
                if (categoryVendor == null)
                {
                    DeleteCategoryVendor(existingCategoryVendor);
                }
            }
        }
        
        /// <summary>
        /// Chooses a direction from the category's current in-memory Enabled flag, not from the
        /// stored row.
        /// </summary>
        public void SaveCategoryHierarchy(Category category)
        {
            if (category.Enabled)
            {
                EnableCategoryHierarchy(category);
            }
            else
            {
                DisableCategoryHierarchy(category);
            }
        }

        /// <summary>
        /// Loads the category by id; the object overload then reads and writes it.
        /// </summary>
        public void DisableCategoryHierarchy(int categoryId)
        {
            Category category = GetCategory(categoryId);
            DisableCategoryHierarchy(category);
        }

        /// <summary>
        /// Disables one category and spreads the change through the graph inside a transaction.
        /// </summary>
        public void DisableCategoryHierarchy(Category category)
        {
            ProductService productService = ServiceFactory.CreateService<ProductService>();
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();

            // The default TransactionScope joins any ambient transaction, so when it is called
            // from a save that is already in a scope, its Complete commits nothing on its own.
            using (TransactionScope transactionScope = new TransactionScope())
            {
                // The category is saved as disabled before any cascade. The counts read next, such
                // as a parent's enabled-child count, must already see it as disabled or the
                // parents would never qualify.
                category.Enabled = false;
                categoryDao.Save(category);

                // Which steps run depends on the category's kind. A leaf disables its products
                // that have no other enabled leaf category and then its parents. A trunk disables
                // only its children. A branch disables both its parents and its children.
                if (category.IsLeaf())
                {
                    productService.DisableProductsWithoutEnableLeafCategories(category.Id);
                }
                // Trunks are top-level, so no upward walk is needed for them.
                if (!category.IsTrunk())
                {
                    DisableParentCategories(category);
                }
                // Leaves have no children to walk.
                if (!category.IsLeaf())
                {
                    DisableChildCategories(category);                    
                }
                transactionScope.Complete();            
            }
        }

        /// <summary>
        /// Loads the leaf by id and defers to the object overload.
        /// </summary>
        public void DisableCategoryHierarchyWithoutEnabledItems(int leafCategoryId)
        {
            DisableCategoryHierarchyWithoutEnabledItems(GetCategory(leafCategoryId));
        }

        /// <summary>
        /// Disables the category and its hierarchy only when EnableItemsExistForCategory(Category)
        /// finds no external URL, enabled product, enabled vendor or enabled fixed guided browse.
        /// </summary>
        public void DisableCategoryHierarchyWithoutEnabledItems(Category leafCategory)
        {
            if (!EnableItemsExistForCategory(leafCategory))
            {
                DisableCategoryHierarchy(leafCategory);            
            }            
        }

        /// <summary>
        /// Does nothing for an enabled product. For a disabled product, it re-checks every category
        /// that holds the product and disables those left with no enabled items.
        /// </summary>
        public void DisableCategoriesWithoutEnabledItemsForProduct(Product product)
        {
            if (!product.Enabled)
            {
                foreach (Category category in GetCategoriesByProductId(product.Id))
                {
                    DisableCategoryHierarchyWithoutEnabledItems(category);
                }
            }
        }

        /// <summary>
        /// Only a product that has become disabled is handled; enabling a product starts no
        /// category cascade from here.
        /// </summary>
        public void SaveCategoriesWhenProductEnabledStatusChanged(Product product)
        {
            if (!product.Enabled)
            {
                DisableCategoriesWithoutEnabledItemsForProduct(product);
            }            
        }

        /// <summary>
        /// Spreads a vendor's Enabled change to every category linked to it, loading each category
        /// once to check its current state.
        /// </summary>
        public void SaveCategoriesWhenVendorEnabledStatusChanged(Vendor vendor)
        {
            CategoryVendorCollection categoryVendors = GetCategoryVendors(vendor.Id);

            // An enabled vendor enables the hierarchy of each linked category that is currently
            // disabled.
            if (vendor.Enabled)
            {
                foreach (CategoryVendor categoryVendor in categoryVendors)
                {
                    if (!GetCategory(categoryVendor.CategoryId).Enabled)
                    {
                        EnableCategoryHierarchy(categoryVendor.CategoryId);
                    }
                }
            }
            else
            {
                // A disabled vendor disables each linked enabled category whose remaining items do
                // not keep it enabled.
                foreach (CategoryVendor categoryVendor in categoryVendors)
                {
                    if (GetCategory(categoryVendor.CategoryId).Enabled)
                    {
                        DisableCategoryHierarchyWithoutEnabledItems(categoryVendor.CategoryId);
                    }
                }
            }
        }

        /// <summary>
        /// Walks upward breadth-first from a category that has just been disabled. A parent is
        /// disabled only when it has no enabled children left and no fixed guided browse points to
        /// it. Each disabled parent's own enabled parents are then queued. For example, leaf L
        /// under branch B under trunk T: if B still has another enabled child, B stays enabled and
        /// T is never reached.
        /// </summary>
        public void DisableParentCategories(Category category)
        {
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();
            Queue<Category> categoryQueue = new Queue<Category>();
            // Only enabled direct parents are queued at the start; disabled ones need no change.
            foreach (Category parentCategory in categoryDao.GetParentCategoriesByChildCategoryId(category.Id))
            {
                if (parentCategory.Enabled)
                {
                    categoryQueue.Enqueue(parentCategory);
                }
            }
            List<Category> recentlyDisabledCategories = new List<Category>();
            // The queue empties once no parent qualifies, so the walk stops at the first ancestor
            // that is still in use on each path.
            while (categoryQueue.Count > 0)
            {
                Category disablingCategory = categoryQueue.Dequeue();
                int noOfEnabledChildren = categoryDao.GetEnabledChildCount(disablingCategory.Id);
                bool fixedGuidedBrowseIsPointingToCategory = FixedGuidedBrowseExistsForCategory(disablingCategory);
                // Both conditions must hold: zero enabled children, as counted by the DAO, and no
                // enabled fixed guided browse for the category.
                if (noOfEnabledChildren == 0 && !fixedGuidedBrowseIsPointingToCategory)
                {
                    disablingCategory.Enabled = false;
                    categoryDao.Save(disablingCategory);
                    recentlyDisabledCategories.Add(disablingCategory);

                    // Trunks have no parents, so the climb stops at them.
                    if (!disablingCategory.IsTrunk())
                    {
                        foreach (Category immediateParent in categoryDao.GetParentCategoriesByChildCategoryId(disablingCategory.Id))
                        {
                            // A parent is queued only if it is enabled, not already waiting, and
                            // not disabled earlier in this walk. Several children sharing one
                            // parent therefore queue it once.
                            if (immediateParent.Enabled && categoryQueue.Count(p => p.Id == immediateParent.Id) == 0 && recentlyDisabledCategories.Count(v => v.Id == immediateParent.Id) == 0)
                            {
                                categoryQueue.Enqueue(immediateParent);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks downward breadth-first from a category that has just been disabled. A child is
        /// disabled only when it has no enabled parents left, so a child with another enabled
        /// parent stays enabled and its subtree is not visited.
        /// </summary>
        public void DisableChildCategories(Category category)
        {
            ProductService productService = ServiceFactory.CreateService<ProductService>();
            Queue<Category> categoryQueue = new Queue<Category>();
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();
            // Int32.MaxValue is passed as the child count, the largest possible limit.
            foreach (Category childCategory in categoryDao.GetChildCategoriesByCategoryId(category.Id, Int32.MaxValue))
            {
                if (childCategory.Enabled)
                {
                    categoryQueue.Enqueue(childCategory);
                }
            }
            List<Category> recentlyDisabledCategories = new List<Category>();
            while (categoryQueue.Count > 0)
            {
                Category disablingCategory = categoryQueue.Dequeue();
                // The parent that started the walk was saved disabled earlier, so this count no
                // longer includes it.
                if (categoryDao.GetEnabledParentCount(disablingCategory.Id) == 0)
                {
                    disablingCategory.Enabled = false;
                    categoryDao.Save(disablingCategory);
                    recentlyDisabledCategories.Add(disablingCategory);

                    // A disabled leaf passes the work to ProductService for its products; a
                    // disabled non-leaf queues its enabled children.
                    if (disablingCategory.IsLeaf())
                    {
                        productService.DisableProductsWithoutEnableLeafCategories(disablingCategory.Id);
                    }
                    else
                    {
                        // The queue and recently-disabled checks below keep a child shared by
                        // several disabled parents from being queued twice.
                        foreach (Category immediateChild in categoryDao.GetChildCategoriesByCategoryId(disablingCategory.Id, Int32.MaxValue))
                        {
                            if (immediateChild.Enabled && categoryQueue.Count(p => p.Id == immediateChild.Id) == 0 && recentlyDisabledCategories.Count(v => v.Id == immediateChild.Id) == 0)
                            {
                                categoryQueue.Enqueue(immediateChild);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves a parent-child link and, when it is new or its Enabled flag changed, spreads that
        /// state to both ends inside one transaction.
        /// </summary>
        public void SaveCategoryBranch(CategoryBranch categoryBranch)
        {
            CategoryBranch beforeSaveInstance = null;

            // Id 0 marks a new branch. Its BranchType is computed from the two categories' types,
            // which throws KeyNotFoundException for unmapped pairs such as a Leaf parent, before
            // anything is saved.
            if (categoryBranch.Id == 0)
            {
                Category parentCategory = GetCategory(categoryBranch.CategoryId);
                Category subCategory = GetCategory(categoryBranch.SubcategoryId);
                categoryBranch.BranchType = GetCategoryBranchType(parentCategory.Type, subCategory.Type);
            }
            else
            {
                // An existing branch is read back by id only to compare its Enabled flag.
                beforeSaveInstance = GetCategoryBranch(categoryBranch.Id);
            }
            ICategoryBranchDao categoryBranchDao = DaoFactory.CreateDao<ICategoryBranchDao>();

            // The save and the cascade share this scope, or an enclosing one, so a failing cascade
            // undoes the branch save too.
            using (TransactionScope transactionScope = new TransactionScope())
            {
                categoryBranchDao.Save(categoryBranch);

                // A new branch always starts a cascade: enabled branches run the enable path and
                // disabled ones the disable path.
                if (beforeSaveInstance == null || beforeSaveInstance.Enabled != categoryBranch.Enabled)
                {
                    SaveCategoryHierarchy(categoryBranch);
                }
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Picks the direction from the branch's in-memory Enabled flag.
        /// </summary>
        public void SaveCategoryHierarchy(CategoryBranch categoryBranch)
        {
            if (categoryBranch.Enabled)
            {
                EnableCategoryHierarchy(categoryBranch);
            }
            else
            {
                DisableCategoryHierarchy(categoryBranch);
            }
        }

        /// <summary>
        /// Re-checks both ends of a link that was removed or disabled. Each end is handled on its
        /// own: the parent loses the link as a child and the subcategory loses it as a parent.
        /// </summary>
        public void DisableCategoryHierarchy(CategoryBranch categoryBranch)
        {
            ProductService productService = ServiceFactory.CreateService<ProductService>();
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();
            Category parentCategory = GetCategory(categoryBranch.CategoryId);
            // The parent is disabled only if it is still enabled and now has zero enabled
            // children, as the DAO counts them; it then cascades both upward and downward.
            if (parentCategory.Enabled && categoryDao.GetEnabledChildCount(categoryBranch.CategoryId) == 0)
            {
                parentCategory.Enabled = false;
                categoryDao.Save(parentCategory);
                DisableParentCategories(parentCategory);
                // Cascading downward from the parent only reaches children that have no other
                // enabled parent.
                DisableChildCategories(parentCategory);
            }
            Category subCategory = GetCategory(categoryBranch.SubcategoryId);
            // The subcategory is disabled only if it is enabled and now has zero enabled parents.
            if (subCategory.Enabled && categoryDao.GetEnabledParentCount(categoryBranch.SubcategoryId) == 0)
            {
                subCategory.Enabled = false;
                categoryDao.Save(subCategory);
                // A disabled leaf only passes its products on. A disabled non-leaf walks both
                // upward and downward, the same as the parent side.
                if (subCategory.IsLeaf())
                {
                    productService.DisableProductsWithoutEnableLeafCategories(subCategory.Id);
                }
                else
                {
                    DisableParentCategories(subCategory);
                    DisableChildCategories(subCategory);                
                }
            }
        }

        /// <summary>
        /// Enables the hierarchy of each disabled end of the link, the parent first and then the
        /// subcategory. An end that is already enabled is skipped, and each enable still depends on
        /// the rules in EnableCategoryHierarchy(Category).
        /// </summary>
        public void EnableCategoryHierarchy(CategoryBranch categoryBranch)
        {    
            Category parentCategory = GetCategory(categoryBranch.CategoryId);
            if (!parentCategory.Enabled)
            {
                EnableCategoryHierarchy(parentCategory);
            }
            Category subCategory = GetCategory(categoryBranch.SubcategoryId);
            if (!subCategory.Enabled)
            {
                EnableCategoryHierarchy(subCategory);
            }
        }
        
        /// <summary>
        /// Loads the category by id and defers to the object overload.
        /// </summary>
        public void EnableCategoryHierarchy(int categoryId)
        {
            Category category = GetCategory(categoryId);
            EnableCategoryHierarchy(category);
        }

        /// <summary>
        /// Enables a category together with the paths to its leaves that have something enabled. A
        /// leaf counts only if EnableItemsExistForCategory(Category) finds an item. A non-leaf
        /// gathers its qualifying leaves and, when there are none, enables itself only if it has an
        /// external URL or an enabled fixed guided browse.
        /// </summary>
        public void EnableCategoryHierarchy(Category category)
        {
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();
            StringBuilder LeafCategoryIds = new StringBuilder();

            // A leaf contributes just its own id, with no trailing comma, for example "42".
            if (category.IsLeaf())
            {
                if (EnableItemsExistForCategory(category))
                {
                    LeafCategoryIds.Append(category.Id);
                }
            }
            else
            {
                // A non-leaf collects ids with a trailing comma. For example, leaves 3 and 7 where
                // only 3 has enabled items give "3,"; the DAO receives the string unchanged.
                foreach (Category leafCategory in categoryDao.GetLeafCategoriesByCategoryId(category.Id))
                {
                    if (EnableItemsExistForCategory(leafCategory))
                    {
                        LeafCategoryIds.Append(leafCategory.Id);
                        LeafCategoryIds.Append(",");
                    }
                }
                // With no qualifying leaves, a non-leaf that has neither a URL nor a fixed guided
                // browse stays as it is.
                if (LeafCategoryIds.Length == 0)
                {
                    // This is the only path where the category itself is saved as enabled in this
                    // method; the leaf-driven path below relies on the DAO's disabled-children
                    // query.
                    if (category.UrlId != null || FixedGuidedBrowseExistsForCategory(category))
                    {
                        category.Enabled = true;
                        categoryDao.Save(category);
                        EnableParentCategories(category);
                    }
                }
            }

            // Only runs when at least one id was collected. A leaf without items and a non-leaf
            // that took the URL or fixed-guided-browse path both skip it.
            if (LeafCategoryIds.Length > 0)
            {
                EnableCategoryHierarchy(category, LeafCategoryIds.ToString());
            }
        }

        /// <summary>
        /// Enables the disabled categories that GetDisabledChildCategories returns for this
        /// category and the leaf id string. The category's parents are then enabled when it is not
        /// a trunk.
        /// </summary>
        private void EnableCategoryHierarchy(Category category, string leafCategoryIds)
        {
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();
            // Each returned category is saved as enabled one at a time; which categories are
            // returned depends entirely on the DAO query.
            foreach (Category disabledChild in categoryDao.GetDisabledChildCategories(category.Id, leafCategoryIds))
            {
                disabledChild.Enabled = true;
                categoryDao.Save(disabledChild);
            }
            // Trunks have no parents, so the upward step is skipped.
            if (!category.IsTrunk())
            {
                EnableParentCategories(category);
            }
        }

        /// <summary>
        /// Checks enabled products first and asks about vendors only when there are none. External
        /// URLs and fixed guided browses are not considered by this overload.
        /// </summary>
        public bool EnableItemsExistForCategory(int leafCategoryId)
        {
            bool enableItemsExist = IsEnabledProductsAvailable(leafCategoryId);
            if (enableItemsExist == false)
            {
                enableItemsExist = IsEnableAssociatedVendorExist(leafCategoryId);
            }
            return enableItemsExist;
        }

        /// <summary>
        /// Walks upward breadth-first and enables every disabled ancestor of the category, with no
        /// further checks. Ancestors that are already enabled are not queued, so their own
        /// ancestors are not visited through them.
        /// </summary>
        public void EnableParentCategories(Category category)
        {
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();
            Queue<Category> categoryQueue = new Queue<Category>();
            // Only disabled direct parents are queued at the start.
            foreach (Category parentCategory in categoryDao.GetParentCategoriesByChildCategoryId(category.Id))
            {
                if (!parentCategory.Enabled)
                {
                    categoryQueue.Enqueue(parentCategory);
                }
            }
            List<Category> recentlyEnabledCategories = new List<Category>();
            while (categoryQueue.Count > 0)
            {
                Category enablingCategory = categoryQueue.Dequeue();
                // Unlike the disable walk, an ancestor is enabled as soon as it is dequeued,
                // without counting its children.
                enablingCategory.Enabled = true;
                categoryDao.Save(enablingCategory);
                recentlyEnabledCategories.Add(enablingCategory);

                // The climb stops at trunks.
                if (!enablingCategory.IsTrunk())
                {
                    foreach (Category immediateParent in categoryDao.GetParentCategoriesByChildCategoryId(enablingCategory.Id))
                    {
                        // The queue and recently-enabled checks stop a shared ancestor from being
                        // saved twice when several paths lead to it.
                        if (!immediateParent.Enabled && categoryQueue.Count(p => p.Id == immediateParent.Id) == 0 && recentlyEnabledCategories.Count(v => v.Id == immediateParent.Id) == 0)
                        {
                            categoryQueue.Enqueue(immediateParent);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same DAO call as GetById; used by the hierarchy methods in this class.
        /// </summary>
        public Category GetCategory(int categoryId)
        {
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();
            return categoryDao.GetById(categoryId);
        }


        /// <summary>
        /// Fetch categories which which use the given siteid,category type and pagination attributes.
        /// </summary>
        /// <param name="siteId">SiteId</param>
        /// <param name="categoryType">Category Type</param>
        /// <param name="startIndex">Start Index</param>
        /// <param name="endIndex">End Index</param>
        /// <returns>Categories</returns>
        public CategoryCollection GetCategoriesBySiteIdCategoryTypeWithPaging(int siteId, CategoryType categoryType, int startIndex, int endIndex)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetCategoriesBySiteIdCategoryTypeWithPaging(siteId, categoryType, startIndex, endIndex);            
        }

        /// <summary>
        /// Paged by inclusive start and end row indexes, as in
        /// RecreateCategoryProductCountContribution.
        /// </summary>
        public CategoryCollection GetLeafCategoriesWithoutSearchCategories(int siteId, int startRowIndex, int endRowIndex)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetLeafCategoriesWithoutSearchCategories(siteId, startRowIndex, endRowIndex);
        }

        /// <summary>
        /// Batch reader for RecreateCategoriesProductCount when search categories are excluded.
        /// </summary>
        public CategoryCollection GetCategoriesWithoutSearchCategories(int siteId, int batchSize, int startIndex)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetCategoriesWithoutSearchCategories(siteId, batchSize, startIndex);
        }

        /// <summary>
        /// Clears every contribution row in one DAO call, with no site filter.
        /// </summary>
        public void TruncateCategoryProductCountContributions()
        {
            DaoFactory.CreateDao<ICategoryProductCountContributionDao>().TruncateCategoryProductCountContributions();
        }

        public Category GetCategoryForCompareProductsInSameCategory(string productIds)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetCategoryForCompareProductsInSameCategory(productIds);
        }

        public CategoryCollection GetLeafCategoriesWithoutHiddenCategories(int? siteId, int startRowIndex, int endRowIndex)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetLeafCategoriesWithoutHiddenCategories(siteId, startRowIndex, endRowIndex);
        }


        public CategoryCollection GetAllCategoryByParentCategoryIdPageList(int categoryId, int pageSize, int pageIndex, string sortBy, string sortOrder)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetAllCategoryByParentCategoryIdPageList(categoryId, pageSize, pageIndex, sortBy, sortOrder);
        }

        /// <summary>
        /// Replaces a category's guided browses with the incoming set. It marks which ones need
        /// rebuilding, deletes stored browses that are missing, then saves each browse with its
        /// search groups and content parameters.
        /// </summary>
        public void SaveCategoryGuidedBrowses(Category category, GuidedBrowseInformationCollection guidedBrowses)
        {
            SearchCategoryService searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();
            ContentService contentService = ServiceFactory.CreateService<ContentService>();
            foreach (GuidedBrowseInformation guidedBrowseInformation in guidedBrowses)
            {
                // Prebuilt is computed before any save, because CheckForRebuiltRequired compares
                // each incoming browse with the stored one, and a save would make them equal.
                guidedBrowseInformation.GuidedBrowse.Prebuilt = !CheckForRebuiltRequired(guidedBrowseInformation);
            }

            // Stored browses whose id is not in the incoming set are removed together with their
            // search groups and options.
            foreach (GuidedBrowse existingGuidedBrowse in searchCategoryService.GetGuidedBrowsesByCategoryId(category.Id))
            {
                if (guidedBrowses.FirstOrDefault(gb => gb.GuidedBrowse.Id == existingGuidedBrowse.Id) == null)
                {
                    // Deletes options, then groups, then the browse, so no row is left referring
                    // to one already deleted.
                    foreach (GuidedBrowseSearchGroup existingSearchGroup in searchCategoryService.GetGuidedBrowseSearchGroupsByGuidedBrowseId(existingGuidedBrowse.Id, GuidedBrowseType.GuidedBrowse))
                    {
                        searchCategoryService.DeleteGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(existingSearchGroup.Id);
                        searchCategoryService.DeleteGuidedBrowseSearchGroup(existingSearchGroup.Id);
                    }
                    searchCategoryService.DeleteGuidedBrowse(existingGuidedBrowse.Id);
                }
            }
            foreach (GuidedBrowseInformation guidedBrowseInformation in guidedBrowses)
            {
                guidedBrowseInformation.GuidedBrowse.CategoryId = category.Id;
                // The browse is saved before its groups so that the groups are read and saved
                // against its saved Id.
                searchCategoryService.SaveGuidedBrowse(guidedBrowseInformation.GuidedBrowse);
                foreach (GuidedBrowseSearchGroup existingSearchGroup in searchCategoryService.GetGuidedBrowseSearchGroupsByGuidedBrowseId(guidedBrowseInformation.GuidedBrowse.Id, GuidedBrowseType.GuidedBrowse))
                {
                    if (guidedBrowseInformation.GuidedBrowseSearchGroups.FirstOrDefault(sg => sg.GuidedBrowseSearchGroup.Id == existingSearchGroup.Id) == null)
                    {
                        searchCategoryService.DeleteGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(existingSearchGroup.Id);
                        searchCategoryService.DeleteGuidedBrowseSearchGroup(existingSearchGroup.Id);
                    }
                }
                foreach (GuidedBrowseSearchGroupInformation searchGroupInformation in guidedBrowseInformation.GuidedBrowseSearchGroups)
                {
                    SaveGuidedBrowseSearchGroupInformation(guidedBrowseInformation.GuidedBrowse.Id, searchGroupInformation);
                }
                // Content parameters are saved as given; unlike the fixed guided browse version,
                // no ContentId is filled in here.
                foreach (ContentParameter contentParameter in guidedBrowseInformation.ContentParameters)
                {
                    contentService.SaveContentParameter(contentParameter);
                }
            }
        }

        /// <summary>
        /// Decides whether a guided browse must be rebuilt. New browses (Id 0) and browses not
        /// marked Prebuilt always need it. Otherwise the stored copy is loaded and compared by
        /// ToString, and a missing copy or any difference means a rebuild.
        /// </summary>
        private bool CheckForRebuiltRequired(GuidedBrowseInformation info)
        {
            SearchCategoryService searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();
            bool rebuild = false;
            // A browse that is already not prebuilt stays in the rebuild state until a later save
            // finds it unchanged while Prebuilt is true.
            if (info.GuidedBrowse.Id == 0 || !info.GuidedBrowse.Prebuilt)
            {
                rebuild = true;
            }
            else
            {
                GuidedBrowseInformation guidedBrowseInformation = searchCategoryService.GetGuidedBrowseInformationById(info.GuidedBrowse.Id);
                // The ToString comparison means any field that ToString includes counts as a
                // change.
                if (guidedBrowseInformation == null || info.ToString() != guidedBrowseInformation.ToString())
                {
                    rebuild = true;
                }
            }
            return rebuild;
        }

        /// <summary>
        /// Same rule as the guided browse overload, applied to a fixed guided browse and its stored
        /// copy.
        /// </summary>
        private bool CheckForRebuiltRequired(FixedGuidedBrowseInformation info)
        {
            SearchCategoryService searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();
            bool rebuild = false;
            if (info.FixedGuidedBrowse.Id == 0 || !info.FixedGuidedBrowse.Prebuilt)
            {
                rebuild = true;
            }
            else
            {
                FixedGuidedBrowseInformation guidedBrowseInformation = searchCategoryService.GetFixedGuidedBrowseInformation(info.FixedGuidedBrowse.Id);
                if (guidedBrowseInformation == null || info.ToString() != guidedBrowseInformation.ToString())
                {
                    rebuild = true;
                }
            }
            return rebuild;
        }

        /// <summary>
        /// Saves one search group of a guided browse under the given browse id and keeps its option
        /// rows in step with the incoming list.
        /// </summary>
        private void SaveGuidedBrowseSearchGroupInformation(int guidedBrowseId, GuidedBrowseSearchGroupInformation guidedBrowseSearchGroupInformation)
        {
            SearchCategoryService searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();

            GuidedBrowseSearchGroup guidedBrowseSearchGroup = guidedBrowseSearchGroupInformation.GuidedBrowseSearchGroup;
            guidedBrowseSearchGroup.GuidedBrowseId = guidedBrowseId;
            searchCategoryService.SaveGuidedBrowseSearchGroup(guidedBrowseSearchGroup);
            // When IncludeAllOptions is false, stored options missing from the incoming list are
            // deleted by Id and each incoming option is saved against the group's saved Id. When
            // it is true, all of the group's option rows are deleted instead.
            if (!guidedBrowseSearchGroup.IncludeAllOptions)
            {
                foreach (GuidedBrowseSearchGroupSearchOption existingSearchOption in searchCategoryService.GetGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(guidedBrowseSearchGroup.Id))
                {
                    // Matching is by option Id, so a new incoming option removes nothing and is
                    // simply added.
                    if (guidedBrowseSearchGroupInformation.GuidedBrowseSearchGroupSearchOptions.FirstOrDefault(so => so.Id == existingSearchOption.Id) == null)
                    {
                        searchCategoryService.DeleteGuidedBrowseSearchGroupSearchOption(existingSearchOption.Id);
                    }
                }

                foreach (var guidedBrowseSearchGroupSearchOption in guidedBrowseSearchGroupInformation.GuidedBrowseSearchGroupSearchOptions)
                {
                    guidedBrowseSearchGroupSearchOption.GuidedBrowseSearchGroupId = guidedBrowseSearchGroup.Id;
                    searchCategoryService.SaveGuidedBrowseSearchGroupSearchOption(guidedBrowseSearchGroupSearchOption);
                }
            }
            else
            {
                // With IncludeAllOptions set, no explicit option rows are kept for the group.
                searchCategoryService.DeleteGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(guidedBrowseSearchGroup.Id);
            }
        }

        public void DeleteVendorSettingsTemplateCategory(int settingsTemplateCategoryId)
        {
            DaoFactory.CreateDao<IVendorSettingsTemplateCategoryDao>().DeleteById(settingsTemplateCategoryId);
        }

        public VendorSettingsTemplateCategory GetVendorSettingsTemplateCategory(int categoryId, int vendorSettingsTemplateId)
        {
            return DaoFactory.CreateDao<IVendorSettingsTemplateCategoryDao>().GetVendorSettingsTemplateCategory(categoryId, vendorSettingsTemplateId);
        }

        /// <summary>
        /// Same save-and-trim pattern for a category search group: stamp the category id, save the
        /// group, then keep its option rows in step with the incoming list unless IncludeAllOptions
        /// is set.
        /// </summary>
        private void SaveCategorySearchGroupInformation(int categoryId, CategorySearchGroupInformation categorySearchGroupInformation)
        {
            SearchCategoryService searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();
            categorySearchGroupInformation.CategorySearchGroup.CategoryId = categoryId;
            searchCategoryService.SaveCategorySearchGroup(categorySearchGroupInformation.CategorySearchGroup);
            // Uses the group's Id after the save, so a new group's options are linked to the id it
            // received.
            if (!categorySearchGroupInformation.CategorySearchGroup.IncludeAllOptions)
            {
                CategorySearchGroupSearchOptionCollection existingSearchOptions = searchCategoryService.GetCategorySearchGroupSearchOptionsByCategorySearchGroupId(categorySearchGroupInformation.CategorySearchGroup.Id);
                CategorySearchGroupSearchOptionCollection currentSearchOptions = categorySearchGroupInformation.CategorySearchGroupSearchOptions;
                foreach (CategorySearchGroupSearchOption existingSearchOption in existingSearchOptions)
                {
                    if (currentSearchOptions.FirstOrDefault(so => so.Id == existingSearchOption.Id) == null)
                    {
                        searchCategoryService.DeleteCategorySearchGroupSearchOption(existingSearchOption.Id);
                    }
                }
                // Every incoming option is saved, new or existing, with the group id stamped on
                // it.
                foreach (CategorySearchGroupSearchOption currentSearchOption in currentSearchOptions)
                {
                    currentSearchOption.CategorySearchGroupId = categorySearchGroupInformation.CategorySearchGroup.Id;
                    searchCategoryService.SaveCategorySearchGroupSearchOption(currentSearchOption);
                }
            }
            else
            {
                // IncludeAllOptions removes all option rows of the group.
                searchCategoryService.DeleteCategorySearchGroupSearchOptionsByCategorySearchGroupId(categorySearchGroupInformation.CategorySearchGroup.Id);
            }
        }

        /// <summary>
        /// Saves a category whose external URL may have changed. Removing the URL from an enabled
        /// category can leave it with nothing to show, so its leaves are re-checked.
        /// </summary>
        public void SaveCategoryWithExternalUrl(Category category, Category beforeSaveInstance)
        {
            SaveCategoryOnly(category);
            if (beforeSaveInstance != null)
            {
                if (beforeSaveInstance.UrlId != null)
                {
                    // Only the change from having a URL to having none, on an enabled category,
                    // starts any work. Adding or keeping a URL does not.
                    if (category.UrlId == null && category.Enabled)
                    {
                        ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();
                        // A leaf is disabled when EnableItemsExistForCategory finds nothing else
                        // enabled.
                        if (category.IsLeaf())
                        {
                            DisableCategoryHierarchyWithoutEnabledItems(category);
                        }
                        else
                        {
                            // A non-leaf re-checks each leaf below it, and each leaf may disable
                            // its own hierarchy.
                            CategoryCollection leafCategories = categoryDao.GetLeafCategoriesByCategoryId(category.Id);
                            if (leafCategories.Count > 0)
                            {
                                foreach (Category leafCategory in leafCategories)
                                {
                                    DisableCategoryHierarchyWithoutEnabledItems(leafCategory);
                                }
                            }
                            else
                            {
                                // A non-leaf with no leaves below it loses the only reason it had
                                // to be enabled, so it is disabled and its parents are re-checked;
                                // its children are not walked.
                                category.Enabled = false;
                                categoryDao.Save(category);
                                DisableParentCategories(category);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the reasons a category may stay enabled in a fixed order and stops at the first
        /// one found: an external URL, then enabled products, then enabled vendors, then an enabled
        /// fixed guided browse.
        /// </summary>
        public bool EnableItemsExistForCategory(Category category)
        {
            bool enableItemsExist = false;
            // A category with any non-null UrlId counts as having an item without any query.
            if (category.UrlId != null)
            {
                enableItemsExist = true;
            }
            if (enableItemsExist == false)
            {
                enableItemsExist = EnableItemsExistForCategory(category.Id);
            }
            if (enableItemsExist == false)
            {
                enableItemsExist = FixedGuidedBrowseExistsForCategory(category);
            }
            return enableItemsExist;
        }

        public Dictionary<int, Category> GetMaxCategoriesByproductIds(string productIds)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetMaxCategoriesByproductIds(productIds);
        }

        /// <summary>
        /// Deletes the stored completeness factors whose Id is not in the incoming set, then saves
        /// every incoming factor as given. No category id is written onto the factors here.
        /// </summary>
        public void SaveCategoryProductCompletenessFactors(Category category, ProductCompletenessFactorCollection completenessFactors)
        {
            ProductService productService = ServiceFactory.CreateService<ProductService>();
            foreach (ProductCompletenessFactor existingFactor in productService.GetProductCompletenessFactors(ContentType.Category, category.Id))
            {
                // A new factor's id matches no stored factor, so it removes nothing.
                if (completenessFactors.FirstOrDefault(x => x.Id == existingFactor.Id) == null)
                {
                    productService.DeleteProductCompletenessFactor(existingFactor.Id);
                }
            }
            foreach (ProductCompletenessFactor completenessFactor in completenessFactors)
            {
                productService.SaveProductCompletenessFactor(completenessFactor);
            }
        }

        /// <summary>
        /// Replaces a category's fixed guided browses with the incoming set. Each saved browse's
        /// new id is recorded against its incoming id in fgbIdMapping. Removed browses lose their
        /// search groups, fixed URL, legacy URLs, metadata and content parameters.
        /// </summary>
        public void SaveCategoryFixedGuidedBrowses(Category category, FixedGuidedBrowseInformationCollection fixedGuidedBrowses, Dictionary<int, int> fgbIdMapping)
        {            
            SearchCategoryService searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();
            ContentService contentService = ServiceFactory.CreateService<ContentService>();
            IFixedUrlDao fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
            IContentMetadataDao metadataDao = DaoFactory.CreateDao<IContentMetadataDao>();
            ILegacyFixedUrlDao legacyFixedUrlDao = DaoFactory.CreateDao<ILegacyFixedUrlDao>();
            IContentParameterDao contentParameterDao = DaoFactory.CreateDao<IContentParameterDao>();

            // Prebuilt is set before any save, for the same reason as in
            // SaveCategoryGuidedBrowses.
            foreach (FixedGuidedBrowseInformation fixedGuidedBrowseInformation in fixedGuidedBrowses)
            {
                fixedGuidedBrowseInformation.FixedGuidedBrowse.Prebuilt = !CheckForRebuiltRequired(fixedGuidedBrowseInformation);
            }

            // Stored browses whose id is not among the incoming ones are deleted with everything
            // attached to them.
            foreach (FixedGuidedBrowse existingFixedGuidedBrowse in searchCategoryService.GetFixedGuidedBrowsesByCategoryId(category.Id))
            {
                if (fixedGuidedBrowses.FirstOrDefault(fgb => fgb.FixedGuidedBrowse.Id == existingFixedGuidedBrowse.Id) == null)
                {
                    // Options before groups, as elsewhere.
                    foreach (GuidedBrowseSearchGroup existingSearchGroup in searchCategoryService.GetGuidedBrowseSearchGroupsByGuidedBrowseId(existingFixedGuidedBrowse.Id, GuidedBrowseType.FixedGuidedBrowse))
                    {
                        searchCategoryService.DeleteGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(existingSearchGroup.Id);
                        searchCategoryService.DeleteGuidedBrowseSearchGroup(existingSearchGroup.Id);
                    }

                    // The fixed URL is looked up by content type and browse id; the dependent rows
                    // are removed before it.
                    FixedUrl fixedUrl = fixedUrlDao.GetFixedUrl(ContentType.FixedGuidedBrowse, existingFixedGuidedBrowse.Id);

                    if (fixedUrl != null)
                    {
                        // delete legacy fixed url
                        legacyFixedUrlDao.DeleteLegacyFixedUrls(fixedUrl.Id);

                        // Legacy URLs are deleted first because they are found by this fixed URL's
                        // id.
                        fixedUrlDao.DeleteById(fixedUrl.Id);
                    }

                    // The metadata lookup passes the content type as its integer value.
                    ContentMetadata metadata = metadataDao.GetContentMetadata((int)ContentType.FixedGuidedBrowse, existingFixedGuidedBrowse.Id);

                    if (metadata != null)
                    {
                        metadataDao.DeleteById(metadata.Id);
                    }

                    // delete the content parameters
                    foreach (ContentParameter contentParameter in contentParameterDao.GetContentParametersByContentIdContentType(ContentType.FixedGuidedBrowse, existingFixedGuidedBrowse.Id))
                    {
                        // Each content parameter of the removed browse is deleted one at a time.
                        contentParameterDao.Delete(contentParameter);
                    }

                    // The browse row itself goes last, after everything that refers to it.
                    searchCategoryService.DeleteFixedGuidedBrowse(existingFixedGuidedBrowse.Id);
                }
            }
            foreach (FixedGuidedBrowseInformation fixedGuidedBrowseInformation in fixedGuidedBrowses)
            {
                // The incoming id is kept before any change so it can be recorded in fgbIdMapping
                // after the save, which may reset or replace it.
                int existingId = fixedGuidedBrowseInformation.FixedGuidedBrowse.Id;
                // Existing groups are read with the incoming id before the save, and this list is
                // reused below both for the change test and for deletions.
                GuidedBrowseSearchGroupCollection existingSearchGroups = searchCategoryService.GetGuidedBrowseSearchGroupsByGuidedBrowseId(fixedGuidedBrowseInformation.FixedGuidedBrowse.Id, GuidedBrowseType.FixedGuidedBrowse);
                fixedGuidedBrowseInformation.FixedGuidedBrowse.CategoryId = category.Id;
                // The change test runs before the save, against the groups as they are stored now.
                bool noChangeInSearchGroups = CompareGuidedBrowseSearchGroups(fixedGuidedBrowseInformation, existingSearchGroups);
                // IsClean can only be lowered: a clean browse becomes unclean when its groups
                // changed, and a browse that is already unclean stays so.
                if (fixedGuidedBrowseInformation.FixedGuidedBrowse.IsClean)
                {
                    fixedGuidedBrowseInformation.FixedGuidedBrowse.IsClean = noChangeInSearchGroups;
                }
                // Any change in search groups requests a new option list through BuildOptionList.
                if (!noChangeInSearchGroups)
                {
                    fixedGuidedBrowseInformation.FixedGuidedBrowse.BuildOptionList = true;
                }

                // A negative id is reset to 0 before saving, so the save creates a new row;
                // fgbIdMapping keeps the negative id.
                if( fixedGuidedBrowseInformation.FixedGuidedBrowse.Id < 0)
                {
                    fixedGuidedBrowseInformation.FixedGuidedBrowse.Id = 0;
                }

                searchCategoryService.SaveFixedGuidedBrowse(fixedGuidedBrowseInformation.FixedGuidedBrowse);
                // Dictionary.Add throws ArgumentException if the saved id is already a key, for
                // example when the caller passes a mapping that already holds it.
                fgbIdMapping.Add(fixedGuidedBrowseInformation.FixedGuidedBrowse.Id, existingId);                
                foreach (GuidedBrowseSearchGroup existingSearchGroup in existingSearchGroups)
                {
                    if (fixedGuidedBrowseInformation.GuidedBrowseSearchGroups.FirstOrDefault(sg => sg.GuidedBrowseSearchGroup.Id == existingSearchGroup.Id) == null)
                    {
                        searchCategoryService.DeleteGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(existingSearchGroup.Id);
                        searchCategoryService.DeleteGuidedBrowseSearchGroup(existingSearchGroup.Id);
                    }
                }
                foreach (GuidedBrowseSearchGroupInformation searchGroupInformation in fixedGuidedBrowseInformation.GuidedBrowseSearchGroups)
                {
                    SaveGuidedBrowseSearchGroupInformation(fixedGuidedBrowseInformation.FixedGuidedBrowse.Id, searchGroupInformation);
                }

                foreach (var contentParameter in fixedGuidedBrowseInformation.ContentParameters)
                {
                    // A parameter without a positive ContentId is attached to the browse's saved
                    // id; one that already points somewhere keeps it.
                    if (contentParameter.ContentId <= 0)
                    {
                        contentParameter.ContentId = fixedGuidedBrowseInformation.FixedGuidedBrowse.Id;
                    }

                    contentService.SaveContentParameter(contentParameter);
                }

                // Metadata and the fixed URL are saved last, once the browse, its groups and its
                // parameters are stored.
                searchCategoryService.SaveFixedGuidedBrowseMetadata(fixedGuidedBrowseInformation, category);
                searchCategoryService.SaveFixedGuidedBrowseFixedUrl(fixedGuidedBrowseInformation, category);
            }
        }

        /// <summary>
        /// Returns true only when the incoming search groups equal the stored ones position by
        /// position. Each pair must match by ToString and, for groups without IncludeAllOptions, by
        /// option count and by SearchOptionId with SortOrder. Two empty lists count as equal.
        /// </summary>
        private bool CompareGuidedBrowseSearchGroups(FixedGuidedBrowseInformation fixedGuidedBrowseInfomation, GuidedBrowseSearchGroupCollection existingSearchGroups)
        {
            SearchCategoryService searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();
            bool sameSearchGroups = false;
            // Different group counts are an immediate mismatch.
            if (existingSearchGroups.Count == fixedGuidedBrowseInfomation.GuidedBrowseSearchGroups.Count)
            {
                int existingGuidedBrowseSearchGroupCount = 0;
                foreach (GuidedBrowseSearchGroupInformation searchGroupInformation in fixedGuidedBrowseInfomation.GuidedBrowseSearchGroups)
                {
                    // Groups are paired by position, so the same groups in another order count as
                    // changed. ToList is rebuilt on each pass, which does not change the result.
                    GuidedBrowseSearchGroup existingSearchGroup = existingSearchGroups.ToList()[existingGuidedBrowseSearchGroupCount];

                    // Any break leaves the counter short of the total, which makes the final check
                    // return false.
                    if (searchGroupInformation.GuidedBrowseSearchGroup.ToString() != existingSearchGroup.ToString())
                    {
                        break;
                    }

                    if (!searchGroupInformation.GuidedBrowseSearchGroup.IncludeAllOptions)
                    {
                        GuidedBrowseSearchGroupSearchOptionCollection existingSearchOptions = searchCategoryService.GetGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(existingSearchGroup.Id);

                        // The option counts must match before the options themselves are compared.
                        if (existingSearchOptions.Count != searchGroupInformation.GuidedBrowseSearchGroupSearchOptions.Count)
                        {
                            break;
                        }
                        int matchingSearchOptions = 0;

                        foreach (GuidedBrowseSearchGroupSearchOption searchGroupSearchOption in existingSearchOptions)
                        {
                            // Each stored option needs an incoming option with the same
                            // SearchOptionId and SortOrder. For example, stored (5, sort 1) and
                            // incoming (5, sort 2) do not match.
                            if (searchGroupInformation.GuidedBrowseSearchGroupSearchOptions.Where(s => s.SearchOptionId == searchGroupSearchOption.SearchOptionId && s.SortOrder == searchGroupSearchOption.SortOrder).FirstOrDefault() != null)
                            {
                                matchingSearchOptions++;
                            }
                            else
                            {
                                break;
                            }                            
                        }
                        // The inner break only leaves the option loop, so this count check turns
                        // an option mismatch into a break of the group loop.
                        if (existingSearchOptions.Count != matchingSearchOptions)//search options did not match.
                        {
                            break;
                        }
                    }

                    existingGuidedBrowseSearchGroupCount++;
                }
                // For example, with three groups where the second differs, the counter stops at 1,
                // so 1 ≠ 3 and the result is false.
                if (existingSearchGroups.Count == existingGuidedBrowseSearchGroupCount)
                {
                    sameSearchGroups = true;
                }
            }
            return sameSearchGroups;
        }

        public CategoryParameterCollection GetCategoryParameters(ParameterType parameterType, string parameterValue, int siteId)
        {
            return DaoFactory.CreateDao<ICategoryParameterDao>().GetCategoryParameters(parameterType, parameterValue, siteId);
        }

        public CategoryParameterCollection GetMultipleCategoriesParamters(string categoryIds, ParameterType parameterType)
        {
            return DaoFactory.CreateDao<ICategoryParameterDao>().GetMultipleCategoriesParamters(categoryIds, parameterType);
        }
        
        public CategoryCollection GetParentLeafCategoriesByProductId(int productId, int siteId)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetParentLeafCategoriesByProductId(productId, siteId);
        }

        public void SaveCategoryPageContentMetadata(ContentMetadataPageCollection categoryContentMetadataPageCollection)
        {
            if (categoryContentMetadataPageCollection != null && categoryContentMetadataPageCollection.Count > 0)
            {
                IContentMetadataPageDao categoryContentMetadataPageDao = DaoFactory.CreateDao<IContentMetadataPageDao>();
                foreach (ContentMetadataPage categoryContentMetadataPage in categoryContentMetadataPageCollection)
                {
                    categoryContentMetadataPageDao.Save(categoryContentMetadataPage);
                }
            }
        }

        public CategoryCollection GetOrphanedCategoriesBySiteIdPagedList(int siteId, int startIndex, int endIndex, int categoryId, string categoryName)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetOrphanedCategoriesBySiteIdPagedList(siteId, startIndex, endIndex, categoryId, categoryName);
        }

        /// <summary>
        /// Get all child categories by category id in a pagination manner.
        /// </summary>
        /// <param name="categoryId">Category Id</param>
        /// <param name="startIndex">Start record index</param>
        /// <param name="endIndex">End record index. This should be greater than the start index.</param>
        /// <returns>Child categories for the provided category id in a pagination manner.</returns>
        public CategoryCollection GetAllChildCategoriesByCategoryIdPageList(int categoryId, int startIndex, int endIndex)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetAllChildCategoriesByCategoryIdPageList(categoryId, startIndex, endIndex);
        }

        /// <summary>
        /// Reports whether an enabled fixed guided browse keeps the category enabled. A search
        /// category counts its own browses. Any other category counts the browses whose ids are
        /// listed in its FixedGuidedBrowseId parameter.
        /// </summary>
        public bool FixedGuidedBrowseExistsForCategory(Category category)
        {
            bool isFGBForCategoryExist = false;
            SearchCategoryService searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();

            // Search categories own their browses directly, so an enabled one is enough.
            if (category.IsSearchCategory)
            {
                
                if (searchCategoryService.GetFixedGuidedBrowsesByCategoryId(category.Id).Where(x => x.Enabled).Count() > 0)
                {
                    isFGBForCategoryExist = true;
                }
            }
            else
            {
                // When the fgb is saved, fgb mapping should be added to the category parameter.
                CategoryParameter fgbCategoryParameter = GetCategoryParameter(category.Id, ParameterType.FixedGuidedBrowseId);

                if (fgbCategoryParameter != null && !String.IsNullOrEmpty(fgbCategoryParameter.ParameterValue))
                {
                    // The parameter value is split on commas and each part parsed with int.Parse.
                    // For example, "4,9" gives 4 and 9. An empty or non-numeric part, as a
                    // trailing comma would produce, makes int.Parse throw FormatException.
                    IList<int> fgbCollection = fgbCategoryParameter.ParameterValue.Split(',').Select(int.Parse).ToList();

                    // Stops at the first id whose browse exists and is enabled.
                    foreach (int fgbId in fgbCollection)
                    {
                        FixedGuidedBrowse fgb = searchCategoryService.GetFixedGuidedBrowse(fgbId);

                        if (fgb != null && fgb.Enabled)
                        {
                            isFGBForCategoryExist = true;
                            break;
                        }
                    }
                }
            }
            return isFGBForCategoryExist;
        }

        /// <summary>
        /// Adjusts the Enabled state of categories after fixed guided browses change. It compares
        /// the stored state with the incoming data, so it must run before that data is saved.
        /// </summary>
        public void ChangeCategoryHierarchyUsingFixedGuidedBrowseData(Category category, CategoryParameterCollection parameters, FixedGuidedBrowseInformationCollection fixedGuidedBrowses)
        {
            if (category.IsSearchCategory)
            {
                ChangeCategoryHierarchyUsingFixedGuidedBrowseDataForSearchCategories(category, fixedGuidedBrowses);
            }
            else
            {
                ChangeCategoryHierarchyUsingFixedGuidedBrowseDataForNonSearchCategories(category, parameters);
            }
        }

        /// <summary>
        /// For a search category, it finds browses whose Enabled flag flips between the stored and
        /// incoming versions. Categories that reference a newly enabled browse through their
        /// FixedGuidedBrowseId parameter are enabled. Categories that reference a newly disabled
        /// browse are disabled unless something else keeps them.
        /// </summary>
        private void ChangeCategoryHierarchyUsingFixedGuidedBrowseDataForSearchCategories(Category category, FixedGuidedBrowseInformationCollection fixedGuidedBrowses)
        {
            SearchCategoryService searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();
            FixedGuidedBrowseCollection fixedGuidedBrowsesToBeRendered = new FixedGuidedBrowseCollection();
            FixedGuidedBrowseCollection fixedGuidedBrowsesNoLongerToBeRendered = new FixedGuidedBrowseCollection();
            // Only stored browses are examined, so an incoming browse that is not stored yet
            // causes no change here.
            foreach (FixedGuidedBrowse fixedGuidedBrowse in searchCategoryService.GetFixedGuidedBrowsesByCategoryId(category.Id))
            {
                // Browses are paired by Id; a stored browse missing from the incoming set is also
                // ignored.
                FixedGuidedBrowseInformation newFixedGuidedBrowse = fixedGuidedBrowses.FirstOrDefault(x => x.FixedGuidedBrowse.Id == fixedGuidedBrowse.Id);
                if (newFixedGuidedBrowse != null)
                {
                    if (fixedGuidedBrowse.Enabled && !newFixedGuidedBrowse.FixedGuidedBrowse.Enabled)
                    {
                        fixedGuidedBrowsesNoLongerToBeRendered.Add(fixedGuidedBrowse);
                    }
                    if (!fixedGuidedBrowse.Enabled && newFixedGuidedBrowse.FixedGuidedBrowse.Enabled)
                    {
                        fixedGuidedBrowsesToBeRendered.Add(fixedGuidedBrowse);
                    }
                }
            }
            string fixedGuidedBrowseIdString;
            foreach (FixedGuidedBrowse fixedGuidedBrowse in fixedGuidedBrowsesToBeRendered)
            {
                fixedGuidedBrowseIdString = fixedGuidedBrowse.Id.ToString(CultureInfo.InvariantCulture);
                // Finds the categories whose FixedGuidedBrowseId parameter matches this id string,
                // within the same site.
                foreach (CategoryParameter categoryParameter in GetCategoryParameters(ParameterType.FixedGuidedBrowseId, fixedGuidedBrowseIdString, category.SiteId))
                {
                    Category categoryHavingFixedGuidedBrowse = GetById(categoryParameter.CategoryId);
                    if (!categoryHavingFixedGuidedBrowse.Enabled)
                    {
                        categoryHavingFixedGuidedBrowse.Enabled = true;
                        SaveCategoryOnly(categoryHavingFixedGuidedBrowse);
                        EnableParentCategories(categoryHavingFixedGuidedBrowse);
                    }
                }
            }
            // The disable side runs after the enable side, and each category goes through the
            // guard in DisableCategoryOnlyHavingFixedGuidedBrowse.
            foreach (FixedGuidedBrowse fixedGuidedBrowse in fixedGuidedBrowsesNoLongerToBeRendered)
            {
                fixedGuidedBrowseIdString = fixedGuidedBrowse.Id.ToString(CultureInfo.InvariantCulture);
                foreach (CategoryParameter categoryParameter in GetCategoryParameters(ParameterType.FixedGuidedBrowseId, fixedGuidedBrowseIdString, category.SiteId))
                {
                    Category categoryHavingFixedGuidedBrowse = GetById(categoryParameter.CategoryId);
                    if (categoryHavingFixedGuidedBrowse.Enabled)
                    {
                        DisableCategoryOnlyHavingFixedGuidedBrowse(categoryHavingFixedGuidedBrowse);
                    }
                }
            }
        }

        /// <summary>
        /// For a non-search category, it compares the stored FixedGuidedBrowseId parameter with the
        /// incoming one. A first enabled browse enables the category and its parents. Losing all
        /// browses disables the category unless it has other reasons to stay enabled.
        /// </summary>
        private void ChangeCategoryHierarchyUsingFixedGuidedBrowseDataForNonSearchCategories(Category category, CategoryParameterCollection parameters)
        {
            SearchCategoryService searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();
            FixedGuidedBrowseCollection existingFixedGuidedBrowses = null;
            FixedGuidedBrowseCollection newFixedGuidedBrowses = null;

            // The stored parameter is read from the database, so this must run before the new
            // parameters are saved.
            CategoryParameter existingCategoryParameter = GetCategoryParameter(category.Id,
                                                                               ParameterType.FixedGuidedBrowseId);

            // parameters must not be null, since FirstOrDefault throws ArgumentNullException on
            // null.
            CategoryParameter newCategoryParameter =
                parameters.FirstOrDefault(x => x.ParameterType == ParameterType.FixedGuidedBrowseId);

            if (existingCategoryParameter != null && !String.IsNullOrEmpty(existingCategoryParameter.ParameterValue))
            {
                existingFixedGuidedBrowses =
                    searchCategoryService.GetFixedGuidedBrowseCollection(existingCategoryParameter.ParameterValue);
            }

            if (newCategoryParameter != null && !String.IsNullOrEmpty(newCategoryParameter.ParameterValue))
            {
                newFixedGuidedBrowses =
                    searchCategoryService.GetFixedGuidedBrowseCollection(newCategoryParameter.ParameterValue);
            }

            // existingFixedGuidedBrowses is null indicates no fixed guided browse is existing in the  category
            // new fixedGuidedBrowse!=null indicates there are fixed guided browses found in the category
            // At least one fgb should be rendered in the category so that the category would be rendered using the fgb.
            if (!category.Enabled && existingFixedGuidedBrowses == null && newFixedGuidedBrowses != null)
            {
                // A disabled category with no stored browses becomes enabled only if at least one
                // incoming browse is enabled.
                if (newFixedGuidedBrowses.Any(x => x.Enabled))
                {
                    category.Enabled = true;
                    SaveCategoryOnly(category);
                    EnableParentCategories(category);
                }
            }

            // New search criteria met indicates new search result available.
            // Indicates that the Category already rendered.
            // existingFixedGuidedBrowses!=null indicates that the Category rendered. 
            // If not null, go onto the next step for checking whether at least one fgb is found for rendering the category
            // If newFixedGuidedBrowses ==null indicates no fgb for rendering the category
            // then the category should be disabled.
            if (category.Enabled && existingFixedGuidedBrowses != null)
            {
                // An enabled category that had an enabled browse and now has no browse parameter
                // goes through the guarded disable. A parameter that still lists only disabled
                // browses does not trigger it.
                if (existingFixedGuidedBrowses.Any(x => x.Enabled) && newFixedGuidedBrowses == null)
                {
                    DisableCategoryOnlyHavingFixedGuidedBrowse(category);
                }
            }
        }

        /// <summary>
        /// Disables a category whose fixed guided browse no longer holds it up, unless something
        /// else does. It saves only the category and walks its parents; children and products are
        /// left alone.
        /// </summary>
        private void DisableCategoryOnlyHavingFixedGuidedBrowse(Category category)
        {
            bool disableCategory = true;
            // A leaf stays enabled when it has an external URL or enabled products or vendors.
            if (category.IsLeaf())
            {
                if (category.UrlId != null || EnableItemsExistForCategory(category.Id))
                {
                    disableCategory = false;
                }
            }
            else
            {
                // A non-leaf stays enabled while any direct child is enabled.
                if (GetChildCategoriesByCategoryId(category.Id).Count(x => x.Enabled) > 0)
                {
                    disableCategory = false;
                }
            }
            // The upward walk re-checks each parent's enabled children and fixed guided browses.
            if (disableCategory)
            {
                category.Enabled = false;
                SaveCategoryOnly(category);
                DisableParentCategories(category);
            }
        }

        /// <summary>
        /// Returns true when the category is null, is not a search category, or any of the three
        /// strings is non-empty. It is false only for a search category with all three strings null
        /// or empty.
        /// </summary>
        public bool RenderCategoryRelatedModule(Category category, string parentVendorIds, string searchOptionIds, string searchForText)
        {
            return category == null
                || (category.IsSearchCategory == false
                    || !string.IsNullOrEmpty(parentVendorIds)
                    || !String.IsNullOrEmpty(searchOptionIds)
                    || !String.IsNullOrEmpty(searchForText));
        }

        /// <summary>
        /// Fetch all categories based on the provided comma seperated categoryids.
        /// </summary>
        /// <param name="categoryIds">comma seperated category ids</param>
        /// <returns>List of categories</returns>
        public CategoryCollection GetCategoriesByCategoryIds(string categoryIds)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetCategoryCollection(categoryIds);
        }

        public CategoryCollection GetRandomChildCategoriesByCategoryId(int categoryId, int noOfCategories)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetRandomChildCategoriesByCategoryId(categoryId, noOfCategories);
        }

        public SearchOptionCollection GetSearchOptionsByCategoryId(int categoryId)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetSearchOptionsByCategoryId(categoryId);
        }

        public CategorySearchOptionCollection GetCategorySearchOptionsByCategoryId(int categoryId)
        {
            return DaoFactory.CreateDao<ICategorySearchOptionDao>().GetCategorySearchOptionsByCategoryId(categoryId);
        }

        /// <summary>
        /// Replaces a category's search options with the incoming set and saves every incoming
        /// option with the category id.
        /// </summary>
        public void SaveCategorySearchOptions(Category category, CategorySearchOptionCollection categorySearchOptions)
        {
            ICategorySearchOptionDao categorySearchOptionDao = DaoFactory.CreateDao<ICategorySearchOptionDao>();
            // Enumerable.Except with EntityComparer yields the stored options that have no equal
            // among the incoming ones, with duplicates removed. Each of those is deleted.
            foreach (CategorySearchOption savedSearchOption in categorySearchOptionDao.GetCategorySearchOptionsByCategoryId(category.Id).Except(categorySearchOptions, new EntityComparer<CategorySearchOption>()))
            {
                categorySearchOptionDao.Delete(savedSearchOption);
            }
            // Incoming options are saved even when they were already stored.
            foreach (CategorySearchOption categorySearchOption in categorySearchOptions)
            {
                categorySearchOption.CategoryId = category.Id;
                categorySearchOptionDao.Save(categorySearchOption);
            }
        }

        public CategoryCollection GetGeneratedCategories(int siteId)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetGeneratedCategories(siteId);
        }

        /// <summary>
        /// Runs two DAO-driven batch loops for a generated category: first associating products
        /// from the search category, then deleting products. Each loop ends only when the DAO
        /// returns -1.
        /// </summary>
        public void AssociateAndDeleteProductsForGeneratedCategories(int categoryId, int associateSearchCategoryId, int batchSize)
        {
            ICategoryDao categoryDao = DaoFactory.CreateDao<ICategoryDao>();

            int productId = 0;
            while (productId != -1)
            {
                // The value each call returns is passed back as the next call's productId, and the
                // first call gets 0.
                productId = categoryDao.AssociateProductsForGeneratedCategories(categoryId, associateSearchCategoryId, batchSize, productId);
            }

            productId = 0;
            while (productId != -1)
            {
                // The delete loop passes no cursor; the same call repeats until it returns -1.
                productId = categoryDao.DeleteProductsForGeneratedCategories(categoryId, associateSearchCategoryId, batchSize);
            }
        }

        /// <summary>
        /// Allow to get the next sort order available.
        /// </summary>
        /// <param name="siteId">Site Id</param>
        /// <returns>Next sort order available</returns>
        public int GetNextCategorySortOrder(int siteId)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetNextCategorySortOrder(siteId);
        }

        /// <summary>
        /// Allow to re-order categories.
        /// </summary>
        /// <param name="categoryId">Category Id</param>
        /// <param name="sortOrder">Sort order value which need to be update in the category.</param>
        /// <param name="originalSortOrder">Original sort order value of the category.</param>
        public void ReOrderCategory(int categoryId, int sortOrder, int originalSortOrder)
        {
            DaoFactory.CreateDao<ICategoryDao>().ReOrderCategory(categoryId, sortOrder, originalSortOrder);
        }

        public CategoryCollection GetLeafCategoriesWithoutEnabledProducts(int siteId)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetLeafCategoriesWithoutEnabledProducts(siteId);
        }

        public CategoryCollection GetUpdatedCategories(int limit)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetUpdatedCategories(limit);
        }

        /// <summary>
        /// The category ids travel as one string, and the same contentModified flag is applied to
        /// all of them.
        /// </summary>
        public void UpdateModifiedStatusOfCategories(string categoryIds, bool contentModified)
        {
            DaoFactory.CreateDao<ICategoryDao>().UpdateModifiedStatusOfCategories(categoryIds, contentModified);
        }

        public ProductCategory GetProductCategoryByProductIdAndCategoryId(int productId, int categoryId)
        {
            return DaoFactory.CreateDao<IProductCategoryDao>().GetProductCategoryByProductIdAndCategoryId(productId, categoryId);            
        }

        public void DeleteProductCategoryById(int productCategoryId)
        {
            DaoFactory.CreateDao<IProductCategoryDao>().DeleteById(productCategoryId);
        }

        /// <summary>
        /// Returns the DAO's dictionary for the id string; this overload differs from the
        /// site-based ones only by taking a single string.
        /// </summary>
        public Dictionary<int, Category> GetCategories(string categoryIds)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetCategories(categoryIds);
        }

        #endregion
    }
}
