using System;
using System.Collections.Generic;
using System.Linq;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Extensions;
using MelraDex.Core.Helpers;
using NLog;

namespace MelraDex.Core.Services
{
    public partial class ProductService : ServiceBase, IProductService
    {
        public VendorTabInformation GetVendorTabInformation(int vendorId, int siteId)
        {
            // This collects everything the vendor editing tab shows, in one object.
            var vendorTabInformtion = new VendorTabInformation();
            vendorTabInformtion.Vendor = GetVendor(vendorId);

            var fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
            vendorTabInformtion.FixedUrl = fixedUrlDao.GetFixedUrl(ContentType.Vendor, vendorId);

            vendorTabInformtion.ParameterList.AddRange(GetVendorParametersByVendorId(vendorId));

            var specificationDao = DaoFactory.CreateDao<ISpecificationDao>();
            vendorTabInformtion.SpecificationList.AddRange(specificationDao.GetSpecifications(ContentType.Vendor, vendorId));

            var contentToContentDao = DaoFactory.CreateDao<IContentToContentDao>();
            vendorTabInformtion.ContentAssociationList.AddRange(contentToContentDao.GetVendorContentAssociations(ContentType.Vendor, vendorId, 1, Int32.MaxValue));

            var contactService = ServiceFactory.CreateService<ContactService>();
            vendorTabInformtion.ContactInformationList.AddRange(contactService.GetContactInformationList(ContactEntityType.Vendor, vendorId));

            var contentLocationDao = DaoFactory.CreateDao<IContentLocationDao>();
            vendorTabInformtion.ModifiedLocations.AddRange(contentLocationDao.GetContentLocations(ContentType.Vendor, vendorId));

            var vendorCurrencyLocationDao = DaoFactory.CreateDao<IVendorCurrencyLocationDao>();
            vendorTabInformtion.ModifiedCurrencyLocations.AddRange(vendorCurrencyLocationDao.GetVendorCurrencyLocationsByVendorId(vendorId));

            vendorTabInformtion.ProductSummary = GetVendorProductSummary(vendorId);

            vendorTabInformtion.AdminUserToVendors.AddRange(_userService.GetAdminUserVendorAssociationsByVendorId(vendorId));

            vendorTabInformtion.ModifiedOfficeSetups.AddRange(GetVendorOfficeSetupsByVendorIdSiteId(vendorId, siteId));

            var contentService = ServiceFactory.CreateService<ContentService>();
            vendorTabInformtion.Metadata = contentService.GetContentMetadata((int)ContentType.Vendor, vendorId);

			vendorTabInformtion.ModifiedVendorSettingsTemplateInformationList.AddRange(PopulateVendorSettingsTemplateInformations(vendorId, siteId));

            VendorCollection childVendors = this.GetChildVendorsByParentVendorId(siteId, vendorId);
            // The list is cleared so it holds only the child vendor Ids found now.
            vendorTabInformtion.ChildVendorList.Clear();
            foreach (Vendor childVendor in childVendors)
            {
                vendorTabInformtion.ChildVendorList.Add(childVendor.Id);
            }


            return vendorTabInformtion;
        }

        public VendorSettingsTemplateInformationCollection PopulateVendorSettingsTemplateInformations(int vendorId, int siteId)
        {
            VendorSettingsTemplateInformationCollection templateInformationCollection = new VendorSettingsTemplateInformationCollection();
            VendorSettingsTemplateInformation templateInformation = null;

            foreach (VendorSettingsTemplate template in GetVendorSettingsTemplateByVendorIdList(vendorId))
            {
                templateInformation = new VendorSettingsTemplateInformation();
                templateInformation.VendorSettingsTemplate = template;

                ActionContentInformationCollection leadActionContentInformation = PopulateVendorSettingsTemplateActionContentInformations(templateInformation.VendorSettingsTemplate.Id, siteId);

                foreach (ActionContentInformation actionContentInformation in leadActionContentInformation)
                {
                    // A template counts as having enabled actions if any action entry carries
                    // ActionContent.
                    if (actionContentInformation.ActionContent != null)
                    {
                        templateInformation.HasEnabledActions = true;
                    }
                }

                templateInformation.ModifiedActionContentInformationList.AddRange(leadActionContentInformation);
                templateInformation.ModifiedLocations.AddRange(PopulateVendorSettingsTemplateLocations(templateInformation.VendorSettingsTemplate.Id));
                templateInformation.ModifiedCurrencyLocations.AddRange(GetVendorSettingsTemplateCurrencyLocations(templateInformation.VendorSettingsTemplate.Id));
                templateInformation.ModifiedCategories.AddRange(GetVendorSettingsTemplateCategories(templateInformation.VendorSettingsTemplate.Id));
                templateInformation.VendorSettingsTemplateActionLocationInformation.AddRange(GetVendorSettingTemplateActionLocationInformationCollection(templateInformation.VendorSettingsTemplate.Id));

                templateInformationCollection.Add(templateInformation);
            }

            return templateInformationCollection;
        }

