/*
 * Exposes product, compression-group and vendor-settings-template operations, most of which create
 * a DAO from DaoFactory on each call and forward their arguments unchanged. The larger methods
 * keep a vendor's settings templates in step with a submitted list: templates missing from the
 * list are deleted with their children, and each submitted template is saved before its
 * categories, locations, action contents, currency locations and lead action locations. The child
 * sync methods share one pattern: read the stored rows, delete those whose Id is absent from the
 * submitted set, then save the submitted rows stamped with the parent id. Lead and location work
 * goes through the shared _leadService and _locationService fields, and
 * UpdateAllProductsWithVendorSettingsTemplate reuses the same template objects to overwrite each
 * product's own data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelraDex.Core.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using System.Globalization;

namespace MelraDex.Core.Services
{
    public partial class ProductService : ServiceBase, IProductService
    {
        //LeadService _leadService;         // repeat of ProductService.18.cs
        //LocationService _locationService; // repeat of ProductService.18.cs
        
        #region Product Specification
        public Data.Collections.SpecificationTypeCollection GetSpecificationTypes(string productIds, string specificationTypeIds)
        {
            // Both id arguments are passed through as strings, so any list format they carry is
            // handled by the DAO, not here.
            ISpecificationTypeDao specDao = DaoFactory.CreateDao<ISpecificationTypeDao>();
            return specDao.GetSpecificationTypes(productIds, specificationTypeIds);

        }


        public Data.Collections.SpecificationCollection GetSpecifications(string productIds, int specificationTypeId)
        {
            ISpecificationDao specDao = DaoFactory.CreateDao<ISpecificationDao>();
            // The DAO takes its arguments in the reverse order of this method's parameters, with
            // specificationTypeId first.
            return specDao.GetSpecifications(specificationTypeId, productIds);

        }
        #endregion

        #region Product Compression Group
        /// <summary>
        /// Paged lookup of a site's compression groups; pageSize and pageIndex are forwarded as
        /// given.
        /// </summary>
        public ProductCompressionGroupCollection GetProductCompressionGroups(int siteId, int pageSize, int pageIndex)
        {
            IProductCompressionGroupDao groupDao = DaoFactory.CreateDao<IProductCompressionGroupDao>();
            return groupDao.GetProductCompressionGroups(siteId, pageSize, pageIndex);
        }

        /// <summary>
        /// Save handles both new and existing groups, so one method serves create and update.
        /// </summary>
        public void SaveProductCompressionGroup(ProductCompressionGroup group)
        {
            IProductCompressionGroupDao groupDao = DaoFactory.CreateDao<IProductCompressionGroupDao>();
            groupDao.Save(group);
        }

        /// <summary>
        /// Only the group row is deleted here; product links are removed separately through
        /// DeleteCompressionGroupToProduct or the site-wide delete.
        /// </summary>
        public void DeleteCompressionGroup(int groupId)
        {
            IProductCompressionGroupDao productCompressionGroupDao = DaoFactory.CreateDao<IProductCompressionGroupDao>();
            productCompressionGroupDao.DeleteById(groupId);
        }

        /// <summary>
        /// groupProductId is the id of the link row, not of a product.
        /// </summary>
        public void DeleteCompressionGroupToProduct(int groupProductId)
        {
            IProductCompressionGroupToProductDao productCompressionGroupToProductDao = DaoFactory.CreateDao<IProductCompressionGroupToProductDao>();
            productCompressionGroupToProductDao.DeleteById(groupProductId);
        }

        public void SaveProductCompressionGroupToProduct(ProductCompressionGroupToProduct groupProduct)
        {
            IProductCompressionGroupToProductDao productCompressionGroupToProductDao = DaoFactory.CreateDao<IProductCompressionGroupToProductDao>();
            // Finds the product's group flagged IsDefault through the single-argument
            // GetProductCompressionGroups overload; FirstOrDefault gives null when the product
            // belongs to no default group.
            ProductCompressionGroup productCompressionGroup = GetProductCompressionGroups(groupProduct.ProductId).FirstOrDefault(item => item.IsDefault.Equals(true));

            // If the product is still linked to its default group, that link is removed first, so
            // for example a product moving from default group 3 into group 8 ends up only in group
            // 8.
            if (productCompressionGroup != null)
            {
                productCompressionGroupToProductDao.DeleteProductFromCompressionGroup(groupProduct.ProductId, productCompressionGroup.Id);
            }
            // The new link is saved whether or not a default link was removed.
            productCompressionGroupToProductDao.Save(groupProduct);
        }

        /// <summary>
        /// Both filters are nullable, so callers can filter by group, by product or by both; note
        /// pageIndex comes before pageSize here, unlike GetProductCompressionGroups.
        /// </summary>
        public ProductCompressionGroupToProductCollection GetGroupedProductsByProductCompressionGroupIdProductId(int? productCompressionGroupId, int? productId, int pageIndex, int pageSize, int siteId)
        {
            IProductCompressionGroupToProductDao productCompressionGroupToProductDao = DaoFactory.CreateDao<IProductCompressionGroupToProductDao>();
            return productCompressionGroupToProductDao.GetGroupedProductsByProductCompressionGroupIdProductId(productCompressionGroupId, productId, pageIndex,pageSize,siteId);
        }

        /// <summary>
        /// searchOptionIds is a string passed straight to the product DAO together with the
        /// caller's GeoLocation.
        /// </summary>
        public ProductCollection GetChildProductsByProductCompressionGroupIdSearchOptionIds(int parentProductId, int productCompressionGroupId, string searchOptionIds,GeoLocation geoLocation)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            return productDao.GetChildProductsByProductCompressionGroupIdSearchOptionIds(parentProductId, productCompressionGroupId, searchOptionIds, geoLocation);
        }

        /// <summary>
        /// Same child lookup as above without search options.
        /// </summary>
        public ProductCollection GetChildProductsForCompressionGroup(int parentProductId, int compressionGroupId, GeoLocation location)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            return productDao.GetChildProductsForCompressionGroup(parentProductId, compressionGroupId, location);
        }

        /// <summary>
        /// Narrows the compression-group children of a parent to one category.
        /// </summary>
        public ProductCollection GetChildProductsForCompressionGroupCategory(int parentProductId, int compressionGroupId, int categoryId, GeoLocation location)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            return productDao.GetChildProductsForCompressionGroupCategory(parentProductId,compressionGroupId,categoryId,location);
        }

        /// <summary>
        /// Overload that filters a parent product's groups by site; the one-argument overload below
        /// has no site filter.
        /// </summary>
        public ProductCompressionGroupCollection GetProductCompressionGroups(int parentProductId, int siteId)
        {
            IProductCompressionGroupDao productCompressionGroupDao = DaoFactory.CreateDao<IProductCompressionGroupDao>();
            return productCompressionGroupDao.GetProductCompressionGroups(parentProductId, siteId);
        }
        
        /// <summary>
        /// This overload is the one SaveProductCompressionGroupToProduct uses to find a product's
        /// default group.
        /// </summary>
        public ProductCompressionGroupCollection GetProductCompressionGroups(int _productID)
        {
            IProductCompressionGroupDao productCompressionGroupDao = DaoFactory.CreateDao<IProductCompressionGroupDao>();
            return productCompressionGroupDao.GetProductCompressionGroups(_productID);
        }

        public bool IsAssociateToProductCompression(int productId)  
        {
            IProductToProductDao productToProductDao = DaoFactory.CreateDao<IProductToProductDao>();
            // Starts with the associations where this product is the child and then appends the
            // ones returned by product id, so either kind counts.
            ProductToProductCollection _associations = productToProductDao.GetParentProductAssociations(productId);
            _associations.AddRange(productToProductDao.GetProductToProductByProductId(productId));
            bool _isAssociated = false;
            // Any single association, from either query, makes the result true; an empty combined
            // list gives false.
            if (_associations.Count > 0)
                _isAssociated = true;
            return _isAssociated;
        }
        #endregion
        
        #region VendorSettings
        /// <summary>
        /// Site-wide delete of group-to-product links; running it before
        /// DeleteCompressionGroupBySiteId removes links before their groups.
        /// </summary>
        public void DeleteCompressionGroupToProductBySiteId(int siteId)
        {
            IProductCompressionGroupToProductDao dao = DaoFactory.CreateDao<IProductCompressionGroupToProductDao>();
            dao.DeleteCompressionGroupToProductBySiteId(siteId);
        }

        public void DeleteCompressionGroupBySiteId(int siteId)
        {
            IProductCompressionGroupDao dao = DaoFactory.CreateDao<IProductCompressionGroupDao>();
            dao.DeleteCompressionGroupBySiteId(siteId);
        }
        /// <summary>
        /// categoryId is a string here while vendorId is an int; both go to the DAO unchanged.
        /// </summary>
        public VendorSettingsTemplate GetVendorSettingsTemplate(string categoryId, int vendorId)
        {
            IVendorSettingsTemplateDao vendorSettingsTemplateDao = DaoFactory.CreateDao<IVendorSettingsTemplateDao>();
            return vendorSettingsTemplateDao.GetVendorSettingsTemplate(categoryId, vendorId);
        }
        
        /// <summary>
        /// searchName filters templates by name inside the DAO; paging is pageSize then pageIndex.
        /// </summary>
        public VendorSettingsTemplateCollection GetVendorSettingsTemplateByVendorIdTemplateNamePageList(int vendorId, string searchName, int pageSize, int pageIndex)
        {
            IVendorSettingsTemplateDao vendorSettingsTemplateDao = DaoFactory.CreateDao<IVendorSettingsTemplateDao>();
            return vendorSettingsTemplateDao.GetVendorSettingsTemplateByVendorIdTemplateNamePageList(vendorId, searchName, pageSize, pageIndex);

        }

        /// <summary>
        /// May return null when no template has that id, which
        /// DeleteVendorSettingsTemplateInformation checks for.
        /// </summary>
        public VendorSettingsTemplate GetVendorSettingsTemplateById(int settingsTemplateId)
        {
            IVendorSettingsTemplateDao vendorSettingsTemplateDao = DaoFactory.CreateDao<IVendorSettingsTemplateDao>();
            return vendorSettingsTemplateDao.GetById(settingsTemplateId);
        }
        
        public VendorSettingsTemplateCollection GetVendorSettingsTemplateByVendorIdList(int vendorId)
        {
            IVendorSettingsTemplateDao vendorSettingsTemplateDao = DaoFactory.CreateDao<IVendorSettingsTemplateDao>();
            return vendorSettingsTemplateDao.GetVendorSettingsTemplateByVendorIdList(vendorId);
        }

        /// <summary>
        /// Save serves both insert and update of the template row.
        /// </summary>
        public void SaveVendorSettingsTemplate(VendorSettingsTemplate template)
        {
            IVendorSettingsTemplateDao vendorSettingsTemplateDao = DaoFactory.CreateDao<IVendorSettingsTemplateDao>();
          vendorSettingsTemplateDao.Save(template);

       }

        public VendorSettingsTemplateCurrencyCollection GetVendorSettingsTemplateCurrency(string categoryId, int vendorId)
        {
            IVendorSettingsTemplateCurrencyDao vendorSettingsTemplateCurrencyDao = DaoFactory.CreateDao<IVendorSettingsTemplateCurrencyDao>();
            // The DAO method takes vendorId first and categoryId second, swapped relative to this
            // method's parameters.
            return vendorSettingsTemplateCurrencyDao.GetVendorSettingsTemplateCurrencyByCategoryAndVendorId(vendorId, categoryId);
        }

        /// <summary>
        /// Builds one VendorSettingsTemplateCurrencyLocation per currency of the template, pairing
        /// the currency with its content locations.
        /// </summary>
        public VendorSettingsTemplateCurrencyLocationCollection GetVendorSettingsTemplateCurrencyLocations(int vendorSettingsTemplateId)
        {
            VendorSettingsTemplateCurrencyLocationCollection currencyLocations= new VendorSettingsTemplateCurrencyLocationCollection();
            ContentLocationCollection  locationCollection = new ContentLocationCollection();             
            foreach (VendorSettingsTemplateCurrency templateCurrency in GetVendorSettingsTemplateCurrencyByVendorSettingsTemplateId(vendorSettingsTemplateId))
            {
                // Clears the collection left over from the previous currency before the variable
                // is pointed at a new one; earlier results are unaffected because their locations
                // were copied item by item.
                locationCollection.Clear();
                // Locations are stored against the currency record, keyed by
                // ContentType.VendorSettingsTemplateCurrency and the currency Id.
                locationCollection = _locationService.GetContentLocations(ContentType.VendorSettingsTemplateCurrency, templateCurrency.Id);
                
                VendorSettingsTemplateCurrencyLocation currencyLocation = new VendorSettingsTemplateCurrencyLocation();
                
                foreach (ContentLocation location in locationCollection)
                {
                    // Returned locations go into UpdatedLocations, so a caller that edits and
                    // saves this object resaves them through
                    // SaveVendorSettingsLocationsForCurrency.
                    currencyLocation.UpdatedLocations.Add(location);
                }
                currencyLocation.VendorSettingsTemplateCurrency = templateCurrency;
                currencyLocations.Add(currencyLocation);
            }
            return currencyLocations;
        }

        public VendorSettingsTemplateCurrencyCollection GetVendorSettingsTemplateCurrencyByVendorSettingsTemplateId(int vendorSettingsTemplateId)
        {
            IVendorSettingsTemplateCurrencyDao vendorSettingsTemplateCurrencyDao = DaoFactory.CreateDao<IVendorSettingsTemplateCurrencyDao>();
            return vendorSettingsTemplateCurrencyDao.GetVendorSettingsTemplateCurrencyByVendorSettingsTemplateId(vendorSettingsTemplateId);

        }


        /// <summary>
        /// Deletes a template together with its locations, action contents, currencies with their
        /// locations, and categories; an id of zero or less does nothing.
        /// </summary>
        public void DeleteVendorSettingsTemplateInformation(int siteId, int vendorSettingsTemplateId)
        {
            ContentLocationCollection contentLocations = null;
            ActionContentInformationCollection actionContentInformations = null;
            VendorSettingsTemplateCurrencyLocationCollection currencyLocations = null;
            VendorSettingsTemplateCategoryCollection categories = null;

            if (vendorSettingsTemplateId > 0)
            {
                // The template is loaded only to learn its VendorId, which
                // PopulateVendorSettingsTemplateInformations needs along with siteId.
                VendorSettingsTemplate template = GetVendorSettingsTemplateById(vendorSettingsTemplateId);
                
                if (template != null)
                {
                    // Picks the assembled information for this template from all of the vendor's
                    // templates; if none matches, the child collections stay null and only the
                    // template row is deleted.
                    VendorSettingsTemplateInformation templateInfo = PopulateVendorSettingsTemplateInformations(template.VendorId, siteId).FirstOrDefault(ti => ti.VendorSettingsTemplate.Id == vendorSettingsTemplateId);
                    
                    if (templateInfo != null)
                    {
                        contentLocations = templateInfo.ModifiedLocations;
                        actionContentInformations = templateInfo.ModifiedActionContentInformationList;
                        currencyLocations = templateInfo.ModifiedCurrencyLocations;
                        categories = templateInfo.ModifiedCategories;
                    }
                }
            }

            // Children go first and the template row last, so no child is left pointing at a
            // deleted template.
            if (contentLocations != null)
            {
                foreach (ContentLocation contentLocation in contentLocations)
                {
                    _locationService.DeleteContentLocation(contentLocation.Id);
                }
            }

            if (actionContentInformations != null)
            {
                foreach (ActionContentInformation actionContentInfo in actionContentInformations)
                {
                    // Entries without an ActionContent are skipped, since there is no row id to
                    // delete.
                    if (actionContentInfo.ActionContent != null)
                    {
                        _leadService.DeleteActionContentByActionContentId(actionContentInfo.ActionContent.Id);
                    }
                }
            }

            if (currencyLocations != null)
            {
                foreach (VendorSettingsTemplateCurrencyLocation currencyLocation in currencyLocations)
                {
                    // A currency's content locations are removed before the currency itself,
                    // mirroring the order in SaveVendorSettingsTemplateCurrencyLocations.
                    _locationService.DeleteContentLocations(ContentType.VendorSettingsTemplateCurrency, currencyLocation.VendorSettingsTemplateCurrency.Id);
                    DeleteVendorSettingsTemplateCurrency(currencyLocation.VendorSettingsTemplateCurrency);
                }
            }

            if (categories != null)
            {
                foreach (VendorSettingsTemplateCategory category in categories)
                {
                    DeleteVendorSettingsTemplateCategory(category);
                }
            }

            // Runs even when the template lookup returned null, so a positive id always reaches
            // the DAO delete.
            if (vendorSettingsTemplateId > 0)
            {
                DeleteVendorSettingsTemplate(vendorSettingsTemplateId);
            }
        }

        /// <summary>
        /// Besides deleting the row, records the deleted id as RapidDeletedMasterData of type
        /// VendorSettingTemplate, so every template deletion through this method leaves such a
        /// record.
        /// </summary>
        public void DeleteVendorSettingsTemplate(int vendorSettingsTemplateId)
        {
            IVendorSettingsTemplateDao dao = DaoFactory.CreateDao<IVendorSettingsTemplateDao>();
            dao.DeleteById(vendorSettingsTemplateId);

            IRapidDeletedMasterDataDao rapidMasterDataDao = DaoFactory.CreateDao<IRapidDeletedMasterDataDao>();
            rapidMasterDataDao.Save(new RapidDeletedMasterData(vendorSettingsTemplateId, MasterDataSyncContentType.VendorSettingTemplate));
        }

        /// <summary>
        /// Deletes the currency row only; its content locations must be removed by the caller
        /// beforehand.
        /// </summary>
        public void DeleteVendorSettingsTemplateCurrency(VendorSettingsTemplateCurrency vendorSettingsTemplateCurrency)
        {
            IVendorSettingsTemplateCurrencyDao dao = DaoFactory.CreateDao<IVendorSettingsTemplateCurrencyDao>();
            dao.Delete(vendorSettingsTemplateCurrency);
        }

        /// <summary>
        /// Makes the vendor's stored templates for a site match modifiedInfoList: stored templates
        /// absent from the list are deleted with all their children, and every listed template is
        /// then saved.
        /// </summary>
        public void SaveVendorSettingsTemplateInformationList(int vendorId, int siteId, VendorSettingsTemplateInformationCollection modifiedInfoList)
        {
            // select current vendor-settings-template-informations
            foreach (VendorSettingsTemplateInformation templateInfo in this.PopulateVendorSettingsTemplateInformations(vendorId, siteId))
            {
                // delete unselected infos
                if (modifiedInfoList.FirstOrDefault(m => m.VendorSettingsTemplate.Id == templateInfo.VendorSettingsTemplate.Id) == null)
                {
                     // Matching is by template Id, so a stored template with Id 12 survives only
                     // if some submitted entry also has Id 12; new entries with an unsaved Id
                     // never match a stored one.
                     DeleteVendorSettingsTemplateInformation(siteId, templateInfo.VendorSettingsTemplate.Id);
                }
            }

            // add new informations / save modified informations
            foreach (VendorSettingsTemplateInformation templateInfo in modifiedInfoList)
            {
                // VendorId is forced to the method's vendorId, so a submitted template cannot be
                // saved under another vendor.
                templateInfo.VendorSettingsTemplate.VendorId = vendorId;
                SaveVendorSettingsTemplateInformation(templateInfo);
            }
        }

        /// <summary>
        /// The template is saved first and each later call reads VendorSettingsTemplate.Id after
        /// that save, so the children are written against the saved template.
        /// </summary>
        public void SaveVendorSettingsTemplateInformation(VendorSettingsTemplateInformation templateInfo)
        {
            SaveVendorSettingsTemplate(templateInfo.VendorSettingsTemplate);
            SaveVendorSettingsTemplateCategories(templateInfo.VendorSettingsTemplate.Id, templateInfo.ModifiedCategories);
            SaveVendorSettingsTemplateLocations(templateInfo.VendorSettingsTemplate.Id, templateInfo.ModifiedLocations, templateInfo.DeletedLocations);
            SaveVendorSettingsTemplateActionContentInformations(templateInfo.VendorSettingsTemplate.Id, templateInfo.HasEnabledActions, templateInfo.ModifiedActionContentInformationList);
            SaveVendorSettingsTemplateCurrencyLocations(templateInfo.VendorSettingsTemplate.Id, templateInfo.ModifiedCurrencyLocations);
            // Lead action locations are saved against the template with
            // ContentType.VendorSettingsTemplate, unlike
            // UpdateAllProductsWithVendorSettingsTemplate, which saves them for products.
            SaveLeadActionLocations(templateInfo.VendorSettingsTemplateActionLocationInformation, templateInfo.VendorSettingsTemplate.Id, ContentType.VendorSettingsTemplate);
        }

        public void SaveVendorSettingsTemplateCurrencyLocations(int templateId, VendorSettingsTemplateCurrencyLocationCollection modifiedTemplateCurrencyLocations)
        {
            IContentLocationDao daoLocation = DaoFactory.CreateDao<IContentLocationDao>();
            // The stored currencies are read before any save, so the cleanup loop below compares
            // against what existed before this call, not against rows just written.
            VendorSettingsTemplateCurrencyCollection currencyCollections = GetVendorSettingsTemplateCurrencyByVendorSettingsTemplateId(templateId);
            foreach (VendorSettingsTemplateCurrencyLocation templateCurrencyLocation in modifiedTemplateCurrencyLocations)
            {
                // Every submitted currency is attached to this template and marked enabled,
                // whatever its incoming state.
                templateCurrencyLocation.VendorSettingsTemplateCurrency.VendorSettingsTemplateId = templateId;
                templateCurrencyLocation.VendorSettingsTemplateCurrency.Enabled = true;
                SaveVendorSettingsTemplateCurrency(templateCurrencyLocation.VendorSettingsTemplateCurrency);
                foreach (ContentLocation location in templateCurrencyLocation.UpdatedLocations)
                {
                    // Locations are re-pointed at the currency only after
                    // SaveVendorSettingsTemplateCurrency, so they use the currency Id as it stands
                    // after the save.
                    location.ContentId = templateCurrencyLocation.VendorSettingsTemplateCurrency.Id;
                }
                SaveVendorSettingsLocationsForCurrency(templateCurrencyLocation.UpdatedLocations,templateCurrencyLocation.DeletedLocations);
            }
            
            // silinecek olanlari bul. varolan vendor-setting-template-currencyler arasinda dolassak orjinal olanlardan silinmis olanlari buluruz
            foreach(VendorSettingsTemplateCurrency vendorSettingsTemplateCurrency in currencyCollections)
            {
                // Stored currencies missing from the submitted set are removed; for example with
                // stored ids 5 and 7 and submitted 5 plus a new entry, currency 7 and its
                // locations are deleted.
                if (modifiedTemplateCurrencyLocations.FirstOrDefault(m => m.VendorSettingsTemplateCurrency.Id == vendorSettingsTemplateCurrency.Id) == null) 
                {
                    // Locations go through the content-location DAO directly here, before the
                    // currency row is deleted.
                    daoLocation.DeleteContentLocations(ContentType.VendorSettingsTemplateCurrency, vendorSettingsTemplateCurrency.Id);
                    DeleteVendorSettingsTemplateCurrency(vendorSettingsTemplateCurrency);
                }
            }
        }

        /// <summary>
        /// Save is used both for new currencies and for ones already stored.
        /// </summary>
        public void SaveVendorSettingsTemplateCurrency(VendorSettingsTemplateCurrency vendorSettingsTemplateCurrency)
        {
            IVendorSettingsTemplateCurrencyDao dao = DaoFactory.CreateDao<IVendorSettingsTemplateCurrencyDao>();
            dao.Save(vendorSettingsTemplateCurrency);
        }

        /// <summary>
        /// With actions enabled, each entry is saved or deleted on its own; with actions disabled,
        /// all action contents of the template are deleted at once.
        /// </summary>
        public void SaveVendorSettingsTemplateActionContentInformations(int templateId, bool enabledActions, ActionContentInformationCollection actionContentInformationCollection)
        {
            if (enabledActions)
            {
                foreach (ActionContentInformation actionContentInformation in actionContentInformationCollection)
                {
                    if (actionContentInformation.ActionContent != null)
                    {
                        if (actionContentInformation.ActionContent.Enabled)
                        {
                            // A ContentId of 0 marks an action not yet tied to a template, so it
                            // is bound to templateId; a non-zero ContentId is kept as it is.
                            if (actionContentInformation.ActionContent.ContentId == 0)
                            {
                                actionContentInformation.ActionContent.ContentId = templateId;
                            }
                            _leadService.SaveActionContent(actionContentInformation.ActionContent);
                        }
                        else if (actionContentInformation.ActionContent.Id > 0)
                        {
                            // A disabled action that already exists (Id above 0) is deleted; a
                            // disabled one that was never saved (Id 0) is simply ignored.
                            _leadService.DeleteActionContent(actionContentInformation.ActionContent.Id);
                        }
                    }
                }
            }
            else if (templateId > 0)
            {
                // Requires a positive templateId, so a disabled set for an unsaved template leads
                // to no delete call.
                _leadService.DeleteActionContents(ContentType.VendorSettingsTemplate, templateId);
            }
        }

        public void SaveVendorSettingsTemplateCategories(int templateId, VendorSettingsTemplateCategoryCollection modifiedCategories)
        {
            // silinecek olanlari bul
            foreach (VendorSettingsTemplateCategory templateCategory in GetVendorSettingsTemplateCategories(templateId))
            {
                // Existing categories are matched by Id; any stored category whose Id is absent
                // from modifiedCategories is deleted before the saves below.
                if (modifiedCategories.FirstOrDefault(m => m.Id == templateCategory.Id) == null)
                {
                    DeleteVendorSettingsTemplateCategory(templateCategory);
                }
            }

            // yeni olanlari ekle.
            foreach (VendorSettingsTemplateCategory templateCategory in modifiedCategories)
            {
                // Every submitted category is stamped with the template id before saving,
                // including ones that were already stored.
                templateCategory.VendorSettingsTemplateId = templateId;
                SaveVendorSettingsTemplateCategory(templateCategory);
            }
        }

        public void SaveVendorSettingsTemplateCategory(VendorSettingsTemplateCategory templateCategory)
        {
            IVendorSettingsTemplateCategoryDao dao = DaoFactory.CreateDao<IVendorSettingsTemplateCategoryDao>();
            dao.Save(templateCategory);
        }

        /// <summary>
        /// Deletes a single category entity; the int overload below deletes by site instead.
        /// </summary>
        public void DeleteVendorSettingsTemplateCategory(VendorSettingsTemplateCategory templateCategory)
        {
            IVendorSettingsTemplateCategoryDao dao = DaoFactory.CreateDao<IVendorSettingsTemplateCategoryDao>();
            dao.Delete(templateCategory);
        }

        /// <summary>
        /// Overload taking a site id: deletes every template category for that site in one DAO
        /// call.
        /// </summary>
        public void DeleteVendorSettingsTemplateCategory(int siteId)
        {
            IVendorSettingsTemplateCategoryDao dao = DaoFactory.CreateDao<IVendorSettingsTemplateCategoryDao>();
            dao.DeleteVendorSettingsTemplateCategoriesBySiteId(siteId);
        }

        public void SaveVendorSettingsTemplateLocations(int templateId, ContentLocationCollection modifiedLocations, ContentLocationCollection deletedLocations)
        {
            // Uses a LocationService obtained from ServiceFactory rather than the _locationService
            // field, and lets it apply both the saved and the deleted locations for the template.
            LocationService locationService = ServiceFactory.CreateService<LocationService>();
            locationService.SaveContentLocations(ContentType.VendorSettingsTemplate, templateId, modifiedLocations, deletedLocations);
        }

        /// <summary>
        /// Saves each modified location and deletes each deleted one by Id; both collections are
        /// iterated, so neither may be null.
        /// </summary>
        public void SaveVendorSettingsLocationsForCurrency(ContentLocationCollection modifiedLocations, ContentLocationCollection deletedLocations)
        {
            // currency icin ekleme silme update islemlerinde currency ile alakali olan contentlocationlari kaydetmek veya silmek gerekiyor. Bu islemlerin yapilmasi icin bu fonksiyon yazildi.
            foreach (ContentLocation contentLocation in modifiedLocations)
            {
                _locationService.SaveContentLocation(contentLocation);
            }
            foreach (ContentLocation contentLocation in deletedLocations)
            {
                _locationService.DeleteContentLocation(contentLocation.Id);
            }
        }

        /// <summary>
        /// Site-wide cleanup of template currencies and their locations, done by the currency DAO.
        /// </summary>
        public void DeleteVendorSettingsTemplateCurrencyLocationBySiteId(int siteId)
        {
            IVendorSettingsTemplateCurrencyDao dao = DaoFactory.CreateDao<IVendorSettingsTemplateCurrencyDao>();
            dao.DeleteVendorSettingsTemplateCurrencyLocationBySiteId(siteId);
        }

        /// <summary>
        /// Site-wide delete of template rows; unlike DeleteVendorSettingsTemplate, this records no
        /// RapidDeletedMasterData entries.
        /// </summary>
        public void DeleteVendorSettingsTemplatesBySiteId(int siteId)
        {
            IVendorSettingsTemplateDao dao = DaoFactory.CreateDao<IVendorSettingsTemplateDao>();
            dao.DeleteVendorSettingsTemplatesBySiteId(siteId);
        }

        public VendorSettingsTemplateCurrency GetVendorSettingsTemplateCurrencyById(int id)
        {
            IVendorSettingsTemplateCurrencyDao vendorsettingsTemplateCurrencyDao = DaoFactory.CreateDao<IVendorSettingsTemplateCurrencyDao>();
            return vendorsettingsTemplateCurrencyDao.GetById(id);
        }
        /// <summary>
        /// Rows are selected by a start and end row index rather than by page size and page number.
        /// </summary>
        public ProductCollection GetProductByVendorIdCategoryIds(int vendorId, string categoryIds, int startRowIndex, int endRowIndex)
        {
            IProductDao productDao = DaoFactory.CreateDao<IProductDao>();
            return productDao.GetProductByVendorIdCategoryIds(vendorId, categoryIds, startRowIndex, endRowIndex);
        }

        /// <summary>
        /// Copies a template's action contents, lead action locations and content locations onto
        /// every product in the collection; a null template collection leaves that part of each
        /// product untouched.
        /// </summary>
        public void UpdateAllProductsWithVendorSettingsTemplate(Data.Collections.ProductCollection productCollection, Data.Collections.ActionContentInformationCollection templateActionCollection,
                                                                Data.Collections.ContentLocationCollection templateLocationCollection,
                                                                Data.Collections.ContentLeadActionLocationInformationCollection templateActionLocationCollection)
        {
            IContentLeadActionLocationDao daoActionLocation = DaoFactory.CreateDao<IContentLeadActionLocationDao>();
            // A single empty collection is created once and passed to every SaveContentLocations
            // call below.
            ContentLocationCollection productLocationCollection = new ContentLocationCollection();

            foreach (Product product in productCollection)
            {
                // update action contents
                if (templateActionCollection != null)
                {
                    // delete product action contents
                    _leadService.DeleteActionContents(ContentType.Product, product.Id);
                    // add new action contents for product using template action contents
                    foreach(ActionContentInformation templateActionContent in templateActionCollection)
                    {
                        // The same template ActionContent objects are reused for every product, so
                        // Id, ContentId and ContentType are reset on each pass before saving for
                        // the current product.
                        if(templateActionContent.ActionContent != null)
                        {
                            templateActionContent.ActionContent.Id = 0;
                            templateActionContent.ActionContent.ContentId = product.Id;
                            templateActionContent.ActionContent.ContentType = ContentType.Product;
                            _leadService.SaveActionContent(templateActionContent.ActionContent);
                        }
                    }
                }
                // update lead action locations
                if (templateActionLocationCollection != null)
                {
                    // remove all lead action locations
                    GetLeadActionLocationCollectionByProductIdList(product.Id.ToString(CultureInfo.InvariantCulture)).ToList().ForEach(clal => {
                        // Each old lead action location's own content locations are deleted before
                        // the location itself.
                        _locationService.DeleteContentLocations(ContentType.ContentLeadAction,clal.Id); // delete content locations of deleted lead action location
                        daoActionLocation.Delete(clal);
                    });
                    
                    // add new lead-action-locations
                    templateActionLocationCollection.ToList().ForEach(talc => {
                        // Ids are cleared on each pass because the same template objects are saved
                        // once per product.
                        talc.ContentLeadActionLocation.Id = 0; // To reset and start generation for unique Id of additional lang field copy for contentleadactionlocations in DB
                    });
                    // Saves the reset lead action locations under the current product with
                    // ContentType.Product.
                    SaveLeadActionLocations(templateActionLocationCollection, product.Id, ContentType.Product);
                }
                // update content locations
                if (templateLocationCollection != null)
                {
                    // save content locations for product using template locations
                    _locationService.DeleteContentLocations(ContentType.Product,product.Id);
                    foreach(ContentLocation templLoc in templateLocationCollection)
                    {
                         // Template locations are rewritten in place as product locations; after
                         // the loop they belong to the last product processed.
                         templLoc.Id = 0;
                         templLoc.ContentType = ContentType.Product;
                         templLoc.ContentId = product.Id;
                    }
                    // The returned GeoLocation summarises the saved locations, and its country
                    // flags are copied onto the product.
                    GeoLocation geoLocation = _locationService.SaveContentLocations(product.Id, templateLocationCollection, productLocationCollection);

                    // update product flags
                    product.Flag1 = geoLocation.CountryFlag1;
                    // Flag1 to Flag4 each take the matching CountryFlag value of the returned
                    // GeoLocation.
                    product.Flag2 = geoLocation.CountryFlag2;
                    // All four flags are overwritten together, so no earlier flag value survives
                    // this update.
                    product.Flag3 = geoLocation.CountryFlag3;
                    // Flag4 is set the same way from CountryFlag4.
                    product.Flag4 = geoLocation.CountryFlag4;
                    // The product row is saved only in this branch, so products are resaved only
                    // when template locations were supplied.
                    SaveProduct(product);
                }
            }
        }
        
        /// <summary>
        /// Returns one group-to-product link by its own id.
        /// </summary>
        public ProductCompressionGroupToProduct GetProductCompressionGroupToProductById(int productCompressionGroupToProductId)
        {
            IProductCompressionGroupToProductDao productCompressionGroupToProductDao = DaoFactory.CreateDao<IProductCompressionGroupToProductDao>();
            return productCompressionGroupToProductDao.GetById(productCompressionGroupToProductId);
        }
        #endregion

        public ProductCompressionGroupCollection GetProductCompressionGroups(string compressionGroupIds)
        {
            IProductCompressionGroupDao productCompressionGroupDao = DaoFactory.CreateDao<IProductCompressionGroupDao>();
            // compressionGroupIds is a string handed to the DAO as given.
            return productCompressionGroupDao.GetProductCompressionGroups(compressionGroupIds);
        }

        /// <summary>
        /// Returns only the vendors the DAO counts as public for the category.
        /// </summary>
        public VendorCollection GetPublicVendorsByCategoryId(int categoryId)
        {
            IVendorDao dao = DaoFactory.CreateDao<IVendorDao>();
            return dao.GetPublicVendorsByCategoryId(categoryId);
        }

        public VendorInformation GetVendorInformation(int vendorId, GeoLocation geoLocation)
        {
            // Returns null when GetVendor finds no vendor, and no contact lookup is made.
            Vendor vendor = GetVendor(vendorId);
            if (vendor != null)
            {
                VendorInformation vendorInformation = new VendorInformation { Vendor = vendor };
                ContactService service = ServiceFactory.CreateService<ContactService>();
                // Only the first contact entry for the vendor and location is kept; FirstOrDefault
                // leaves ContactInformation null when there is none.
                vendorInformation.ContactInformation = service.GetVendorContactInformation(ContactEntityType.Vendor, vendor.Id, geoLocation).FirstOrDefault();
                return vendorInformation;
            }
            return null;
        }

    }
}
