namespace MelraDex.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Transactions;
    using MelraDex.Core.Data.CompositeEntities;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Collections.ParameterCollections;
    using MelraDex.Core.Data.Collections.SettingCollections;
    using MelraDex.Core.Data.Dao.Interfaces;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Data.Entities.Parameters;
    using MelraDex.Core.Helpers;

    /// <summary>
    /// Service class for product related operations
    /// </summary>
    public partial class ProductService : ServiceBase, IProductService
    {
        /// <summary>
        /// SaveProductModelInformation method used for save product models
        /// </summary>
        /// <param name="product">Product entity type</param>
        /// <param name="modelInformationCollection">Model information collecion</param>
        public void SaveProductModelInformation(Product product, ModelInformationCollection modelInformationCollection)
        {
            // Removes stored models of the product that are absent from the incoming collection.
            // A null collection removes all stored models of the product.
            foreach (Model productModel in this.GetModelByProductId(product.Id))
            {
                var item = modelInformationCollection?.FirstOrDefault(
                           itemI => itemI.Model.Id.Equals(productModel.Id));

                if (item == null)
                {
                    this.DeleteModelInformation(productModel);
                }
            }

            if (modelInformationCollection != null)
            {
                foreach (ModelInformation modelInformation in modelInformationCollection)
                {
                    // A new model comes in with ProductId 0 and takes the product's Id; a nonzero
                    // ProductId is kept.
                    if (modelInformation.Model.ProductId == 0)
                    {
                        modelInformation.Model.ProductId = product.Id;
                    }

                    // Only models already stored (Id not 0) can have stale specifications to
                    // remove; new models have none.
                    if (modelInformation.Model.Id != 0)
                    {
                        var modelSpecifications =
                            this.GetSpecificationInformation(ContentType.Model, modelInformation.Model.Id);

                        foreach (SpecificationInformation modelSpecification in modelSpecifications)
                        {
                            var modelSp = modelInformation.SpecificationsInformation.FirstOrDefault(
                                          item => item.Specification.Id.Equals(modelSpecification.Specification.Id));

                            // Deletes stored specifications of this model whose Id is not in the
                            // incoming list.
                            if (modelSp == null)
                            {
                                this.DeleteSpecification(modelSpecification.Specification.Id);
                            }
                        }
                    }

                    // The model must be saved before its specifications so that a new model has an
                    // Id to give them below.
                    this.SaveModel(modelInformation.Model);

                    // Saves each specification once before ContentId is filled in; the second loop
                    // saves it again with ContentId set to the model's Id.
                    foreach (SpecificationInformation specificationInformation in
                        modelInformation.SpecificationsInformation)
                    {
                        this.SaveSpecification(specificationInformation.Specification);
                    }

                    foreach (SpecificationInformation specificationInformation in
                        modelInformation.SpecificationsInformation)
                    {
                        // ContentId 0 means the specification is not yet tied to content; it is
                        // tied to this model. A nonzero ContentId is left as is.
                        if (specificationInformation.Specification.ContentId == 0)
                        {
                            specificationInformation.Specification.ContentId = modelInformation.Model.Id;
                        }

                        this.SaveSpecification(specificationInformation.Specification);
                    }
                }

                // HasModel is set on the passed product only; it is not saved here, so the caller
                // must persist the product.
                if (modelInformationCollection.Count > 0)
                {
                    product.HasModel = true;
                }
                else
                {
                    product.HasModel = false;
                }
            }
            else
            {
                product.HasModel = false;
            }
        }

        /// <summary>
        ///  SaveProductModelInformation method used for save product models
        /// </summary>
        /// <param name="product">Product entity</param>
        /// <param name="modelInformationCollection">Model information collection</param>
        /// <param name="isUploadedModel">Is Uploaded model flag</param>
        public void SaveProductModelInformation(
            Product product,
            ModelInformationCollection modelInformationCollection,
            bool isUploadedModel)
        {
            // Uploaded models are added without removing the product's existing models; only a
            // full edit prunes models missing from the collection.
            if (isUploadedModel == false)
            {
                foreach (Model productModel in this.GetModelByProductId(product.Id))
                {
                    var item = modelInformationCollection?.FirstOrDefault(
                            itemI => itemI.Model.Id.Equals(productModel.Id));

                    if (item == null)
                    {
                        this.DeleteModelInformation(productModel);
                    }
                }
            }

            // Unlike the overload without the upload flag, this one never changes
            // product.HasModel.
            if (modelInformationCollection != null)
            {
                foreach (ModelInformation modelInformation in modelInformationCollection)
                {
                    if (modelInformation.Model.ProductId == 0)
                    {
                        modelInformation.Model.ProductId = product.Id;
                    }

                    if (modelInformation.Model.Id != 0)
                    {
                        var modelSpecifications =
                            this.GetSpecificationInformation(ContentType.Model, modelInformation.Model.Id);

                        foreach (SpecificationInformation modelSpecification in modelSpecifications)
                        {
                            var modelSp = modelInformation.SpecificationsInformation.FirstOrDefault(
                                          item => item.Specification.Id.Equals(modelSpecification.Specification.Id));

                            if (modelSp == null)
                            {
                                this.DeleteSpecification(modelSpecification.Specification.Id);
                            }
                        }
                    }

                    this.SaveModel(modelInformation.Model);

                    foreach (SpecificationInformation specificationInformation in
                        modelInformation.SpecificationsInformation)
                    {
                        this.SaveSpecification(specificationInformation.Specification);
                    }

                    foreach (SpecificationInformation specificationInformation in
                        modelInformation.SpecificationsInformation)
                    {
                        if (specificationInformation.Specification.ContentId == 0)
                        {
                            specificationInformation.Specification.ContentId = modelInformation.Model.Id;
                        }

                        this.SaveSpecification(specificationInformation.Specification);
                    }
                }
            }
        }

        /// <summary>
        /// DeleteModelInformation method used for deletes model
        /// </summary>
        /// <param name="productModel">Model entity</param>
        public void DeleteModelInformation(Model productModel)
        {
            // Deletes the model, then its specifications, then the lead action contents and action
            // URLs attached to it.
            this.DeleteModel(productModel);

            foreach (SpecificationInformation specificationInformation in this.GetSpecificationInformation(
                ContentType.Model, productModel.Id))
            {
                this.DeleteSpecification(specificationInformation.Specification.Id);
            }

            var leadService = ServiceFactory.CreateService<LeadService>();
            leadService.DeleteActionContents(ContentType.Model, productModel.Id);

            foreach (var actionUrl in leadService.GetActionUrls(ContentType.Model, productModel.Id))
            {
                leadService.DeleteActionUrl(actionUrl.Id);
            }
        }

        /// <summary>
        ///  SaveProductFixedUrl method used for save product fixed url
        /// </summary>
        /// <param name="product">Product entity</param>
        /// <param name="categoryId">Category id</param>
        /// <param name="url">URL</param>
        /// <param name="manufacturerId">Manufacturer id</param>
        /// <param name="includeInSitemap">Is a flag which checks if the URL has been included in the sitemap or not</param>
        public void SaveProductFixedUrl(Product product, int categoryId, string url, int manufacturerId, bool includeInSitemap = true)
        {
            var siteService = ServiceFactory.CreateService<SiteService>();
            var categoryService = ServiceFactory.CreateService<CategoryService>();
            var fixedUrl = siteService.GetFixedUrl(ContentType.Product, product.Id);
            var category = categoryService.GetById(categoryId);

            // Throws before anything is saved, since the generated URL and the query string both
            // depend on the category.
            if (category == null)
            {
                throw new ServiceException("Could not save fixed url for product. Associated category is null");
            }

            if (fixedUrl == null)
            {
                fixedUrl = new FixedUrl();
            }

            // Example: category 12 "Pumps" and product 345 "Model X" give "/12-{formatted
            // name}/345-{formatted name}/", names passed through StringHelper.FormatUrl.
            if (string.IsNullOrEmpty(url))
            {
                var sb = new StringBuilder();
                sb.AppendFormat(
                    CultureInfo.InvariantCulture,
                    "/{0}-{1}/{2}-{3}/",
                    categoryId,
                    StringHelper.FormatUrl(category.Name),
                    product.Id,
                    StringHelper.FormatUrl(product.Name));

                fixedUrl.Url = sb.ToString();
            }
            else
            {
                fixedUrl.Url = url;
            }

            Page page = null;
            // Only Product and Service types map to a detail page; for any other type page stays
            // null and nothing is saved.
            if (product.ProductType == ProductType.Product)
            {
                page = siteService.GetPage(product.SiteId, "ProductDetail");
            }
            else if (product.ProductType == ProductType.Service)
            {
                page = siteService.GetPage(product.SiteId, "ServiceDetail");
            }

            // When the site has no matching detail page the URL is built but not saved, and no
            // error is raised.
            if (page != null)
            {
                fixedUrl.SiteId = product.SiteId;
                fixedUrl.PageId = page.Id;
                fixedUrl.ContentType = ContentType.Product;
                fixedUrl.ContentId = product.Id;
                // Example: category 12 and manufacturer 7 give "catid=12&vendor=7".
                fixedUrl.QueryString = string.Format(
                    CultureInfo.InvariantCulture, 
                    "catid={0}&vendor={1}",
                    categoryId,
                    manufacturerId);

                fixedUrl.Enabled = true;
                fixedUrl.IncludeInSitemap = includeInSitemap;

                siteService.SaveFixedUrl(fixedUrl);
            }
        }

        /// <summary>
        /// SaveProductParameter method used for save product parameter information
        /// </summary>
        /// <param name="productParameter">ProductParameter entity</param>
        public void SaveProductParameter(ProductParameter productParameter)
        {
            var productParameterDao = DaoFactory.CreateDao<IProductParameterDao>();
            productParameterDao.Save(productParameter);
        }

        /// <summary>
        /// SaveProductSearchOption method used for save product search options
        /// </summary>
        /// <param name="product">Product entity type</param>
        /// <param name="productSearchOptionList">Product search option entity collection</param>
        public void SaveProductSearchOption(Product product, ProductSearchOptionCollection productSearchOptionList)
        {
            var searchCategoryService = ServiceFactory.CreateService<SearchCategoryService>();
            // Deletes stored search options whose SearchOptionId is not in the incoming list,
            // matching by SearchOptionId rather than row Id.
            foreach (ProductSearchOption searchOption in this.GetProductSearchOptionsByProductId(product.Id))
            {
                var item = productSearchOptionList.FirstOrDefault(
                           a => a.SearchOptionId == searchOption.SearchOptionId);

                if (item == null)
                {
                    searchCategoryService.DeleteProductSearchOption(searchOption.Id);
                }
            }

            // Every incoming option is saved, including ones already stored.
            foreach (ProductSearchOption productSearchOption in productSearchOptionList)
            {
                searchCategoryService.SaveProductSearchOption(productSearchOption);
            }
        }

        /// <summary>
        /// SaveProductContentAssociationAndSettings method used for save product content association and settings
        /// </summary>
        /// <param name="product">Product entity type</param>
        /// <param name="contentToContentList">ContentToContent entity collection</param>
        /// <param name="settings">ContentToContent setting collection</param>
        public void SaveProductContentAssociationAndSettings(
            Product product,
            ContentToContentCollection contentToContentList,
            Dictionary<int, ContentToContentSettingCollection> settings)
        {
            var contentService = ServiceFactory.CreateService<ContentService>();

            // Gathers every stored association this method manages: articles pointing at the
            // product, plus the product's files and compression groups.
            var contentToContentListFromDb =
                contentService.GetContentToContentByContentTypesAssociatedContentId(ContentType.Article,
                                                                                    ContentType.Product,
                                                                                    product.Id,
                                                                                    null);
            contentToContentListFromDb.AddRange(
                contentService.GetContentToContentByContentTypes(product.SiteId, ContentType.Product, ContentType.File, product.Id));

            contentToContentListFromDb.AddRange(
                contentService.GetContentToContentByContentTypes(product.SiteId, ContentType.Product, ContentType.ProductCompressionGroup, product.Id));

            // Deletes stored associations whose Id does not appear in the incoming list.
            foreach (ContentToContent contentToContent in contentToContentListFromDb)
            {
                var item = contentToContentList.FirstOrDefault(
                           a => a.Id == contentToContent.Id);

                if (item == null)
                {
                    contentService.DeleteContentToContent(contentToContent);
                }
            }

            // The product is written into whichever side of the association is not fixed:
            // ContentId when the row's type is Product, AssociatedContentId otherwise.
            foreach (ContentToContent contentToContent in contentToContentList)
            {
                if (contentToContent.ContentType == ContentType.Product)
                {
                    contentToContent.ContentId = product.Id;
                }
                else
                {
                    contentToContent.AssociatedContentId = product.Id;
                }

                var settingCollectionTemp = new ContentToContentSettingCollection();
                bool isSettingExist = false;

                // A non-positive Id marks an association not yet saved; its settings are keyed in
                // the dictionary by that temporary Id, and the indexer throws if no entry exists
                // for it.
                if (contentToContent.Id <= 0)
                {
                    settingCollectionTemp = settings[contentToContent.Id];
                    // The temporary key is removed before saving so it cannot clash with, or be
                    // confused with, the real Id assigned by the save.
                    settings.Remove(contentToContent.Id);
                    // Resetting to 0 makes the save insert a new row; a negative Id would
                    // otherwise be passed through as if it were existing.
                    contentToContent.Id = 0;
                    isSettingExist = true;
                }

                contentService.SaveContentToContent(contentToContent);

                if (isSettingExist)
                {
                    // Re-keys the settings under the Id assigned by the save, so the settings
                    // saved below attach to the stored association.
                    settings[contentToContent.Id] = settingCollectionTemp;
                }
            }

            // Runs after every association is saved so that all settings are keyed by real Ids.
            SaveProductContentToContentSettings(settings);
        }

        /// <summary>
        /// SaveSpecification method used for save specification information
        /// </summary>
        /// <param name="specification">Specification entity</param>
        public void SaveSpecification(Specification specification)
        {
            var specificationDao = DaoFactory.CreateDao<ISpecificationDao>();
            specificationDao.Save(specification);
        }

        /// <summary>
        /// Saves the specification
        /// </summary>
        /// <param name="specification">Specification object</param>
        /// <param name="contentModified">Flag for content modified</param>
        public void SaveSpecification(Specification specification, bool contentModified)
        {
            var specificationDao = DaoFactory.CreateDao<ISpecificationDao>();
            specificationDao.SaveWithContentModifiedStatus(specification, contentModified);
        }

        /// <summary>
        /// GetVendorsBySiteId method used for return vendors in specific site
        /// </summary>
        /// <param name="siteId">Site identifier</param>
        /// <param name="sortBy">Sort by order</param>
        /// <returns>Vendor collection</returns>
        public VendorCollection GetVendorsBySiteId(int siteId, string sortBy)
        {
            var vendorDao = DaoFactory.CreateDao<IVendorDao>();
            var vendorCollection = new VendorCollection();
            vendorCollection = vendorDao.GetVendorsBySiteId(siteId, sortBy);

            return vendorCollection;
        }

        /// <summary>
        /// SaveVendorInformation method used for save vendor information
        /// </summary>
        /// <param name="vendor">Vendor entity</param>
        /// <param name="vendorParameterCollection">Vendor parameter collection</param>
        /// <param name="contactInfo">ContactInformation</param>
        /// <param name="url">Url information</param>
        /// <param name="fixedUrl">FixedUrl information</param>
        /// <param name="specificationInformationCollection">Specification information entity collection</param>
        /// <param name="enableVendor">Enable vendor flag</param>
        /// <param name="changeVendorAssociatedProducts">Change vendor associated products flag</param>
        /// <param name="childVendors">List of child vendors</param>
        /// <param name="removedChildVendors">List of child vendors removed</param>
        public void SaveVendorInformation(
            Vendor vendor,
            VendorParameterCollection vendorParameterCollection, 
            ContactInformation contactInfo, 
            Url url, 
            FixedUrl fixedUrl,
            SpecificationInformationCollection specificationInformationCollection,
            bool enableVendor,
            bool changeVendorAssociatedProducts,
            string childVendors,
            string removedChildVendors)
        {
            var urlService = ServiceFactory.CreateService<UrlService>();
            var contactService = ServiceFactory.CreateService<ContactService>();
            var siteService = ServiceFactory.CreateService<SiteService>();
            var categoryService = ServiceFactory.CreateService<CategoryService>();
            bool isNew = false;

            // All vendor-related writes share one transaction; if any step throws, Complete is
            // never reached and the scope is rolled back on dispose.
            using (var scope = new TransactionScope())
            {
                // Whether the vendor is new must be read before SaveVendor, which assigns the Id.
                if (vendor.Id == 0)
                {
                    isNew = true;
                }

                // The vendor is saved first so that the Id given to child vendors, specifications,
                // parameters, contact and fixed URL is set.
                this.SaveVendor(vendor);

                this.SaveChildVendors(vendor.Id, childVendors, removedChildVendors);

                // Vendor specifications are forced to the Vendor content type and this vendor's
                // Id, whatever they carried.
                foreach (SpecificationInformation specificationInformation in specificationInformationCollection)
                {
                    specificationInformation.Specification.ContentType = ContentType.Vendor;
                    specificationInformation.Specification.ContentId = vendor.Id;
                    this.SaveSpecification(specificationInformation.Specification);
                }

                foreach (VendorParameter vendorParameter in vendorParameterCollection)
                {
                    vendorParameter.VendorId = vendor.Id;

                    this.SaveVendorParameter(vendorParameter);
                }

                // The URL is saved before the contact so its Id can be set on the first website;
                // contactInfo must have at least one website or indexing [0] throws.
                urlService.SaveUrl(url);

                contactInfo.Websites[0].Website.UrlId = url.Id;

                contactInfo.Contact.ContactEntityId = vendor.Id;

                contactService.SaveContactInformation(contactInfo);

                fixedUrl.ContentId = vendor.Id;

                // Example: vendor 58 named "Acme Tools" gets "/58-{formatted name}/" when no URL
                // was given.
                if (string.IsNullOrEmpty(fixedUrl.Url))
                {
                    fixedUrl.Url = "/" + vendor.Id + "-" + StringHelper.FormatUrl(vendor.Name) + "/";
                }

                siteService.SaveFixedUrl(fixedUrl);

                // Sets and saves the vendor's Enabled state; this can save the vendor a second
                // time within the transaction.
                this.EnableDisableVendorAndRelatedProducts(vendor, enableVendor, changeVendorAssociatedProducts);

                // A new vendor has no category links yet, so the category check is only done for
                // existing vendors.
                if (!isNew)
                {
                    // Category might be auto disabled
                    foreach (var categoryVendor in categoryService.GetCategoryVendors(vendor.Id))
                    {
                        // A category is disabled only when it has no enabled products and no
                        // enabled associated vendor left.
                        if (!categoryVendor.Enabled || !vendor.Enabled)
                        {
                            if (!categoryService.IsEnabledProductsAvailable(categoryVendor.CategoryId)
                                && !categoryService.IsEnableAssociatedVendorExist(categoryVendor.CategoryId))
                            {
                                categoryService.DisableCategoryHierarchy(categoryVendor.CategoryId);
                            }
                        }
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Saves the Child Vendors List
        /// </summary>
        /// <param name="parentId">Parent Id</param>
        /// <param name="childVendorList">Child vendors saved</param>
        /// <param name="removedChildVendorList">Child vendors removed</param>
        public void SaveChildVendorsList(int parentId, string childVendorList, string removedChildVendorList)
        {
            this.SaveChildVendors(parentId, childVendorList, removedChildVendorList);
        }

        /// <summary>
        /// SaveChildVendors method used for update child vendors
        /// </summary>
        /// <param name="parentVendorId">Parent vendor id</param>
        /// <param name="childVendorList">Child vendors list</param>
        /// <param name="removedChildVendorList">Removed child/parent vendors list</param>
        private void SaveChildVendors(int parentVendorId, string childVendorList, string removedChildVendorList)
        {
            // Removals run before additions, so an id in both lists ends up attached to the
            // parent.
            if (string.IsNullOrEmpty(removedChildVendorList) == false)
            {
                // Empty pieces from stray commas are skipped; a non-numeric piece makes
                // Convert.ToInt32 throw. Unknown ids are ignored.
                foreach (string id in removedChildVendorList.Split(','))
                {
                    if (string.IsNullOrEmpty(id) == false)
                    {
                        var childVendor = this.GetVendor(Convert.ToInt32(id, CultureInfo.InvariantCulture));

                        if (childVendor != null)
                        {
                            // Remove parent relation
                            childVendor.ParentVendorId = null;

                            this.SaveVendor(childVendor);
                        }
                    }
                }
            }

            // With no child list the parent keeps only the relations not removed above.
            if (string.IsNullOrEmpty(childVendorList))
            {
                return;
            }

            foreach (string id in childVendorList.Split(','))
            {
                if (string.IsNullOrEmpty(id) == false)
                {
                    var childVendor = this.GetVendor(Convert.ToInt32(id, CultureInfo.InvariantCulture));

                    if (childVendor != null)
                    {
                        childVendor.ParentVendorId = parentVendorId;

                        this.SaveVendor(childVendor);
                    }
                }
            }
        }

        /// <summary>
        /// EnableDisableVendorAndRelatedProducts method used for enable vendor and related produts
        /// </summary>
        /// <param name="vendor">Vendor entity</param>
        /// <param name="enableVendor">Enable vendor</param>
        /// <param name="changeVendorAssociatedProducts">Change vendor associated products</param>
        private void EnableDisableVendorAndRelatedProducts(Vendor vendor, bool enableVendor, bool changeVendorAssociatedProducts)
        {
            var categoryService = ServiceFactory.CreateService<CategoryService>();

            //// if the enable check-box is checked , then enable vendor.
            if (enableVendor)
            {
                vendor.Enabled = true;
                this.SaveVendor(vendor);

                if (changeVendorAssociatedProducts)
                {
                    // Each product is enabled and saved, and its categories and their hierarchy
                    // are enabled.
                    foreach (Product product in this.GetProductsByVendorId(vendor.Id))
                    {
                        product.Enabled = true;
                        this.SaveProduct(product);

                        foreach (Category category in categoryService.GetCategoriesByProductId(product.Id))
                        {
                            //// Now if any product within the categories is enabled, enable the category as well.   
                            categoryService.EnableCategoryHierarchy(category);
                        }
                    }
                }
            }
            else
            {
                vendor.Enabled = false;
                this.SaveVendor(vendor);

                // Products are only changed when asked; otherwise only the vendor is disabled.
                if (changeVendorAssociatedProducts)
                {
                    foreach (Product product in this.GetProductsByVendorId(vendor.Id))
                    {
                        product.Enabled = false;
                        this.SaveProduct(product); ////Make Enable false for product.

                        foreach (Category category in categoryService.GetCategoriesByProductId(product.Id))
                        {
                            // A category is disabled only when no enabled items remain in it after
                            // this product was disabled.
                            if (!categoryService.EnableItemsExistForCategory(category))
                            {
                                categoryService.DisableCategoryHierarchy(category);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// GetSpecificationBySpecificationId method used for return specification type information by id
        /// </summary>
        /// <param name="specificationId">Specification identifier</param>
        /// <returns>SpecificationType entity instance</returns>
        public SpecificationType GetSpecificationBySpecificationId(int specificationId)
        {
            var specificationType = new SpecificationType();
            var specificationTypeDao = DaoFactory.CreateDao<ISpecificationTypeDao>();
            specificationType = specificationTypeDao.GetById(specificationId);

            return specificationType;
        }

        /// <summary>
        /// GetSpecificationTypeBySiteId method used for return specification types in specific site
        /// </summary>
        /// <param name="siteId">Site identifier</param>
        /// <returns>SpecificationType entity collection</returns>
        public SpecificationTypeCollection GetSpecificationTypeBySiteId(int siteId)
        {
            var specificationTypeDao = DaoFactory.CreateDao<ISpecificationTypeDao>();
            return specificationTypeDao.GetSpecificationTypesBySiteId(siteId);
        }

        /// <summary>
        /// GetSpecificationTypeByCategoryId method used for return specification types which is related to specific category
        /// </summary>
        /// <param name="categoryId">Category id</param>
        /// <returns>SpecificationType entity collection</returns>
        public SpecificationTypeCollection GetSpecificationTypeByCategoryId(int categoryId)
        {
            var specificationTypeDao = DaoFactory.CreateDao<ISpecificationTypeDao>();
            return specificationTypeDao.GetSpecificationTypesByCategoryId(categoryId, null);
        }

        /// <summary>
        /// SaveSpecificationType method used for save specification type information
        /// </summary>
        /// <param name="specificationType">SpecificationType entity</param>
        public void SaveSpecificationType(SpecificationType specificationType)
        {
            var specificationTypeDao = DaoFactory.CreateDao<ISpecificationTypeDao>();
            specificationTypeDao.Save(specificationType);
        }

        /// <summary>
        /// GetSpecificationInformation method used for get specification informations
        /// </summary>
        /// <param name="contentType">Content type</param>
        /// <param name="contentId">Content identifier</param>
        /// <returns>SpecificationInformation entity collection</returns>
        public SpecificationInformationCollection GetSpecificationInformation(ContentType contentType, int contentId)
        {
            var specificationDao = DaoFactory.CreateDao<ISpecificationDao>();
            var specificationTypeDao = DaoFactory.CreateDao<ISpecificationTypeDao>();
            var specificationInformationCollection = new SpecificationInformationCollection();
            // Specifications read by content carry no category specification type; the field stays
            // at its default.
            var categorySpecificationType = default(CategorySpecificationType);
            foreach (Specification specification in specificationDao.GetSpecifications(contentType, contentId))
            {
                var specificationType = specificationTypeDao.GetById(specification.SpecificationTypeId);
                var specificationInformation = new SpecificationInformation { Specification = specification, CategorySpecificationType = categorySpecificationType, SpecificationType = specificationType };
                specificationInformationCollection.Add(specificationInformation);
            }

            return specificationInformationCollection;
        }

        /// <summary>
        /// GetSpecificationInformation method used for get specification information by category id list
        /// </summary>
        /// <param name="categoryIdList">Category identifiers list</param>
        /// <returns>SpecificationInformation entity collection</returns>
        public SpecificationInformationCollection GetSpecificationInformation(int[] categoryIdList)
        {
            var categorySpecificationTypeDao = DaoFactory.CreateDao<ICategorySpecificationTypeDao>();
            var specificationTypeDao = DaoFactory.CreateDao<ISpecificationTypeDao>();
            var specificationInformationCollection = new SpecificationInformationCollection();

            // A specification type linked to several of the given categories is listed once, with
            // the first category link found.
            foreach (int categoryId in categoryIdList)
            {
                foreach (CategorySpecificationType categorySpecificationType in categorySpecificationTypeDao.GetCategorySpecificationTypeByCategoryId(categoryId))
                {
                    var specificationType = specificationTypeDao.GetById(categorySpecificationType.SpecificationTypeId);

                    if (specificationInformationCollection.FirstOrDefault(
                        si => si.SpecificationType.Id == specificationType.Id) == null)
                    {
                        var specificationInformation =
                            new SpecificationInformation
                            {
                                CategorySpecificationType = categorySpecificationType,
                                SpecificationType = specificationType,
                                Specification = null
                            };

                        specificationInformationCollection.Add(specificationInformation);
                    }
                }
            }

            return specificationInformationCollection;
        }

        /// <summary>
        /// GetSpecificationInformation method used for get specification information with content type
        /// </summary>
        /// <param name="categoryId">Category identifier</param>
        /// <param name="contentType">Content type</param>
        /// <param name="contentId">Content identifier</param>
        /// <returns>SpecificationInformation entity collection</returns>
        public SpecificationInformationCollection GetSpecificationInformation(int categoryId, ContentType contentType, int contentId)
        {
            return this.GetSpecificationInformation(new[] { categoryId }, contentType, contentId);
        }

        /// <summary>
        /// GetSpecificationInformation method used for set specification information by categoryId list using content type
        /// </summary>
        /// <param name="categoryIdList">Category identifiers list</param>
        /// <param name="contentType">Content type</param>
        /// <param name="contentId">Content identifier</param>
        /// <returns>SpecificationInformation entity collection</returns>
        public SpecificationInformationCollection GetSpecificationInformation(int[] categoryIdList, ContentType contentType, int contentId)
        {
            var specificationInformationCollection = this.GetSpecificationInformation(categoryIdList);
            var specificationDao = DaoFactory.CreateDao<ISpecificationDao>();

            foreach (var specificationInformation in specificationInformationCollection)
            {
                // The Specification is null when the content has no value for that type.
                specificationInformation.Specification = specificationDao.GetSpecification(
                                                             contentType, contentId, specificationInformation.SpecificationType.Id);
            }

            return specificationInformationCollection;
        }

        /// <summary>
        /// GetSpecification method used for return specification information
        /// </summary>
        /// <param name="contentType">Content type</param>
        /// <param name="contentId">Content identifier</param>
        /// <param name="specificationTypeId">specification type identifier</param>
        /// <returns>Specification entity instance</returns>
        public Specification GetSpecification(ContentType contentType, int contentId, int specificationTypeId)
        {
            var specificationDao = DaoFactory.CreateDao<ISpecificationDao>();
            return specificationDao.GetSpecification(contentType, contentId, specificationTypeId);
        }

        /// <summary>
        /// SaveProductCategory method used for save product category information
        /// </summary>
        /// <param name="productCategory">ProductCategory entity instance</param>
        public void SaveProductCategory(ProductCategory productCategory)
        {
            var productCategoryDao = DaoFactory.CreateDao<IProductCategoryDao>();
            productCategoryDao.Save(productCategory);
        }

        /// <summary>
        /// SaveProduct method used for save product
        /// </summary>
        /// <param name="product">Product entity</param>
        public void SaveProduct(Product product)
        {
            // Every save flags the product for search re-indexing.
            product.SearchContentModified = true;
            var productDao = DaoFactory.CreateDao<IProductDao>();
            //// Get original product
            Product originalProduct = null;
            // The stored copy is read before the transaction and before saving, so the old Enabled
            // state can be compared after the save.
            if (product.Id > 0)
            {
                originalProduct = productDao.GetById(product.Id);
            }

            using (var scope = new TransactionScope())
            {
                productDao.Save(product);

                //// Check if category might be auto disabled or enabled
                if (originalProduct != null && originalProduct.Enabled != product.Enabled)
                {
                    var categoryService = ServiceFactory.CreateService<CategoryService>();
                    categoryService.SaveCategoriesWhenProductEnabledStatusChanged(product);
                }

                this.OnProductSave(product, originalProduct);
                // Product.Id is set after saving a new product, so the content-modified mark
                // applies to new products as well.
                if (product.Id > 0)
                {
                    //// Mark the product content as modified
                    this.UpdateProductContentModifiedStatus(product.Id.ToString(), true);
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// SaveProductAfterIndexingSearchData method used for updating product search properties
        /// </summary>
        /// <param name="product">Product entity</param>
        public void SaveProductAfterIndexingSearchData(Product product)
        {
            var productDao = DaoFactory.CreateDao<IProductDao>();
            productDao.SaveProductAfterIndexingSearchData(product.Id);
        }

        /// <summary>
        /// SetCategoryParameters method used for set category parameters
        /// </summary>
        /// <param name="parameters">Parameters instance</param>
        /// <param name="categoryId">Category identifier</param>
        public void SetCategoryParameters(Parameters parameters, int categoryId)
        {
            parameters.CategoryId = categoryId;
            var key = new ParameterKey(ParameterKey.ParameterEntity.Category, categoryId);
            var categoryParameters = DaoFactory.CreateDao<ICategoryParameterDao>().GetCategoryParametersByCategoryId(categoryId);

            parameters.SetParameters(key, categoryParameters);
        }

        /// <summary>
        /// SetProductParameters method used for set product parameters
        /// </summary>
        /// <param name="parameters">Matrix Parameters instance</param>
        /// <param name="productId">Product identifier</param>
        public void SetProductParameters(Parameters parameters, int productId)
        {
            var key = new ParameterKey(ParameterKey.ParameterEntity.Product, productId);
            var productParameters = DaoFactory.CreateDao<IProductParameterDao>().GetProductParametersByProductId(productId);

            parameters.SetParameters(key, productParameters);
        }

        /// <summary>
        /// SetVendorParameters method used for set brand parameters
        /// </summary>
        /// <param name="matrixParameters">Matrix Parameters instance</param>
        /// <param name="vendorId">Vendor identifier</param>
        public void SetVendorParameters(Parameters matrixParameters, int vendorId)
        {
            var key = new ParameterKey(ParameterKey.ParameterEntity.Vendor, vendorId);
            var vendorParameters = DaoFactory.CreateDao<IVendorParameterDao>().GetVendorParametersByVendorId(vendorId);

            matrixParameters.SetParameters(key, vendorParameters);
        }

        /// <summary>
        /// GetVendorsByProductId method used for return vendor information by product id
        /// </summary>
        /// <param name="productId">Product identifier</param>
        /// <returns>Vendor collection</returns>
        public VendorCollection GetVendorsByProductId(int productId)
        {
            var vendorDao = DaoFactory.CreateDao<IVendorDao>();
            return vendorDao.GetVendorsByProductId(productId);
        }

        /// <summary>
        /// GetVendor method used for return vendor information
        /// </summary>
        /// <param name="vendorId">Vendor identifier</param>
        /// <returns>Vendor.</returns>
        public Vendor GetVendor(int vendorId)
        {
            var vendorDao = DaoFactory.CreateDao<IVendorDao>();
            return vendorDao.GetById(vendorId);
        }

        /// <summary>
        /// GetProductParametersByProductId method used for return product parameter
        /// </summary>
        /// <param name="productId">Product identifier</param>
        /// <returns>ProductParameter collection</returns>
        public ProductParameterCollection GetProductParametersByProductId(int productId)
        {
            var productParameterDao = DaoFactory.CreateDao<IProductParameterDao>();
            return productParameterDao.GetProductParametersByProductId(productId);
        }

        /// <summary>
        /// GetVendorParametersByVendorId method used for return vendor parameters
        /// </summary>
        /// <param name="vendorId">Vendor identifier</param>
        /// <returns>ProductParameter collection</returns>
        public VendorParameterCollection GetVendorParametersByVendorId(int vendorId)
        {
            var vendorParameterDao = DaoFactory.CreateDao<IVendorParameterDao>();
            return vendorParameterDao.GetVendorParametersByVendorId(vendorId);
        }

        /// <summary>
        /// GetSpecificationTypeByCategoryIdsList method used for return specification types which is related to specific category id list
        /// </summary>
        /// <param name="categoryIds">Category id list</param>
        /// <returns>SpecificationType collection.</returns>
        public SpecificationTypeCollection GetSpecificationTypeByCategoryIdsList(int[] categoryIds)
        {
            var specificationTypeDao = DaoFactory.CreateDao<ISpecificationTypeDao>();
            return specificationTypeDao.GetSpecificationTypeByCategoryIdsList(categoryIds);
        }

        #region Upload Products

        /// <summary>
        /// Save the uploaded product
        /// </summary>
        /// <param name="uploadProduct">Uploaded product</param>
        /// <returns>Uploaded product id</returns>
        public int SaveUploadProduct(UploadProduct uploadProduct)
        {
            var uploadProductDao = DaoFactory.CreateDao<IUploadedProductDao>();
            uploadProductDao.Save(uploadProduct);
            return uploadProduct.Id;
        }

        /// <summary>
        /// Save uploaded product specification
        /// </summary>
        /// <param name="uploadProductSpecification">Uploaded product specification</param>
        public void SaveUploadProductSpecification(UploadProductSpecification uploadProductSpecification)
        {
            var uploadProductSpecificationDao = DaoFactory.CreateDao<IUploadedProductSpecificationDao>();
            uploadProductSpecificationDao.Save(uploadProductSpecification);
        }

        #endregion Upload Products
    }
}
