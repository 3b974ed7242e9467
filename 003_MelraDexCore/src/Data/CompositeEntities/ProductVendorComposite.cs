/*
 * Pairs a product's id and name with a vendor's id and name. All four are set once through the
 * constructor, and every setter is private, so outside code cannot change them later.
 */
namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ProductVendorComposite
    {

        public int ProductId { get; private set; }
        public string ProductName { get; private set; }
        public int VendorId {get; private set; }
        public string VendorName { get; private set; }

        public ProductVendorComposite(int productId, string productName, int vendorId, string vendorName)
        {
            ProductId = productId;
            ProductName = productName;
            VendorId = vendorId;
            VendorName = vendorName;
        }
    }
}
