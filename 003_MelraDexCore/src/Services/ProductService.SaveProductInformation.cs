/*
 * Saves a product's full edit state inside one TransactionScope: its manual URL, categories,
 * specifications, vendors and prices, geographic locations, action content, models, related
 * products, parameters and fixed URL. It then refreshes SKU status. SaveProductInformation is the
 * entry point and calls the private helpers below; several of those helpers compare an incoming
 * collection with what is stored and delete stored rows whose Id is absent from the incoming list.
 * Three helpers share one pattern: save an entity to get its Id, save its content locations under
 * that Id, copy the four returned country flags onto the entity, then save it again. On the vendor
 * path, a vendor settings template found by category ids and manufacturer vendor is copied onto
 * the product at most once, supplying action content, geo locations and a price currency.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using System.Transactions;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Data.Collections.ParameterCollections;

namespace MelraDex.Core.Services
{
    public partial class ProductService : ServiceBase, IProductService
    {
        /// <summary>
        /// When savedProduct is true, only related-product links are written; otherwise every
        /// collection is processed. productCategoryList may be null, but specificationsCollection,
        /// productVendorInformationList and parameterCollection must be non-null because they are
        /// enumerated directly. updatedCategoryIdList belongs to the caller and is appended to, so
        /// a caller saving several products can share one list and enable each category hierarchy
        /// only once.
        /// </summary>
        public void SaveProductInformation(Product product,
                                           ProductCategoryInformationCollection productCategoryList,
                                           SpecificationInformationCollection specificationsCollection,                                           
                                           ProductVendorInformationCollection productVendorInformationList,
                                           Url url,
                                           ProductParameterCollection parameterCollection,
                                           ModelInformationCollection modelInformationCollection,
                                           ProductToProductInformationCollection productToProductList,
                                           string fixedUrl,
                                           bool savedProduct,
                                           List<int> updatedCategoryIdList)
        {
            // categoryId is taken from the first category and decides whether the fixed URL is
            // saved at the end. vendorId holds the manufacturer vendor once one is seen and stays
            // 0 if there is none.
            int categoryId = 0;
            int vendorId = 0;
            // Ensures the template lookup runs at most once per call, across all vendor
            // iterations.
            bool vendorTemplateApplied = false;
            string categoryIds= string.Empty;

            // Starts out non-null, so the fallback after the vendor loop runs only when
            // GetVendorSettingsTemplate was actually called and returned null. If the lookup never
            // ran because there was no manufacturer or no categories, neither the template branch
            // nor that fallback touches geo locations.
            VendorSettingsTemplate vendorSettingsTemplate = new VendorSettingsTemplate();
            ActionContentInformationCollection actionContentInformationCollection = new ActionContentInformationCollection();
            ContentLocationCollection contentLocationCollection = new ContentLocationCollection();
            // Stays empty unless a template is found. Once filled, its first entry supplies the
            // currency and currency locations for every price saved afterwards.
            VendorSettingsTemplateCurrencyCollection vendorSettingsTemplateCurrencyCollection = new VendorSettingsTemplateCurrencyCollection();

            // Every DAO and service write below runs inside one ambient transaction. If anything
            // throws before ts.Complete, the scope is disposed uncompleted and enlisted work is
            // rolled back.
            using (TransactionScope ts = new TransactionScope())
            {
                if (savedProduct)
                {
                    // An already-saved product only gets related-product links added. Passing true
                    // means no existing link is deleted on this path.
                    SaveProductToProductInformation(product, productToProductList, true);
                }
                else
                {
                    // save manual url for product
                    if (url != null)
                    {
                        // save url
                        DaoFactory.CreateDao<IUrlDao>()
                                  .Save(url);

                        // The Url is saved first so url.Id is populated for this link row. All
                        // four country flags get long.MaxValue, which has every bit set except the
                        // sign bit.
                        ProductUrl productUrl = new ProductUrl();
                        productUrl.ProductId = product.Id;
                        productUrl.UrlId = url.Id;
                        productUrl.CountryFlag1 = long.MaxValue;
                        productUrl.CountryFlag2 = long.MaxValue;
                        productUrl.CountryFlag3 = long.MaxValue;
                        productUrl.CountryFlag4 = long.MaxValue;
                        productUrl.Enabled = true;

                        DaoFactory.CreateDao<IProductUrlDao>()
                                  .Save(productUrl);

                        // Ties the new product URL to the site's default region through a
                        // ContentLocation keyed by productUrl.Id, which exists only after the save
                        // above.
                        LocationService locationService = ServiceFactory.CreateService<LocationService>();
                        Region defaultRegion = locationService.GetDefaultRegion();

                        ContentLocation contentLocation = new ContentLocation();
                        contentLocation.ContentId = productUrl.Id;
                        contentLocation.ContentType = ContentType.ProductUrl;
                        contentLocation.Enabled = true;
                        contentLocation.LocationId = defaultRegion.Id;
                        contentLocation.LocationType = LocationType.Region;
                        contentLocation.SiteId = product.SiteId;

                        locationService.SaveContentLocation(contentLocation);
                    }

                    //Save Product Categories
                    if (productCategoryList != null)
                    {
                        // Only saves links and enables hierarchies; stored categories missing from
                        // the list are not removed here.
                        UpdateProductCategories(product, productCategoryList, updatedCategoryIdList);

                        if (productCategoryList.Count > 0)
                        {
                            // Only the first entry counts. For example, a list with categories 12
                            // then 40 gives categoryId 12, which later selects the fixed URL.
                            categoryId = productCategoryList[0].ProductCategory.CategoryId;
                        }
                    }

                    //Save Specifications
                    foreach (SpecificationInformation item in specificationsCollection)
                    {
                        item.Specification.ContentId = product.Id;
                        item.Specification.ContentType = ContentType.Product;

                        // A negative id such as -3 is reset to 0 before saving, so
                        // SaveSpecification never receives a negative id.
                        if (item.Specification.Id < 0) item.Specification.Id = 0; //New ID's are with -nn

                        SaveSpecification(item.Specification);
                    }

                    //Save Vendors
                    foreach (ProductVendor productVendor in GetProductVendorsByProductId(product.Id))
                    {
                        // Stored vendors whose Id is absent from the incoming list are deleted
                        // before the incoming ones are saved. Here the vendor row alone is
                        // deleted; SaveProductVendors deletes prices first.
                        if (productVendorInformationList.FirstOrDefault(item => item.ProductVendor.Id.Equals(productVendor.Id)) == null)
                            DeleteProductVendor(productVendor);
                    }

                    foreach (ProductVendorInformation productVendorInformation in productVendorInformationList)
                    {
                        productVendorInformation.ProductVendor.ProductId = product.Id;
                        // Saving first gives a new vendor its Id, which the price below needs as
                        // ProductVendorId.
                        SaveProductVendor(productVendorInformation.ProductVendor);

                        // Only the first price entry per vendor is used, so PriceInformations must
                        // contain at least one entry.
                        ProductVendorPriceInformation newPriceInformation = productVendorInformation.PriceInformations[0];

                        if(productVendorInformation.ProductVendor.IsManufacturer)
                        {
                            // vendorId keeps the most recent manufacturer seen. A manufacturer
                            // later in the list can therefore still trigger the template on its
                            // own iteration.
                            vendorId = productVendorInformation.ProductVendor.VendorId;
                        }
                        
                        // Recomputed on every iteration from the same category list, so it yields
                        // the same string each time.
                        categoryIds = StringHelper.GetCommaSeparatedString<ProductCategoryInformation>(productCategoryList, x => x.ProductCategory.CategoryId);

                        if(!vendorTemplateApplied && !string.IsNullOrEmpty(categoryIds) && vendorId != 0)
                        {
                            // The template lookup and all template copying run only once, for the
                            // first vendor pass that has a manufacturer and categories.
                            vendorTemplateApplied = true;
                            // Looked up by the comma-separated category ids and the manufacturer
                            // vendor id. A null result skips the copying below and triggers the
                            // vendor-location fallback after the loop.
                            vendorSettingsTemplate = GetVendorSettingsTemplate(categoryIds, vendorId);

                            if(vendorSettingsTemplate != null)
                            { 
                                // Template action content is detached from the template: ContentId
                                // 0 and type Product mark each entry as a copy. SaveActionDetail
                                // later gives such entries Id 0 and the product's id.
                                actionContentInformationCollection = _leadService.GetActionContentInformation(product.SiteId, ContentType.VendorSettingsTemplate, vendorSettingsTemplate.Id);

                                foreach (ActionContentInformation actionContentInformation in actionContentInformationCollection)
                                {
                                    if (actionContentInformation.ActionContent != null)
                                    {
                                        actionContentInformation.ActionContent.ContentId = 0;
                                        actionContentInformation.ActionContent.ContentType = ContentType.Product;
                                    }
                                }

                                // Template locations take priority; the manufacturer vendor's
                                // locations are used only when the template has none. Each copy
                                // gets Id 0 and ContentId 0, so SaveProductGeoLocation attaches it
                                // to this product as a new row.
                                contentLocationCollection = _locationService.GetContentLocations(ContentType.VendorSettingsTemplate, vendorSettingsTemplate.Id);

                                if(contentLocationCollection.Count > 0)
                                {
                                    foreach(ContentLocation contentLocation in contentLocationCollection)
                                    {
                                        contentLocation.Id = 0;
                                        contentLocation.ContentId = 0;
                                        contentLocation.ContentType =  ContentType.Product;
                                    }
                                }
                                else
                                {
                                    contentLocationCollection = _locationService.GetContentLocations(ContentType.Vendor,vendorId);

                                    if(contentLocationCollection.Count > 0)
                                    {
                                        foreach(ContentLocation contentLocation in contentLocationCollection)
                                        {
                                            contentLocation.Id = 0;
                                            contentLocation.ContentId = 0;
                                            contentLocation.ContentType = ContentType.Product;
                                        }
                                    }
                                }
                                
                                // A separate ProductService instance performs this lookup, keyed
                                // by the same category ids and vendor id as the template.
                                vendorSettingsTemplateCurrencyCollection = ServiceFactory.CreateService<ProductService>().GetVendorSettingsTemplateCurrency(categoryIds, vendorId);

                                if(actionContentInformationCollection != null)
                                {
                                    // Passing false saves rather than deletes. Disabled copies are
                                    // skipped in SaveActionDetail because their ContentId was just
                                    // set to 0.
                                    SaveActionDetail(product, actionContentInformationCollection, false);
                                }

                                if(contentLocationCollection.Count > 0)
                                {
                                    ContentLocationCollection deleteContentLocationCollection = new ContentLocationCollection();
                                    // The empty delete collection means no stored location is
                                    // removed. The flags returned by the location save are written
                                    // to the product, which is then saved.
                                    SaveProductGeoLocation(product, contentLocationCollection, deleteContentLocationCollection);
                                }
                                else
                                {

                                    // When neither the template nor the vendor has locations, the
                                    // product gets all four flags at long.MaxValue and is saved to
                                    // the default location instead.
                                    product.Flag1 = long.MaxValue;
                                    product.Flag2 = long.MaxValue;
                                    product.Flag3 = long.MaxValue;
                                    product.Flag4 = long.MaxValue;
                                    SaveProductToDefaultLocation(product);

                                }
                                
                            }
                        }


                        //Save Prices
                        if (newPriceInformation != null && newPriceInformation.Price.Price > 0)
                        {
                            // Reached only when the first price entry is non-null and its Price is
                            // above 0. For example, a price of 0 saves nothing for that vendor.
                            newPriceInformation.Price.ProductVendorId = productVendorInformation.ProductVendor.Id;
                            // The template currency replaces the price's own CurrencyId only after
                            // a template has been found, on this iteration or an earlier one. A
                            // vendor processed before the template is applied keeps its own
                            // currency.
                            if(vendorSettingsTemplateCurrencyCollection.Count > 0)
                            { 
                                newPriceInformation.Price.CurrencyId = vendorSettingsTemplateCurrencyCollection.First().CurrencyId; 
                            }
                            
                            // The price is saved before its locations so that Price.Id exists for
                            // the ContentLocation rows.
                            SaveProductVendorPrice(newPriceInformation.Price);

                            LocationService locationService = ServiceFactory.CreateService<LocationService>();
                            ContentLocationCollection currencyLocationList = new ContentLocationCollection();

                            if(vendorSettingsTemplateCurrencyCollection.Count > 0)
                            { 
                                // The locations of the first template currency are copied onto the
                                // price. Each copy gets Id 0, so it is inserted as a new row whose
                                // content is this price.
                                currencyLocationList = locationService.GetContentLocations(ContentType.VendorSettingsTemplateCurrency, vendorSettingsTemplateCurrencyCollection.First().Id); 
                            }
                            
                            if (currencyLocationList.Count > 0)
                            {
                                foreach (ContentLocation currencyLocation in currencyLocationList)
                                {
                                    currencyLocation.Id = 0; 
                                    currencyLocation.ContentId = newPriceInformation.Price.Id;
                                    currencyLocation.ContentType = ContentType.ProductVendorPrice; 
                                    locationService.SaveContentLocation(currencyLocation);
                                }
                            }
                            else
                            {
                                // Without template currency locations, the price gets a single
                                // location for the site's default region.
                                ContentLocation currencyLocation = new ContentLocation();
                                currencyLocation.ContentId = newPriceInformation.Price.Id;
                                currencyLocation.ContentType = ContentType.ProductVendorPrice; 
                                currencyLocation.LocationId = locationService.GetDefaultRegion().Id;
                                currencyLocation.LocationType = LocationType.Region;
                                currencyLocation.SiteId = product.SiteId;
                                locationService.SaveContentLocation(currencyLocation);
                            }
                        }
                    }
                    
                    // True only if GetVendorSettingsTemplate ran and returned null. In that case
                    // the manufacturer vendor's locations are copied straight to the product, with
                    // ContentId already set to product.Id and Id reset to 0.
                    if(vendorSettingsTemplate == null)
                    {
                        contentLocationCollection = _locationService.GetContentLocations(ContentType.Vendor, vendorId);
                        
                        if (contentLocationCollection.Count > 0)
                        {
                            ContentLocationCollection deleteContentLocationCollection = new ContentLocationCollection();

                            foreach (ContentLocation contentLocation in contentLocationCollection)
                            {
                                contentLocation.Id = 0;
                                contentLocation.ContentId = product.Id;
                                contentLocation.ContentType = ContentType.Product;
                            }

                            SaveProductGeoLocation(product, contentLocationCollection, deleteContentLocationCollection);
                        }
                        else
                        {
                            // Same default as the template branch: with no vendor locations, the
                            // flags go to long.MaxValue and the product is saved to the default
                            // location.
                            product.Flag1 = long.MaxValue;
                            product.Flag2 = long.MaxValue;
                            product.Flag3 = long.MaxValue;
                            product.Flag4 = long.MaxValue;
                            SaveProductToDefaultLocation(product);                            
                        }

                    }

                    //Save Model Information
                    SaveProductModelInformation(product, modelInformationCollection, true);

                    // Save Product To Product Information
                    SaveProductToProductInformation(product, productToProductList, true);
                    //Save Product Parameters                
                    foreach (ProductParameter parameter in parameterCollection)
                    {
                        // Each parameter is re-pointed at this product before it is saved.
                        parameter.ProductId = product.Id;
                        SaveProductParameter(parameter);
                    }

                    // A fixed URL needs a category, so it is skipped when the category list was
                    // null or empty.
                    if (categoryId != 0)
                    {
                        // save fixed url for product
                        SaveProductFixedUrl(product, categoryId, fixedUrl, vendorId, true);
                    }
                }

                // Runs on both paths, after all other writes and before Complete, so its writes
                // share the transaction.
                UpdateSKUStatus(product, productToProductList, modelInformationCollection);
                ts.Complete();
            }
        }

        /// <summary>
        /// Saves every incoming category link for the product and enables each category hierarchy
        /// at most once per shared list. For example, if updatedcategoryIdList already holds 12,
        /// categories 12 and 40 cause only 40 to be enabled, and the list becomes {12, 40}. Stored
        /// links absent from the incoming list are left untouched.
        /// </summary>
        private void UpdateProductCategories(Product product,
                                            ProductCategoryInformationCollection productCategoryInformationList,
                                            List<int> updatedcategoryIdList)
        {
            CategoryService categoryService = ServiceFactory.CreateService<CategoryService>();
            IProductCategoryDao productCategoryDao = DaoFactory.CreateDao<IProductCategoryDao>();

            foreach (ProductCategoryInformation productCategoryInformation in productCategoryInformationList) //UPDATED LIST
            {
                productCategoryInformation.ProductCategory.ProductId = product.Id;
                productCategoryDao.Save(productCategoryInformation.ProductCategory);

                if (!updatedcategoryIdList.Contains(productCategoryInformation.ProductCategory.CategoryId))
                {
                    categoryService.EnableCategoryHierarchy(productCategoryInformation.ProductCategory.CategoryId);
                    updatedcategoryIdList.Add(productCategoryInformation.ProductCategory.CategoryId);
                }
            }
        }

        /// <summary>
        /// Compares incoming category links with those stored for the product. Links with Id above
        /// 0 are updated, and if their Enabled value changed, the category hierarchy is enabled or
        /// disabled to match. Links with Id 0 or less are inserted and their hierarchy enabled.
        /// Stored links absent from the incoming list are deleted and their hierarchy disabled.
        /// </summary>
        private void SaveProductCategories(Product product,
                                           ProductCategoryInformationCollection productCategoryInformationList)
        {
            CategoryService categoryService = ServiceFactory.CreateService<CategoryService>();
            IProductCategoryDao productCategoryDao = DaoFactory.CreateDao<IProductCategoryDao>();
            // Read before any save, so the Enabled comparison below sees the stored values.
            ProductCategoryCollection previousCategories = productCategoryDao.GetProductCategoriesForProduct(product.Id);

            foreach (ProductCategoryInformation productCategoryInformation in productCategoryInformationList) //UPDATED LIST
            {
                if (productCategoryInformation.ProductCategory.Id > 0)
                {
                    ProductCategory existingProductCategory =
                        previousCategories.FirstOrDefault(p => p.Id == productCategoryInformation.ProductCategory.Id);

                    productCategoryDao.Save(productCategoryInformation.ProductCategory);

                    // Every positive incoming Id must match a stored link, otherwise
                    // existingProductCategory is null here.
                    if (existingProductCategory.Enabled != productCategoryInformation.ProductCategory.Enabled)
                    {
                        if (productCategoryInformation.ProductCategory.Enabled)
                        {
                            categoryService.EnableCategoryHierarchy(productCategoryInformation.ProductCategory.CategoryId);
                        }
                        else
                        {
                            categoryService.DisableCategoryHierarchyWithoutEnabledItems(
                                productCategoryInformation.Category);

                            // When the category's Enabled value is true after the disable call,
                            // the product is passed to
                            // DisableProductWithoutEnableCategoryAssociations.
                            if (productCategoryInformation.Category.Enabled)
                            {
                                DisableProductWithoutEnableCategoryAssociations(product);
                            }
                        }
                    }
                }
                else
                {
                    productCategoryInformation.ProductCategory.ProductId = product.Id;
                    productCategoryDao.Save(productCategoryInformation.ProductCategory);
                    categoryService.EnableCategoryHierarchy(productCategoryInformation.ProductCategory.CategoryId);
                }
            }

            // Matching is by link Id; an unmatched stored link is deleted and its category's
            // hierarchy disabled.
            foreach (ProductCategory existingProductCategory in previousCategories) //EXISTING LIST
            {
                if (productCategoryInformationList.FirstOrDefault(
                                                p => p.ProductCategory.Id == existingProductCategory.Id) == null)
                {
                    productCategoryDao.Delete(existingProductCategory);

                    categoryService.DisableCategoryHierarchyWithoutEnabledItems(existingProductCategory.CategoryId);
                }
            }
        }

        /// <summary>
        /// Performs the same vendor comparison as SaveProductInformation, but with full price and
        /// price-location handling. Returns the VendorId of the last manufacturer vendor in the
        /// list, or 0 if there is none.
        /// </summary>
        private int SaveProductVendors(Product product,
                                      ProductVendorInformationCollection productVendorInfoList)
        {
            int vendorId = 0;
            //Remove deleted product vendors
            LocationService locationService = ServiceFactory.CreateService<LocationService>();

            foreach (ProductVendor productVendor in GetProductVendorsByProductId(product.Id))
            {
                if (productVendorInfoList.FirstOrDefault(item => item.ProductVendor.Id.Equals(productVendor.Id)) == null)
                {
                    // A removed vendor's prices are deleted one by one before the vendor row
                    // itself.
                    ProductVendorPriceCollection existingPriceCollection =
                                    GetProductVendorPriceByProductVendorId(productVendor.Id);

                    if (existingPriceCollection != null && existingPriceCollection.Count > 0)
                    {
                        foreach (ProductVendorPrice price in existingPriceCollection)
                        {
                            DeleteProductVendorPriceByProductVendorPriceId(price.Id);
                        }
                    }

                    DeleteProductVendor(productVendor);
                }
            }

            foreach (ProductVendorInformation productVendorInformation in productVendorInfoList)
            {
                productVendorInformation.ProductVendor.ProductId = product.Id;
                SaveProductVendor(productVendorInformation.ProductVendor);

                // Fetched before the new prices are saved, so the stale-price check below
                // considers only prices that existed beforehand.
                ProductVendorPriceCollection existingPriceCollection =
                                            GetProductVendorPrices(productVendorInformation.ProductVendor.Id);

                // Each price is saved twice. The first save gives Price.Id, which
                // SaveContentLocations needs as the content id; the second stores the four country
                // flags it returns.
                foreach (ProductVendorPriceInformation newPriceInformation in productVendorInformation.PriceInformations)
                {
                    newPriceInformation.Price.ProductVendorId = productVendorInformation.ProductVendor.Id;
                    SaveProductVendorPrice(newPriceInformation.Price);

                    GeoLocation geoLocations = locationService.SaveContentLocations(newPriceInformation.Price.Id,
                                                                         newPriceInformation.UpdatedLocations,
                                                                         newPriceInformation.DeletedLocations);
                    newPriceInformation.Price.CountryFlag1 = geoLocations.CountryFlag1;
                    newPriceInformation.Price.CountryFlag2 = geoLocations.CountryFlag2;
                    newPriceInformation.Price.CountryFlag3 = geoLocations.CountryFlag3;
                    newPriceInformation.Price.CountryFlag4 = geoLocations.CountryFlag4;

                    SaveProductVendorPrice(newPriceInformation.Price);
                }

                foreach (ProductVendorPrice existingPrice in existingPriceCollection)
                {
                    // A stored price whose Id matches no incoming price is deleted.
                    if (productVendorInformation.PriceInformations.Count(p => p.Price.Id == existingPrice.Id) == 0)
                    {
                        DeleteProductVendorPriceByProductVendorPriceId(existingPrice.Id);
                    }
                }

                if (productVendorInformation.ProductVendor.IsManufacturer)
                {
                    vendorId = productVendorInformation.ProductVendor.VendorId;
                }
            }

            return vendorId;
        }

        /// <summary>
        /// Locations with ContentId 0 are treated as copies and become new rows for this product;
        /// locations with any other ContentId keep their Id. SaveContentLocations returns a
        /// GeoLocation whose four flags overwrite the product's Flag1 to Flag4 before the product
        /// is saved.
        /// </summary>
        private void SaveProductGeoLocation(Product product, ContentLocationCollection updatedLocations, ContentLocationCollection deltedLocations)
        {
            LocationService locationService = ServiceFactory.CreateService<LocationService>();

            foreach (ContentLocation location in updatedLocations)
            {
                if (location.ContentId == 0)
                {
                    location.Id = 0;
                    location.ContentId = product.Id;
                }
            }

            GeoLocation geoLocations = locationService.SaveContentLocations(product.Id,
                                                                 updatedLocations,
                                                                 deltedLocations);

            product.Flag1 = geoLocations.CountryFlag1;
            product.Flag2 = geoLocations.CountryFlag2;
            product.Flag3 = geoLocations.CountryFlag3;
            product.Flag4 = geoLocations.CountryFlag4;

            SaveProduct(product);
        }

        /// <summary>
        /// With deleteActionContent true, all of the product's action content is deleted and the
        /// collection is ignored. Otherwise, enabled entries are saved, and a copy with ContentId 0
        /// becomes a new row for this product. A disabled entry is deleted only when it already
        /// exists, meaning Id above 0 and ContentId not 0; disabled copies are ignored.
        /// </summary>
        private void SaveActionDetail(Product product, ActionContentInformationCollection actionContentInformationCollection, bool deleteActionContent)
        {
            LeadService leadService = ServiceFactory.CreateService<LeadService>();

            if (deleteActionContent)
            {
                leadService.DeleteActionContents(ContentType.Product, product.Id);
                return;
            }

            foreach (ActionContentInformation actionContentInformation in actionContentInformationCollection)
            {
                if (actionContentInformation.ActionContent != null)
                {
                    if (actionContentInformation.ActionContent.Enabled)
                    {
                        if (actionContentInformation.ActionContent.ContentId == 0)
                        {
                            actionContentInformation.ActionContent.Id = 0;
                            actionContentInformation.ActionContent.ContentId = product.Id;
                        }

                        leadService.SaveActionContent(actionContentInformation.ActionContent);
                    }
                    else if (actionContentInformation.ActionContent.Id > 0 && actionContentInformation.ActionContent.ContentId != 0) //Delete
                    {
                        leadService.DeleteActionContent(actionContentInformation.ActionContent.Id);
                    }
                }
            }
        }

        /// <summary>
        /// For each action, the stored action URLs are read first. The incoming URLs are then saved
        /// with their locations, and stored URLs missing from the incoming list are deleted.
        /// </summary>
        private void SaveContentActionUrls(Product product, 
                                           ContentActionUrlInformationCollection contentActionUrlInformationList)
        {
            IActionUrlDao actionUrlDao = DaoFactory.CreateDao<IActionUrlDao>();
            IContentLocationDao contentLocationDao = DaoFactory.CreateDao<IContentLocationDao>();
            LocationService locationService = ServiceFactory.CreateService<LocationService>();

            foreach (ContentActionUrlInformation contentActionUrlInformation in contentActionUrlInformationList)
            {
                ActionUrlCollection existingActionUrlCollection = actionUrlDao.GetActionUrls(ContentType.Product,
                                                                                              product.Id,
                                                                                              contentActionUrlInformation.Action.Id);

                foreach (ActionUrlInformation actionUrlInformation in contentActionUrlInformation.ActionUrlInformationList)
                {
                    actionUrlInformation.ActionUrl.ContentId = product.Id;
                    actionUrlDao.Save(actionUrlInformation.ActionUrl);

                    // The action URL is saved first so its Id can key the locations; it is saved
                    // again to store the returned flags.
                    GeoLocation geoLocations = locationService.SaveContentLocations(actionUrlInformation.ActionUrl.Id,
                                                                         actionUrlInformation.UpdatedLocations,
                                                                         actionUrlInformation.DeletedLocations);
                    actionUrlInformation.ActionUrl.Flag1 = geoLocations.CountryFlag1;
                    actionUrlInformation.ActionUrl.Flag2 = geoLocations.CountryFlag2;
                    actionUrlInformation.ActionUrl.Flag3 = geoLocations.CountryFlag3;
                    actionUrlInformation.ActionUrl.Flag4 = geoLocations.CountryFlag4;
                    
                    actionUrlDao.Save(actionUrlInformation.ActionUrl);
                }

                foreach (ActionUrl existingActionUrl in existingActionUrlCollection)
                {
                    if (contentActionUrlInformation.ActionUrlInformationList.FirstOrDefault(a => a.ActionUrl.Id == existingActionUrl.Id) == null)
                    {
                        // Content locations are deleted before the action URL row they point to.
                        contentLocationDao.DeleteContentLocations(ContentType.ActionUrl, existingActionUrl.Id);
                        actionUrlDao.DeleteById(existingActionUrl.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same save-then-prune pattern to product URLs. Removing a product URL also
        /// deletes the Url row it links to.
        /// </summary>
        private void SaveProductUrls(Product product, ProductUrlInformationCollection productUrlInformationList)
        {
            IUrlDao urlDao = DaoFactory.CreateDao<IUrlDao>();
            IProductUrlDao productUrlDao = DaoFactory.CreateDao<IProductUrlDao>();
            LocationService locationService = ServiceFactory.CreateService<LocationService>();
            IContentLocationDao contentLocationDao = DaoFactory.CreateDao<IContentLocationDao>();
            // Read before the loop, so URLs inserted below are never treated as stale.
            ProductUrlCollection productUrlCollection = GetProductUrls(product.Id);

            foreach (ProductUrlInformation productUrlInformation in productUrlInformationList)
            {
                // The Url is saved first so its Id can be set as UrlId on the link.
                urlDao.Save(productUrlInformation.Url);

                productUrlInformation.ProductUrl.ProductId = product.Id;
                productUrlInformation.ProductUrl.UrlId = productUrlInformation.Url.Id;
                productUrlDao.Save(productUrlInformation.ProductUrl);

                GeoLocation geoLocations = locationService.SaveContentLocations(
                                                productUrlInformation.ProductUrl.Id,
                                                productUrlInformation.ModifiedLocations,
                                                productUrlInformation.DeletedLocations);
                productUrlInformation.ProductUrl.CountryFlag1 = geoLocations.CountryFlag1;
                productUrlInformation.ProductUrl.CountryFlag2 = geoLocations.CountryFlag2;
                productUrlInformation.ProductUrl.CountryFlag3 = geoLocations.CountryFlag3;
                productUrlInformation.ProductUrl.CountryFlag4 = geoLocations.CountryFlag4;

                productUrlDao.Save(productUrlInformation.ProductUrl);
            }

            foreach (ProductUrl existingProductUrl in productUrlCollection)
            {
                if (productUrlInformationList.FirstOrDefault(p => p.ProductUrl.Id == existingProductUrl.Id) == null)
                {
                    // Deletes in dependency order: locations first, then the product URL link,
                    // then the Url it referenced.
                    contentLocationDao.DeleteContentLocations(ContentType.ProductUrl, existingProductUrl.Id);
                    productUrlDao.DeleteById(existingProductUrl.Id);
                    urlDao.DeleteById(existingProductUrl.UrlId);
                }
            }
        }

        /// <summary>
        /// With isUploadedProduct false, this is a full sync: stored links absent by Id are
        /// deleted, and every incoming link is saved with ParentProductId set to product.Id. With
        /// true, it only adds: an incoming link is saved only when no stored link has the same
        /// ProductId and it does not point to the product itself.
        /// </summary>
        public void SaveProductToProductInformation(Product product, ProductToProductInformationCollection productToProductList, bool isUploadedProduct)
        {
            ProductToProductCollection existingProductToProductList = GetProductToProductByProductId(product.Id);

            if(isUploadedProduct == false)
            {
                foreach (ProductToProduct productToProduct in existingProductToProductList)
                {
                    if (productToProductList.FirstOrDefault(
                                    item => item.ProductToProduct.Id.Equals(productToProduct.Id)) == null)
                    {
                        DeleteProductToProduct(productToProduct);

                        if (productToProduct.ProductId > 0 && productToProduct.ParentProductId > 0)
                        {
                            // Both ends of a removed link are marked as modified, passed as a
                            // "ProductId,ParentProductId" string such as "15,7".
                            UpdateProductContentModifiedStatus(string.Format("{0},{1}", productToProduct.ProductId, productToProduct.ParentProductId),
                                                    true);
                        }
                    }
                }
            }
       
            
            foreach (ProductToProductInformation productToProductInformation in productToProductList)
            {
                // Matched on the linked ProductId rather than on the link Id.
                ProductToProduct isExist = existingProductToProductList.FirstOrDefault(item => item.ProductId.Equals(productToProductInformation.ProductToProduct.ProductId));

                // Example: product 7 has stored linked ProductIds {3}. An uploaded incoming list
                // of {3, 5, 7} saves only 5, since 3 already exists and 7 is the product itself.
                if ((isUploadedProduct && isExist == null) && productToProductInformation.ProductToProduct.ProductId != product.Id)
                {
                    productToProductInformation.ProductToProduct.ParentProductId = product.Id;
                    SaveProductToProduct(productToProductInformation.ProductToProduct);
                }
                else if(isUploadedProduct == false)
                {
                    productToProductInformation.ProductToProduct.ParentProductId = product.Id;
                    SaveProductToProduct(productToProductInformation.ProductToProduct);
                }
            }
        }
    }
}
