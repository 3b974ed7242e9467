/*
 * Bundles a vendor settings template with six collections: modified and deleted locations,
 * modified currency locations, action content, categories and action location information. Each
 * collection is readonly and created with the object, so callers fill it in place. Two flags
 * travel with the template, and nothing in this class reads them, so their effect rests with
 * whoever consumes the object.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    /// <summary>
    /// This class carries no Serializable attribute, so it cannot go through binary serialization
    /// the way the attributed holders in this folder can.
    /// </summary>
    public class VendorSettingsTemplateInformation
    {
        private readonly ContentLocationCollection _modifiedLocations = new ContentLocationCollection();
        private readonly ContentLocationCollection _deletedLocations = new ContentLocationCollection();
        private readonly VendorSettingsTemplateCurrencyLocationCollection _modifiedCurrencyLocations = new VendorSettingsTemplateCurrencyLocationCollection();
        private readonly ActionContentInformationCollection _modifiedActionContentInformationCollection = new ActionContentInformationCollection();
        private readonly VendorSettingsTemplateCategoryCollection _modifiedCategories = new VendorSettingsTemplateCategoryCollection();
        private readonly ContentLeadActionLocationInformationCollection _actionLocationInformationCollection = new ContentLeadActionLocationInformationCollection();

        /// <summary>
        /// Defaults to false until a caller sets it.
        /// </summary>
        public bool UpdateAllProducts { get; set; }

        public VendorSettingsTemplate VendorSettingsTemplate { get; set; }

        /// <summary>
        /// Defaults to false and is kept apart from the action collections. Setting it does not
        /// fill or clear any of them.
        /// </summary>
        public bool HasEnabledActions { get; set; }

        public ContentLocationCollection ModifiedLocations { get { return _modifiedLocations; } }
        public ContentLocationCollection DeletedLocations { get { return _deletedLocations; } }
        public VendorSettingsTemplateCurrencyLocationCollection ModifiedCurrencyLocations { get { return _modifiedCurrencyLocations; } }
        public ActionContentInformationCollection ModifiedActionContentInformationList { get { return _modifiedActionContentInformationCollection;}}
        public VendorSettingsTemplateCategoryCollection ModifiedCategories { get { return _modifiedCategories; } }
        public ContentLeadActionLocationInformationCollection VendorSettingsTemplateActionLocationInformation { get { return _actionLocationInformationCollection; } }
    }
}
