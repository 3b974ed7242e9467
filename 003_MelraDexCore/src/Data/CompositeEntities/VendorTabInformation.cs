/*
 * Collects everything about one vendor in a single object: the vendor, its fixed URL and metadata,
 * contacts, parameters, specifications, content associations, admin users, child vendors,
 * locations, currencies, office setups, settings templates and two content link lists. All fifteen
 * collections are readonly, created with the object and exposed only through getters, so callers
 * fill them in place. Six boolean flags and three summary objects are plain settable properties,
 * and nothing in this class reads any of them.
 */
using System.Collections.Generic;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    /// <summary>
    /// Like VendorSettingsTemplateInformation, this class has no Serializable attribute, even
    /// though it holds a collection of those objects.
    /// </summary>
    public class VendorTabInformation
    {
        private readonly ContactInformationCollection _contactInformationList = new ContactInformationCollection();
        private readonly VendorParameterCollection _parameterList = new VendorParameterCollection();
        private readonly SpecificationCollection _specificationList = new SpecificationCollection();
        private readonly VendorToContentAssociationCollection _contentAssociationList = new VendorToContentAssociationCollection();
        private readonly AdminUserToVendorCollection _adminUserToVendors = new AdminUserToVendorCollection();
        private readonly ContentLocationCollection _modifiedLocations = new ContentLocationCollection();
        private readonly ContentLocationCollection _deletedLocations = new ContentLocationCollection();
        /// <summary>
        /// Child vendor ids held as plain integers. Nothing here prevents duplicates or checks that
        /// an id also appears in the removed list.
        /// </summary>
        private readonly List<int> _childVedorList = new List<int>();
        /// <summary>
        /// Ids of child vendors to detach, kept apart from ChildVendorList so additions and
        /// removals can be told apart.
        /// </summary>
        private readonly List<int> _removedChildVedorList = new List<int>();
        private readonly VendorCurrencyLocationCollection _modifiedCurrencyLocations = new VendorCurrencyLocationCollection();
        /// <summary>
        /// Exposed as IList&lt;int&gt;, so callers can add and remove ids but cannot reach
        /// List-only members without a cast.
        /// </summary>
        private readonly List<int> _modifiedChildVendors = new List<int>();
        private readonly VendorOfficeSetupCollection _modifiedOfficeSetups = new VendorOfficeSetupCollection();
        private readonly VendorSettingsTemplateInformationCollection _modofiedVendorSettingsTemplateInformationCollection = new VendorSettingsTemplateInformationCollection();
        /// <summary>
        /// This and the top-ten list share a type but are separate instances, so items added to one
        /// never show up in the other.
        /// </summary>
        private readonly ContentToContentCollection _manualProductCategories = new ContentToContentCollection();
        private readonly ContentToContentCollection _topTenContent = new ContentToContentCollection();

        public Vendor Vendor { get; set; }
        public AdminUserToVendorCollection AdminUserToVendors { get { return _adminUserToVendors; } }
        public FixedUrl FixedUrl { get; set; }
        public ContactInformationCollection ContactInformationList { get { return _contactInformationList; } }
        public VendorParameterCollection ParameterList { get { return _parameterList; } }
        public SpecificationCollection SpecificationList { get { return _specificationList; } }
        public VendorToContentAssociationCollection ContentAssociationList { get { return _contentAssociationList; } }
        public List<int> ChildVendorList { get { return _childVedorList; } }
        public List<int> RemovedChildVendorList { get { return _removedChildVedorList; } }
        /// <summary>
        /// These four flags default to false, so any of them stays off unless a caller sets it
        /// explicitly.
        /// </summary>
        public bool ModifyVendorProductStatuses { get; set; }
        public bool DisableChildVendors { get; set; }
        public bool UpdateAllProductsLocation { get; set; }
        public bool UpdateAllProductsCurrency { get; set; }
        public ContentLocationCollection ModifiedLocations { get { return _modifiedLocations; } }
        public ContentLocationCollection DeletedLocations { get { return _deletedLocations; } }
        /// <summary>
        /// Unlike the collections, the three summaries start as null and must be assigned before
        /// use.
        /// </summary>
        public VendorProductCounts ProductSummary { get; set; }
        public VendorLeadCountCollection LeadSummary { get; set; }
        public VendorArticleCountCollection ArticleSummary { get; set; }
        public VendorCurrencyLocationCollection ModifiedCurrencyLocations { get { return _modifiedCurrencyLocations; } }
        /// <summary>
        /// Both search flags default to false and are independent of each other, so a change can
        /// mark articles, products, both or neither.
        /// </summary>
        public bool ArticleSearchContentModified { get; set; }
        public bool ProductSearchContentModified { get; set; }
        public IList<int> ModifiedChildVendors { get { return _modifiedChildVendors; } }
        public VendorOfficeSetupCollection ModifiedOfficeSetups { get { return _modifiedOfficeSetups; } }
        /// <summary>
        /// The metadata starts as null, and nothing here ties it to the vendor.
        /// </summary>
        public ContentMetadata Metadata { get; set; }
        public VendorSettingsTemplateInformationCollection ModifiedVendorSettingsTemplateInformationList { get { return _modofiedVendorSettingsTemplateInformationCollection; } }
        public ContentToContentCollection ManualProductCategories { get { return _manualProductCategories; } }
        public ContentToContentCollection VendorTopTenContent { get { return _topTenContent; } }
    }
}
