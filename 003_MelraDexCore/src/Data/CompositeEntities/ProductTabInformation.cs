/*
 * Gathers everything a product editing session carries: the product, its fixed URL and metadata,
 * plus collections for parameters, specifications, vendors, models, related products, categories,
 * URLs, locations, search options, display statuses, content associations and action content. Most
 * collections are created with the object and exposed read-only, so callers fill them in place.
 * Three also have setters and can be swapped or set to null. Boolean flags such as
 * ArticleSearchContentModified and DeleteActionContent start false, and like SaveErrorMessage they
 * are only stored here.
 */
using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.Collections.SettingCollections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// ProductTabInformation
	/// </summary>
	[Serializable]
	public class ProductTabInformation
	{
		private ProductUrlInformationCollection _productUrlInformationCollection = new ProductUrlInformationCollection();
        private ContentActionUrlInformationCollection _contentActionUrlInformationCollection = new ContentActionUrlInformationCollection();

		/// <summary>
		/// Modified and deleted locations are held in separate collections. ModifiedLocations can
		/// be replaced through its setter, while DeletedLocations stays fixed to this instance.
		/// </summary>
		private ContentLocationCollection _modifiedLocations = new ContentLocationCollection();
		private ContentLocationCollection _deletedLocations = new ContentLocationCollection();

        private ProductSearchOptionCollection _searchOptions = new ProductSearchOptionCollection();

        private ProductDisplayStatusCollection _productDisplayStatusList = new ProductDisplayStatusCollection();

        private ContentToContentCollection _contentAssociationList = new ContentToContentCollection();
        /// <summary>
        /// Maps an int key to a settings collection under standard Dictionary rules. Add with an
        /// existing key throws, and reading a missing key through the indexer throws
        /// KeyNotFoundException; TryGetValue avoids both. The dictionary itself has no setter.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, ContentToContentSettingCollection> _contentToContentSettings =
            new System.Collections.Generic.Dictionary<int, ContentToContentSettingCollection>();

	    private ProductParameterCollection _productParameterList = new ProductParameterCollection();

	    private SpecificationInformationCollection _currentSpecificationInformation = new SpecificationInformationCollection();

	    private ProductVendorInformationCollection _productVendorList = new ProductVendorInformationCollection();

	    private ModelInformationCollection _modelInformationList = new ModelInformationCollection();

	    private ProductToProductInformationCollection _productToProductList = new ProductToProductInformationCollection();

		private ProductCategoryInformationCollection _productCategoryInformationList = new ProductCategoryInformationCollection();

        private ActionContentInformationCollection _productActionContentInformationCollection = new ActionContentInformationCollection();
        private ContentMetadataPageCollection _productContentMetadataPageCollection = new ContentMetadataPageCollection();
        /// <summary>
        /// Initialized like the other fields but, unlike most, replaceable through
        /// LeadActionLocationInformation, so it can become null after construction.
        /// </summary>
        private ContentLeadActionLocationInformationCollection _productContentLeadActionLocationInformationCollectionn =  new ContentLeadActionLocationInformationCollection(); 

	    /// <summary>
		/// Product
		/// </summary>
		public Product Product
		{
			get; set; }


		/// <summary>
		/// FixedUrl
		/// </summary>
		public FixedUrl FixedUrl
		{
			get; set; }

		/// <summary>
		/// ArticleSearchContentModified
		/// </summary>
		public bool ArticleSearchContentModified
		{ get; set; }

		/// <summary>
		/// ChildProductSearchContentModified
		/// </summary>
		public bool ChildProductSearchContentModified
		{ get; set; }

		/// <summary>
		/// ProductParameterList
		/// </summary>
		public ProductParameterCollection ProductParameterList
		{
			get { return _productParameterList; }
		}

		/// <summary>
		/// CurrentSpecificationInformation
		/// </summary>
		public SpecificationInformationCollection CurrentSpecificationInformation
		{
			get { return _currentSpecificationInformation; }
		}

		/// <summary>
		/// ProductVendorList
		/// </summary>
		public ProductVendorInformationCollection ProductVendorList
		{
			get { return _productVendorList; }
		}

		/// <summary>
		/// ModelInformationList
		/// </summary>
		public ModelInformationCollection ModelInformationList
		{
			get { return _modelInformationList; }
		}

		/// <summary>
		/// ProductToProductList
		/// </summary>
		public ProductToProductInformationCollection ProductToProductList
		{
			get { return _productToProductList; }
		}

		/// <summary>
		/// ProductCategoryInformationList
		/// </summary>
		public ProductCategoryInformationCollection ProductCategoryInformationList
		{
			get { return _productCategoryInformationList; }
		}

	    public ActionContentInformationCollection ProductActionContentInformationCollection
	    { get { return _productActionContentInformationCollection; }
	      // The setter replaces the whole collection. References obtained earlier still point to
	      // the old instance, and assigning null makes later reads return null.
	      set { _productActionContentInformationCollection = value; }
	    }

        /// <summary>
        /// DeleteActionContent 
        /// </summary>
        public bool DeleteActionContent
        { get; set; }

	    /// <summary>
		/// ProductUrlInformationList
		/// </summary>
        public ProductUrlInformationCollection ProductUrlInformationList
		{
			get { return _productUrlInformationCollection; }
		}

        /// <summary>
        /// ContentActionUrlInformationList
        /// </summary>
        public ContentActionUrlInformationCollection ContentActionUrlInformationList
        {
            get { return _contentActionUrlInformationCollection; }
        }

		/// <summary>
		/// ModifiedLocations
		/// </summary>
		public ContentLocationCollection ModifiedLocations
		{
			get { return _modifiedLocations; }
			// Same replacement behaviour as ProductActionContentInformationCollection, which
			// DeletedLocations does not share.
			set { _modifiedLocations = value; }
		}

		/// <summary>
		/// DeletedLocations
		/// </summary>
		public ContentLocationCollection DeletedLocations
		{
			get { return _deletedLocations; }
		}

		/// <summary>
		/// SearchOptions
		/// </summary>
		public ProductSearchOptionCollection SearchOptions
		{
			get { return _searchOptions; }
		}

        /// <summary>
        /// ContentToContentList
        /// </summary>
        public ContentToContentCollection ContentToContentList
        {
            get { return _contentAssociationList; }
        }

        /// <summary>
        /// ContentToContentSettings
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ContentToContentSettingCollection> ContentToContentSettings
        {
            get { return _contentToContentSettings; }
        }

        /// <summary>
        /// SaveErrorMessage
        /// </summary>
        public string SaveErrorMessage
        {
            // Null until a caller sets it; this class only stores the message.
            get; set; }

        /// <summary>
        /// DisableCategories
        /// </summary>
        public Nullable<bool> DisableCategories
        { get; set; }

		/// <summary>
		/// ProductDisplayStatusList
		/// </summary>
        public ProductDisplayStatusCollection ProductDisplayStatusList
		{
			get { return _productDisplayStatusList; }
		}

		/// <summary>
		/// Metadata
		/// </summary>
		public ContentMetadata Metadata
		{
			get; set; }

        /// <summary>
        /// Defaults to false. Nothing in this class sets it, so its value is whatever a caller last
        /// assigned, as with the other two Visited flags.
        /// </summary>
        public bool VisitedLocationsTab
        { get; set; }

        public bool VisitedActionsTab
        { get; set; }

        public bool VisitedActionsLocationsTab
        { get; set; }

        /// <summary>
        /// ContentMetadataPageCollection
        /// </summary>
        public ContentMetadataPageCollection ContentMetadataPageCollection
        {
            get { return _productContentMetadataPageCollection; }
        }

        /// <summary>
        /// Hotspot Lead Action Information Collection
        /// </summary>
        public ContentLeadActionLocationInformationCollection LeadActionLocationInformation
        {
            get { return _productContentLeadActionLocationInformationCollectionn; }
            set { _productContentLeadActionLocationInformationCollectionn = value; }
        }
    }
}
