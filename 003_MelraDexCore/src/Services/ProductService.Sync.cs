namespace MelraDex.Core.Services {
    using System.Collections.Generic;
    using System.Linq;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Dao.Interfaces;
    using MelraDex.Core.Data.Dto.Sync.ProductSync;
    using MelraDex.Core.Data.Dto.Sync.RapidMasterDataSync;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Data.Entities.Parameters;

    public partial class ProductService : ServiceBase, IProductService {
        /// <summary>
        /// These service instances are created once for each ProductService instance, at
        /// construction.
        /// </summary>
        private ExhibitionService _exhibitionService = ServiceFactory.CreateService<ExhibitionService>();
        private CategoryService _categoryService = ServiceFactory.CreateService<CategoryService>();
        private ContentService _contentService = ServiceFactory.CreateService<ContentService>();
        private UserService _userService = ServiceFactory.CreateService<UserService>();
        private LeadService _leadService = ServiceFactory.CreateService<LeadService>();
        private LocationService _locationService = ServiceFactory.CreateService<LocationService>();
        private SiteService _siteService = ServiceFactory.CreateService<SiteService>();
        private SearchService _searchService = ServiceFactory.CreateService<SearchService>();

       /// <summary>
       /// Fetches the product hierarchy from the Data Layer for Sync Service
       /// </summary>
       /// <param name="productId">The Product Id</param>
       /// <returns><see cref="ProductSyncDto"/></returns>
        public ProductSyncDto GetProductHierarchyForSyncService(int productId) {
            // Fetches the product with its related data as one DTO, which is what the sync service
            // consumes.
            return DaoFactory.CreateDao<IProductDao>().GetUpdatedProductHierarchyForSyncService(productId);
        }

        /// <summary>
        /// Saves the product's with the content modified status
        /// </summary>
        /// <param name="product">Product to update</param>
        /// <param name="contentModified">Content modified status</param>
        public void ProductSave(Product product, bool contentModified) {
            // Saves the product and sets its content-modified flag together in one DAO call.
            DaoFactory.CreateDao<IProductDao>().SaveWithContentModifiedStatus(product, contentModified);
        }

        /// <summary>
        /// Updates the content modified status of the ProductsIds passed as string comma separated
        /// </summary>
        /// <param name="productIds">Product Ids with comma separated</param>
        /// <param name="contentModified">Content modified status</param>
        public void UpdateProductContentModifiedStatus(string productIds, bool contentModified) {
            // The ids are passed through as one comma-separated string, and the format check is
            // left to the DAO.
            DaoFactory.CreateDao<IProductDao>().UpdateProductContentModifiedStatus(productIds, contentModified);
        }

        /// <summary>
        /// Reset changes for non archivable products
        /// </summary>
        public void ResetNonArchivableProducts() {
            DaoFactory.CreateDao<IProductDao>().ResetNonArchivableProducts();
        }

        /// <summary>
        /// Gets the Updated Specification Types from Data Layer based on upto limit
        /// </summary>
        /// <param name="limit">the Number of Specification Types to be fetched</param>
        /// <returns><see cref="SpecificationTypeCollection"/></returns>
        public SpecificationTypeCollection GetUpdatedSpecificationTypes(int limit) {
            // The limit caps how many changed specification types one sync batch takes.
            return DaoFactory.CreateDao<ISpecificationTypeDao>().GetUpdatedSpecificationTypes(limit);
        }

        /// <summary>
        /// Gets the Updated Currencies from Data Layer based on upto limit
        /// </summary>
        /// <param name="limit">the Number of Currencies to be fetched</param>
        /// <returns>The List of Currencies</returns>
        public CurrencyCollection GetUpdatedCurrencies(int limit) {
            return DaoFactory.CreateDao<ICurrencyDao>().GetUpdatedCurrencies(limit);
        }

        /// <summary>
        /// Gets the Populated vendor setting template hierarchy
        /// </summary>
        /// <param name="vendorSettingTemplateId">The Vendor Setting template Id</param>
        /// <returns>Returns the Populated vendor setting template hierarchy</returns>
        public VendorSettingTemplateSyncDto GetPopulatedVendorSettingTemplateHierarchy(int vendorSettingTemplateId)
        {
            return DaoFactory.CreateDao<IVendorSettingsTemplateDao>().GetPopulatedVendorSettingTemplateHierarchy(vendorSettingTemplateId);
        }

        /// <summary>
        /// Gets the modified vendor settings template Ids based on batch size
        /// </summary>
        /// <param name="batchSize">Batch size</param>
        /// <returns>list of Ids</returns>
        public List<int> GetModifiedVendorSettingsTemplateIds(int batchSize)
        {
            // The batch size caps how many modified template ids come back in one call.
            return DaoFactory.CreateDao<IVendorSettingsTemplateDao>().GetModifiedVendorSettingsTemplateIds(batchSize);
        }

        /// <summary>
        /// Updates the status of synced vendor setting templates 
        /// </summary>
        /// <param name="vendorSettingsTemplateIds">Vendor setting template Ids</param>
        /// <param name="contentModified">Content modified Flag</param>
        public void UpdateStatusOfSyncedVendorSettingsTemplates(string vendorSettingsTemplateIds, bool contentModified)
        {
             // Takes ids in the same comma-separated form as the other status updates in this
             // class.
             DaoFactory.CreateDao<IVendorSettingsTemplateDao>().UpdateModifiedStatusOfVendorSettingsTemplates(vendorSettingsTemplateIds, contentModified);
        }

        /// <summary>
        /// Updates the status of synced currencies
        /// </summary>
        /// <param name="currencyIds">Currency Ids</param>
        /// <param name="contentModified">Content Modified Status to be updated</param>
        public void UpdateStatusOfSyncedCurrencies(string currencyIds, bool contentModified) {
            DaoFactory.CreateDao<ICurrencyDao>().UpdateModifiedStatusOfCurrencies(currencyIds, contentModified);
        }

        /// <summary>
        /// Updates the modified status of specification types
        /// </summary>
        /// <param name="specTypeIds">Specification type Ids</param>
        /// <param name="contentModified">Content Modified Status to be updated</param>
        public void UpdateModifiedStatusOfSpecificationTypes(string specTypeIds, bool contentModified) {
            DaoFactory.CreateDao<ISpecificationTypeDao>().UpdateModifiedStatusOfSpecificationTypes(specTypeIds, contentModified);
        }

        /// <summary>
        /// Changes the update status flags of the Product.
        /// </summary>
        /// <param name="productId">ProductId whose flag has to be updated</param>
        /// <param name="searchContentModified">Search Content Modified flag</param>
        /// <param name="contentModified">Content Modified flag</param>
        /// <param name="enabled">Enabled flag</param>
        /// <param name="archived">Archived flag</param>
        public void ChangeProductUpdateStatuses(int productId, bool searchContentModified, bool contentModified, bool enabled, bool archived) {
            // All four flags are written in one call, so the caller must supply the current value
            // of any flag it does not mean to change.
            DaoFactory.CreateDao<IProductDao>().ChangeProductUpdateStatuses(productId, searchContentModified, contentModified, enabled, archived);
        }

        /// <summary>
        /// Gets the Updated Vendor Currency Locations from Data Layer based on upto limit
        /// </summary>
        /// <param name="batchSize">the Number of Vendor Currency Locations to be fetched</param>
        /// <returns>List of Vendor Currency Locations</returns>
        public VendorCurrencyLocationCollection GetUpdatedVendorCurrencyLocations(int batchSize) {
            return DaoFactory.CreateDao<IVendorCurrencyLocationDao>().GetUpdatedVendorCurrencyLocations(batchSize);
        }

        /// <summary>
        /// Updates the modified status of vendor currency locations
        /// </summary>
        /// <param name="vendorCurrencyLocationIds">Vendor currency location Ids</param>
        /// <param name="contentModified">Content Modified Status to be updated</param>
        public void UpdateModifiedStatusOfVendorCurrencyLocations(string vendorCurrencyLocationIds, bool contentModified) {
            DaoFactory.CreateDao<IVendorCurrencyLocationDao>().UpdateModifiedStatusOfVendorCurrencyLocations(vendorCurrencyLocationIds, contentModified);
        }

        /// <summary>
        /// Get Specification by Id
        /// </summary>
        /// <param name="specId">Specification Id</param>
        /// <returns> Specification</returns>
        public Specification GetSpecificationById(int specId) {
            return DaoFactory.CreateDao<ISpecificationDao>().GetById(specId);
        }

        /// <summary>
        /// Check Synchronization is pending for products
        /// </summary>
        /// <param name="vendorId">Vendor Id</param>
        /// <returns>true if synchronization pending</returns>
        public bool IsSyncPending(int vendorId) {
            return DaoFactory.CreateDao<IProductDao>().IsSyncPending(vendorId);
        }

        /// <summary>
        /// Update specification value based on specification id
        /// </summary>
        /// <param name="specificationId">spec id</param>
        /// <param name="specification">specification value </param>
        /// <returns>updated spec id</returns>
        public int UpdateSpecificationValueBySpecificationId(int specificationId, string specification) {
            return DaoFactory.CreateDao<ISpecificationDao>().UpdateSpecificationValueBySpecificationId(specificationId, specification);
        }

        /// <summary>
        /// Save ProductTrackingInfo 
        /// </summary>
        public void SaveProductTrackingInfo(ProductTrackingInfo trackingInfo) {
             DaoFactory.CreateDao<IProductTrackingInfo>().Save(trackingInfo);
        }

        /// <summary> Finds if questionnaire lead is enabled </summary>
        /// <param name="vendorId">Vendor Id</param>
        /// <param name="productId">Product Id</param>
        /// <returns>True: Can show the lead form, False: product's campaign disabled the leadform, or Vendor has switched off the leadform.</returns>
        public bool QuestionnaireLeadEnabled(int vendorId, int productId)
        {
            // A missing product-vendor link counts as disabled.
            bool isLeadEnabled = GetProductVendor(productId, vendorId)?.LeadEnabled ?? false;

            // The vendor parameter is read only when the product-vendor link allows leads. Both
            // checks must pass for the form to show.
            if (isLeadEnabled)
            {
                VendorParameter vendorParameter = GetVendorParameter(vendorId, ParameterType.ShowAskAQuestionLeadType);
                // A missing parameter disables the form. Any value other than "1" disables it too,
                // and a value that is not an integer makes int.Parse throw.
                isLeadEnabled = (vendorParameter != null) && int.Parse(vendorParameter.ParameterValue) == 1;
            }

            return isLeadEnabled;
        }
    }
}