        public ContentLeadActionLocationInformationCollection GetVendorSettingTemplateActionLocationInformationCollection(int vendorSettingsTemplateId)
        {
            ContentLeadActionLocationInformationCollection infoCollection = new ContentLeadActionLocationInformationCollection();

            GetLeadActionLocationCollectionByContentTypeContentId(ContentType.VendorSettingsTemplate, vendorSettingsTemplateId).ToList().ForEach(lal => {
                ContentLeadActionLocationInformation info = new ContentLeadActionLocationInformation();
                info.ContentLeadActionLocation = lal;
                info.ContentLocations = _locationService.GetContentLocations(ContentType.ContentLeadAction, lal.Id);

                infoCollection.Add(info);
            });

            return infoCollection;
        }

        public VendorSettingsTemplateCategoryCollection GetVendorSettingsTemplateCategories(int templateId)
        {
            IVendorSettingsTemplateCategoryDao vendorSettingsTemplateCategoryDao = DaoFactory.CreateDao<IVendorSettingsTemplateCategoryDao>();
            return vendorSettingsTemplateCategoryDao.GetVendorSettingsTemplateCategories(templateId);
        }

        public ActionContentInformationCollection PopulateVendorSettingsTemplateActionContentInformations(int templateId, int siteId)
        {
            return _leadService.GetActionContentInformation(siteId, ContentType.VendorSettingsTemplate, templateId);
        }

        public ContentLocationCollection PopulateVendorSettingsTemplateLocations(int templateId)
        {
            return _locationService.GetContentLocations(ContentType.VendorSettingsTemplate, templateId);
        }

        public void SaveVendorLocations(Vendor vendor, ContentLocationCollection modifiedLocations, ContentLocationCollection deletedLocations, bool updateAllProducts)
        {
            LocationService locationService = ServiceFactory.CreateService<LocationService>();
            ContentLocationCollection originalLocations = locationService.GetContentLocations(ContentType.Vendor, vendor.Id);
            GeoLocation originalGeoLocation = locationService.GetGeoLocation(originalLocations);
            // The original geo location is read before saving, because the save returns only the
            // new one and the two are compared below.
            GeoLocation newGeoLocation = locationService.SaveContentLocations(vendor.Id, modifiedLocations, deletedLocations);

            bool geoLocationsAreEqual = newGeoLocation.Equals(originalGeoLocation);

            // Product locations are rewritten when the vendor's geo location changed, or when it
            // is unchanged but the caller forces every product to be updated. With no change and
            // no force, products are left as they are.
            if (!(geoLocationsAreEqual) || (geoLocationsAreEqual & updateAllProducts))
            {
                IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
                productDao.UpdateProductLocation(vendor.Id, newGeoLocation, originalGeoLocation, updateAllProducts);
            }
        }

        public void SaveVendorFixedUrl(Vendor vendor, FixedUrl fixedUrl)
        {
            SiteService siteService = ServiceFactory.CreateService<SiteService>();

            if (fixedUrl == null)
            {
                fixedUrl = new FixedUrl();
                fixedUrl.SiteId = vendor.SiteId;
                // A page named "VendorDetail" must exist on the vendor's site. The Id is read
                // straight off the result of GetPage.
                fixedUrl.PageId = siteService.GetPage(vendor.SiteId, "VendorDetail").Id;
                fixedUrl.ContentType = ContentType.Vendor;
                fixedUrl.ContentId = vendor.Id;
                // The default address is built from the id and the formatted name, e.g. vendor 42
                // named "Acme" gives "/42-" + the formatted name + "/". A fixed URL passed in by
                // the caller is saved as given.
                fixedUrl.Url = "/" + vendor.Id + "-" + StringHelper.FormatUrl(vendor.Name) + "/";
            }

            siteService.SaveFixedUrl(fixedUrl);
        }

