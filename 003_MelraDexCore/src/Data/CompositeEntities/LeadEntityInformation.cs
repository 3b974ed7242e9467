/*
 * Resolves the entity a Lead points to, and that entity's vendor, from the lead's content type and
 * content id, and fetches each one the first time it is read. Product, vendor and category leads
 * are looked up through the product and category services. A product's vendor comes from the
 * manufacturer lookup, and a vendor lead's vendor is the lead item itself. Results are cached in
 * fields, so changing Lead after a read does not refresh them.
 */
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;


namespace MelraDex.Core.Data.CompositeEntities
{
    /// <summary>
    ///  Information class for resolving entity name, id and vendor of the lead item.
    /// </summary>
    [System.Serializable]
    public class LeadEntityInformation
    {
        /// <summary>
        /// The services are obtained from ServiceFactory when the object is built, before Lead can
        /// be set.
        /// </summary>
        private ProductService _productService = ServiceFactory.CreateService<ProductService>();
        private CategoryService _categoryService = ServiceFactory.CreateService<CategoryService>();
        private UserService _userService = ServiceFactory.CreateService<UserService>();

        private Vendor _itemVendor;
        private EntityBase _leadItem;

        public Lead Lead { get; set; }
        public int ItemContentType
        {
            get
            {
                // Falls back to ContentType.None when no Lead is set, so reading this without a
                // Lead still returns a value.
                ContentType contentType = ContentType.None;
                if (Lead != null)
                {
                    contentType = Lead.ContentType; 
                }
                return (int)contentType;
            }
            
        }
        public EntityBase LeadItem
        {
            get
            {
                // A null result is not cached, so a missing lead or an unhandled type calls
                // LoadLeadItem again on every read.
                if (_leadItem == null)
                {
                    LoadLeadItem();
                }
                return _leadItem;
            }
        }
        public Vendor ItemVendor
        {
            get
            {
                if (_itemVendor == null)
                {
                    LoadItemVendor();
                }
                return _itemVendor;
            }
        }

        /// <summary>
        /// Loads the lead item
        /// </summary>
        private void LoadLeadItem()
        {
            if (Lead != null)
            {
                // Only Product, Vendor and Category leads are resolved; any other type leaves the
                // item null.
                switch (Lead.ContentType)
                {
                case ContentType.Product:
                    _leadItem = _productService.GetProduct(Lead.ContentId);
                    break;
                case ContentType.Vendor:
                    _leadItem = _productService.GetVendor(Lead.ContentId);
                    break;
                case ContentType.Category:
                    _leadItem = _categoryService.GetById(Lead.ContentId);
                    break;
                default:
                    _leadItem = null;
                    break;
                }
            }
        }

        /// <summary>
        /// Gets the vendor of the lead item
        /// </summary>
        private void LoadItemVendor()
        {
            if (Lead != null)
            {
                // A Category lead falls through to default, so it gets no vendor even though
                // LeadItem can resolve it.
                switch (Lead.ContentType)
                {
                case ContentType.Product:
                    _itemVendor = _productService.GetManufacturer(Lead.ContentId);
                    break;
                case ContentType.Vendor:
                    // Reads LeadItem rather than the field, so the vendor lookup loads the item
                    // first if it has not been loaded yet.
                    _itemVendor = (Vendor)LeadItem;
                    break;
                default:
                    _itemVendor = null;
                    break;
                }
            }
            
        }
    }
}