        public void SaveVendorSpecifications(Vendor vendor, SpecificationCollection specifications)
        {
            SpecificationCollection existingSpecifications = DaoFactory.CreateDao<ISpecificationDao>().GetSpecifications(ContentType.Vendor, vendor.Id);

            foreach (Specification specification in specifications)
            {
                specification.ContentId = vendor.Id;
                SaveSpecification(specification);
            }

            foreach (Specification existingSpecification in existingSpecifications)
            {
                // Stored specifications whose Id is absent from the submitted list are deleted.
                // The submitted ones have already been saved by this point, so new ones need no
                // match here.
                if(specifications.FirstOrDefault(s => s.Id == existingSpecification.Id) == null)
                {
                    DeleteSpecification(existingSpecification.Id);
                }
            }
        }

        public void SaveVendorParameters(Vendor vendor, VendorParameterCollection parameters)
        {
            foreach (VendorParameter parameter in parameters)
            {
                parameter.VendorId = vendor.Id;
                SaveVendorParameter(parameter);
            }
        }

        public void SaveVendorAssociations(Vendor vendor, VendorToContentAssociationCollection associations, int? batchSize)
        {
            IContentToContentDao contentToContentDao = DaoFactory.CreateDao<IContentToContentDao>();
            IArticleDao articleDao = DaoFactory.CreateDao<IArticleDao>();

            var existingAssociations = contentToContentDao.GetContentToContentByContentTypesAssociatedContentId(ContentType.Article,
                                                                                                                ContentType.Vendor, vendor.Id, null);

            foreach (VendorToContentAssociation association in associations)
            {              
                association.ContentToContent.AssociatedContentId = vendor.Id;

                // Only associations with no stored row matching all five fields (content id and
                // type, associated id and type, sort order) are saved. A change to the sort order
                // alone therefore produces a new save.
                if(existingAssociations.FirstOrDefault(a => a.ContentId == association.ContentToContent.ContentId && a.ContentType == association.ContentToContent.ContentType
                        && a.AssociatedContentId == association.ContentToContent.AssociatedContentId && a.AssociatedContentType == association.ContentToContent.AssociatedContentType
                        && a.SortOrder == association.ContentToContent.SortOrder) == null)
                {
                    contentToContentDao.Save(association.ContentToContent);
                }
            }

            foreach (ContentToContent existingAssociation in existingAssociations)
            {
                // A stored association is kept when the submitted list holds the same Id, or an
                // entry equal on all five fields. Otherwise it is deleted.
                VendorToContentAssociation existingToSave = associations.FirstOrDefault(a => a.ContentToContent.Id == existingAssociation.Id);
                VendorToContentAssociation existingToDelete = associations.FirstOrDefault(a => a.ContentToContent.ContentId == existingAssociation.ContentId && a.ContentToContent.ContentType == existingAssociation.ContentType
                        && a.ContentToContent.AssociatedContentId == existingAssociation.AssociatedContentId && a.ContentToContent.AssociatedContentType == existingAssociation.AssociatedContentType
                        && a.ContentToContent.SortOrder == existingAssociation.SortOrder);
                
                if (existingToSave == null)
                {
                    if (existingToDelete == null)
                    {
                        contentToContentDao.DeleteById(existingAssociation.Id);
                    }

                    //prompt search engines to index the article
                    if (existingAssociation.ContentType == ContentType.Article)
                    {
                        Article article = articleDao.GetById(existingAssociation.ContentId);

                        if (article != null)
                        {
                            article.SearchContentModified = true;
                            articleDao.Save(article);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Associates all products of a vendor not associated to a Article with a given batch size
        /// </summary>
        /// <param name="contentToContent">ContentToContent for associating a vendor to a Article</param>
        /// <param name="batchSize">Batch size for breakdowning associations of products to Article</param>
        public void AssociateVendorAllProductsToArticle(ContentToContent contentToContent, int batchSize)
        {
            int count = GetNotAssociatedProductCountByVendorIdArticleId(contentToContent.AssociatedContentId, contentToContent.ContentId);
            if (count > 0)
            {
                IContentToContentDao contentToContentDao = DaoFactory.CreateDao<IContentToContentDao>();
                // The count is taken once, so the DAO call runs ceil(count / batchSize) times with
                // the same arguments, e.g. 250 products with batch 100 gives 3 calls. A batchSize
                // of zero or less never advances rowIndex.
                for (int rowIndex = 1; rowIndex <= count; rowIndex += batchSize)
                {
                    contentToContentDao.AssociateVendorAllProductsToArticle(contentToContent, batchSize);
                }
            }
        }

        public void SaveAdminUserToVendorAssociations(Vendor vendor, AdminUserToVendorCollection associations)
        {
            IAdminUserToVendorDao AdminUserToVendorDao = DaoFactory.CreateDao<IAdminUserToVendorDao>();
            AdminUserToVendorCollection existingAssociations = AdminUserToVendorDao.GetAdminUserVendorAssociationsByVendorId(vendor.Id);

            foreach (AdminUserToVendor association in associations)
            {
                // Users are matched by UserId. A matched entry takes the stored Id, so the delete
                // pass below keeps it and does not save a duplicate.
                AdminUserToVendor existingToSave = existingAssociations.FirstOrDefault(a => a.UserId == association.UserId);

                if (existingToSave == null)
                {
                    association.VendorId = vendor.Id;
                    AdminUserToVendorDao.Save(association);
                }
                else
                {
                    association.Id = existingToSave.Id;
                }
            }

            foreach (AdminUserToVendor existingAssociation in existingAssociations)
            {
                // Stored rows whose Id no submitted entry now carries are removed. New entries got
                // their Id from Save above, assuming the DAO sets it.
                if (associations.FirstOrDefault(a => a.Id == existingAssociation.Id) == null)
                {
                    AdminUserToVendorDao.DeleteById(existingAssociation.Id);
                }
            }
        }

        public void SaveVendorContactInformations(Vendor vendor, ContactInformationCollection contactInformationList)
        {
            ContactService contactService = ServiceFactory.CreateService<ContactService>();
            LocationService locationService = ServiceFactory.CreateService<LocationService>();
            IContactDao contactDao = DaoFactory.CreateDao<IContactDao>();
            IContentLocationDao contentLocationDao = DaoFactory.CreateDao<IContentLocationDao>();


            ContactCollection existingContacts = contactDao.GetContacts(ContactEntityType.Vendor, vendor.Id);

            foreach (ContactInformation contactInformation in contactInformationList)
            {
                contactInformation.Contact.ContactEntityId = vendor.Id;
                // The contact is saved first so that a new contact has an Id before its locations
                // are saved under it.
                contactService.SaveContactInformation(contactInformation);

                GeoLocation geoLocation = locationService.SaveContentLocations(contactInformation.Contact.Id, contactInformation.ModifiedLocations, contactInformation.DeletedLocations);

                // The country flags come from the geo location just computed, so the contact is
                // saved a second time to store them.
                contactInformation.Contact.CountryFlag1 = geoLocation.CountryFlag1;
                contactInformation.Contact.CountryFlag2 = geoLocation.CountryFlag2;
                contactInformation.Contact.CountryFlag3 = geoLocation.CountryFlag3;
                contactInformation.Contact.CountryFlag4 = geoLocation.CountryFlag4;

                contactDao.Save(contactInformation.Contact);
            }

            foreach (Contact existingContact in existingContacts)
            {
                if (contactInformationList.FirstOrDefault(c => c.Contact.Id == existingContact.Id) == null)
                {
                    // Contacts left out of the submitted list lose both their contact data and
                    // their locations.
                    contactService.DeleteContactInformation(existingContact);
                    contentLocationDao.DeleteContentLocations(ContentType.Contact, existingContact.Id);
                }
            }
        }

        /// <summary>
        /// Updates the category hierarchy when disabling a Vendor
        /// </summary>
        /// <param name="existingVendor">The existing Vendor from the system</param>
        /// <param name="newVendor">The updated Vendor</param>
        public void UpdateCategoryHierarchy(Vendor existingVendor, Vendor newVendor)
        {
            //disabling a vendor 
            if (existingVendor != null && existingVendor.Enabled && !newVendor.Enabled)
            {
                CategoryService catService = ServiceFactory.CreateService<CategoryService>();
                //find out categories associated with this vendor
                CategoryVendorCollection catIdWithVendors = catService.GetCategoryVendors(newVendor.Id);
                foreach (CategoryVendor catIdWithVendor in catIdWithVendors)
                {
                    //if no more enabled products or Vendors available under
                    //this category disable the hierarchy
                    if (!catService.IsEnabledProductsAvailable(catIdWithVendor.CategoryId) && !catService.IsEnableAssociatedVendorExist(catIdWithVendor.CategoryId))
                    {
                        catService.DisableCategoryHierarchy(catIdWithVendor.CategoryId);
                    }
                }
            }
        }

        /// <summary>
        /// Trigger to disable all the child Vendors if the parent Vendor is set to disable
        /// </summary>
        /// <param name="vendor">Parent Vendor to the child Vendors</param>
        /// <param name="disable">Disable triggered by the Vendor</param>
        public void DisableChildVendors(Vendor vendor, bool disable)
        {
            if (disable)
            {
                VendorCollection childVendors = GetChildVendorsByParentVendorId(vendor.SiteId, vendor.Id);
                if (childVendors.Count > 0)
                {
                    foreach (Vendor childVendor in childVendors)
                    {
                        // Each child is saved through SaveVendor, so any logic run on saving a
                        // vendor also applies to each disabled child.
                        childVendor.Enabled = false;
                        SaveVendor(childVendor);
                    }
                }
            }
        }

        /// <summary>
        /// Gives all the Specification Types
        /// </summary>
        /// <param name="siteId">The current site id</param>
        /// <param name="pageIndex">The current page index</param>
        /// <param name="pageSize">No of records per page</param>
        /// <returns>Collection of SpecificationType</returns>
        public SpecificationTypeCollection GetSpecificationTypes(int siteId, int pageIndex, int pageSize)
        {
            ISpecificationTypeDao specificationTypeDao = DaoFactory.CreateDao<ISpecificationTypeDao>();
            return specificationTypeDao.GetSpecificationTypes(siteId, pageIndex, pageSize);
        }

        /// <summary>
        /// Gets all the Specification Types whose names matches with the search text given
        /// </summary>
        /// <param name="siteId">The current site id</param>
        /// <param name="searchText">The keyword to be searched</param>
        /// <param name="numberOfResults">The number of records need to be returned</param>
        /// <returns>Collection of SpecificationType</returns>
        public SpecificationTypeCollection GetSpecificationTypes(int siteId, string searchText, int numberOfResults)
        {
            ISpecificationTypeDao specificationTypeDao = DaoFactory.CreateDao<ISpecificationTypeDao>();
            return specificationTypeDao.GetSpecificationTypes(siteId, searchText, numberOfResults);
        }

        /// <summary>
        /// Given the location information gives the default URL of the given product
        /// </summary>
        /// <param name="productId">The Product Id</param>
        /// <param name="location">The location for which it is requested</param>
        /// <returns>The url object</returns>
        public Url GetProductUrl(int productId, GeoLocation location)
        {
            IUrlDao urlDao = DaoFactory.CreateDao<IUrlDao>();
            return urlDao.GetProductUrl(productId, location);
        }

        /// <summary>
        /// Gives a collection of products which belongs to the catgoryId
        /// </summary>
        /// <param name="categoryId">The Category Id which has the products</param>
        /// <returns>A collection of Products</returns>
        public ProductCollection GetProductsByCategoryId(int categoryId, GeoLocation geoLocation)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();

            return productDao.GetProductsByCategoryId(categoryId, geoLocation);
        }

        /// <summary>
        /// Given a currency id for a country retrieves the curency associated to the belinging country(s).
        /// </summary>
        /// <param name="currencyId">Currency id</param>
        /// <returns>A collection of CountryToCurrency</returns>
        public CountryToCurrencyCollection GetCountryToCurrencyByCurrencyId(int currencyId)
        {
            ICountryToCurrencyDao countryToCurrencyDao = DaoFactory.CreateDao<ICountryToCurrencyDao>();
            return countryToCurrencyDao.GetCountryToCurrencyByCurrencyId(currencyId);
        }

        /// <summary>
        /// Gets all the search options for the given product ID
        /// </summary>
        /// <param name="productId">The Product Id</param>
        /// <returns>The ProductSearchOptionCollection collection </returns>
        public ProductSearchOptionCollection GetProductSearchOptionsByProductId(int productId)
        {
            return DaoFactory.CreateDao<IProductSearchOptionDao>().GetProductSearchOptionsByProductId(productId);
        }

        /// <summary>
        /// Gets the products for the product search page defined in the ProductListQueryParameter
        /// </summary>
        /// <param name="parameters">ProductListQueryParameter define the criteria</param>
        /// <returns>ProductCollection</returns>
        public ProductCollection GetProducts(ProductListQueryParameter parameters)
        {
            return DaoFactory.CreateDao<IProductDao>().GetProducts(parameters);
        }

        /// <summary>
        /// Gets vendor Information
        /// </summary>
        /// <param name="parameter">The default parameter</param>
        /// <returns>Vendor Information collection</returns>
        public VendorProductSummaryCollection GetVendorInformation(VendorListQueryParameter parameter)
        {
            return DaoFactory.CreateDao<IVendorDao>().GetVendorInformation(parameter);
        }

        /// <summary>
        /// Gets basic vendor information
        /// </summary>
        /// <param name="parameter">VendorListQueryParameter defining the criteria</param>
        /// <returns>Vendor collection</returns>
        public VendorCollection GetVendors(VendorListQueryParameter parameter)
        {
            return DaoFactory.CreateDao<IVendorDao>().GetVendors(parameter);
        }

        /// <summary>
        /// Gets vendor's product summary in terms of active, inactive and not available counts.
        /// </summary>
        /// <param name="vendorId">Vendor code</param>
        /// <returns>VendorProductCounts</returns>
        public VendorProductCounts GetVendorProductSummary(int vendorId)
        {
            return DaoFactory.CreateDao<IVendorDao>().GetVendorProductSummary(vendorId);
        }

        /// <summary>
        /// Gets vendor's lead summary in terms of approved leads, approved invoice amount and view audit
        /// </summary>
        /// <param name="vendorId">Vendor code</param>
        /// <returns>VendorLeadCountCollection</returns>
        public VendorLeadCountCollection GetVendorLeadSummary(int vendorId, int siteId)
        {
            return DaoFactory.CreateDao<IVendorDao>().GetVendorLeadSummary(vendorId, siteId);
        }

        /// <summary>
        /// Gets vendor's article summary (count, with list of titles associated)
        /// </summary>
        /// <param name="vendorId">Vendor Id</param>
        /// <returns>VendorArticleCountCollection</returns>
        public VendorArticleCountCollection GetVendorArticleSummary(int vendorId, int siteId)
        {
            IVendorDao vendorDao = DaoFactory.CreateDao<IVendorDao>();
            IArticleDao articleDao = DaoFactory.CreateDao<IArticleDao>();

            VendorArticleCountCollection vendorArticleCount = vendorDao.GetVendorArticleSummary(vendorId, siteId);

            //populate article titles
            foreach (VendorArticleCounts articles in vendorArticleCount)
            {
                articles.Articles = articleDao.GetArticlesByVendorIdArticleType(vendorId, siteId, articles.ArticleTypeId);
            }

            return vendorArticleCount;
        }

        public ArticleCollection GetArticlesByVendorIdArticleTypeId(int vendorId, int siteId, int articleTypeId)
        {
            IArticleDao articleDao = DaoFactory.CreateDao<IArticleDao>();
            return articleDao.GetArticlesByVendorIdArticleType(vendorId, siteId, articleTypeId);
        }
        /// <summary>
        /// Gets grouped vendors with products
        /// </summary>
        /// <param name="productIds">Products comma separated</param>
        /// <returns>ProductVendorCollection</returns>
        public ProductVendorCollection GetProductVendors(string productIds)
        {
            IProductVendorDao productVendorDao = DaoFactory.CreateDao<IProductVendorDao>();
            return productVendorDao.GetProductVendors(productIds);
        }

        /// <summary>
        /// Updates a Product as disabled based on product Id when there are no more enable category associations
        /// </summary>
        /// <param name="product">The product to be updated</param>
        public void DisableProductWithoutEnableCategoryAssociations(Product product)
        {
            IProductCategoryDao productCategoryDao = DaoFactory.CreateDao<IProductCategoryDao>();
            ProductCategoryCollection productCategories = productCategoryDao.GetProductCategoriesWithEnabledCategoriesForProduct(product.Id);

            //If there are no more category association, considering it as a valid leaf
            bool updateProduct = true;

            // An empty result leaves updateProduct true, so a product with no enabled-category
            // links is disabled.
            if (productCategories.Count > 0)
            {
                foreach (ProductCategory productCategory in productCategories)
                {
                    if (productCategory.Enabled)
                    {
                        updateProduct = false;
                        break;
                    }
                }
            }

            //If no more active category association found, mark this product as disabled
            if (updateProduct)
            {
                product.Enabled = false;

                //Updating the products
                SaveProduct(product);
            }
        }

        /// <summary>
        /// Updates all the products to false when there are no more enabled
        /// category mapping for the product as a leaf
        /// </summary>
        /// <param name="leafCategoryId">The leaf categoryId for which we need to remove the product mapping</param>
        public void DisableProductsWithoutEnableLeafCategories(int leafCategoryId)
        {
            IProductCategoryDao productCategoryDao = DaoFactory.CreateDao<IProductCategoryDao>();
            //Getting all the available products
            ProductCollection productCollection = GetEnabledProductsByCategoryId(leafCategoryId);

            foreach (Product product in productCollection)
            {
                ProductCategoryCollection productCategories = productCategoryDao.GetProductCategoriesWithEnabledCategoriesForProduct(product.Id);

                //Considering this product as not valid leaf
                bool updateProduct = true;

                // The same rule applies here: the product stays enabled if any returned link is
                // itself enabled.
                foreach (ProductCategory productCategory in productCategories)
                {
                    if (productCategory.Enabled)
                    {
                        updateProduct = false;
                        break;
                    }
                }

                //If no active associations found - mark this product as disabled
                if (updateProduct)
                {
                    product.Enabled = false;
                    SaveProduct(product);
                }
            }
        }

        /// <summary>
        /// Gives all the products for a vendor
        /// </summary>
        /// <param name="siteId">Site Id ofthe associated vendor</param>
        /// <param name="vendorId">The Vendor Id</param>
        /// <param name="productStatus">Status types active-1,disabled-2, rejected-3, pending-4, all-5 and notavailable-6</param>
        /// <returns>Collection of Products</returns>
        public ProductCollection GetProductsByVendorId(int siteId, int vendorId, int pageSize, int pageIndex, int productStatus)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            ProductCollection productCollection;

            // "All" filters on nothing. "NotAvailable" passes true in the first filter slot. Any
            // other value is passed on as the status filter.
            if (productStatus == (int)ProductStatus.All)
            {
                productCollection = productDao.GetAllProductsByVendorId(siteId, vendorId, pageSize, pageIndex, null, null);
            }
            else if (productStatus == (int)ProductStatus.NotAvailable)
            {
                productCollection = productDao.GetAllProductsByVendorId(siteId, vendorId, pageSize, pageIndex, true, null);
            }
            else
            {
                productCollection = productDao.GetAllProductsByVendorId(siteId, vendorId, pageSize, pageIndex, null, productStatus);
            }

            return productCollection;
        }

        /// <summary>
        /// Gets a collection of enabled products, for a given category id
        /// </summary>
        /// <param name="categoryId">The category Id for which the products need to be obtained</param>
        /// <returns>A collection of Products</returns>
        public ProductCollection GetEnabledProductsByCategoryId(int categoryId)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();

            return productDao.GetEnabledProductsByCategoryId(categoryId);
        }

        /// <summary>
        /// Gets collection of products based on the given parameters
        /// </summary>
        /// <param name="parameters">The parameters to select products</param>
        /// <returns>Collection of Products</returns>
        public ProductCollection GetPublicProducts(PublicProductListQueryParameter parameters)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();

            return productDao.GetPublicProducts(parameters);
        }
    }
}
