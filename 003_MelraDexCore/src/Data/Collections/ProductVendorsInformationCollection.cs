/*
 * Holds per-product vendor bundles and answers vendor questions for one product id. Each lookup
 * scans Items and uses only the first entry whose ProductId matches, so if ids 5 and 5 both
 * appear, the second is never read. From that entry's VendorInformation list, the ProductVendor
 * flags pick the result: IsManufacturer for the manufacturer methods and IsSeller for GetSellers.
 * For an unknown product id, three methods return null and GetSellers returns an empty collection.
 */
using System;
using System.Linq;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class ProductVendorsInformationCollection : EntityCollection<ProductVendorsInformation>
    {

        /// <summary>
        /// Returns the Vendor of the first vendor entry flagged IsManufacturer, or null when the
        /// product or such an entry is missing.
        /// </summary>
        public Vendor GetManufacturer(int productId)
        {
            Vendor vendor = null;
            ProductVendorsInformation productVendorsInformation = Items.FirstOrDefault(p => p.ProductId == productId);

            if (productVendorsInformation != null)
            {
                // If several entries are flagged IsManufacturer, the one earliest in the list
                // wins.
                ProductVendorInformation manufacturerInformation = productVendorsInformation.VendorInformation.FirstOrDefault(p => p.ProductVendor.IsManufacturer);
                if (manufacturerInformation != null)
                {
                    vendor = manufacturerInformation.Vendor;
                }
            }

            return vendor;
        }

        /// <summary>
        /// Same search as GetManufacturer, but returns the whole matching ProductVendorInformation
        /// record, with its ProductVendor link, instead of just the Vendor.
        /// </summary>
        public ProductVendorInformation GetManufacturerInformation(int productId)
        {
            ProductVendorInformation productVendorInformation = null;
            ProductVendorsInformation productVendorsInformation = Items.FirstOrDefault(p => p.ProductId == productId);

            if (productVendorsInformation != null)
            {
                productVendorInformation = productVendorsInformation.VendorInformation.FirstOrDefault(p => p.ProductVendor.IsManufacturer);
            }

            return productVendorInformation;
        }

        /// <summary>
        /// Always returns a new VendorCollection; it is empty when the product is missing or has no
        /// seller entries.
        /// </summary>
        public VendorCollection GetSellers(int productId)
        {
            VendorCollection vendors = new VendorCollection();
            ProductVendorsInformation productVendorsInformation = Items.FirstOrDefault(p => p.ProductId == productId);

            if (productVendorsInformation != null)
            {
                // Keeps list order and does not remove duplicates; an entry flagged as both seller
                // and manufacturer is included here too.
                foreach (Vendor vendor in productVendorsInformation.VendorInformation.Where(productVendorInformation => productVendorInformation.ProductVendor.IsSeller).Select(productVendorInformation => productVendorInformation.Vendor))
                {
                    vendors.Add(vendor);
                }
            }

            return vendors;
        }

        /// <summary>
        /// Returns the product's whole VendorInformation list unfiltered, or null when no entry has
        /// this product id.
        /// </summary>
        public ProductVendorInformationCollection GetVendors(int productId)
        {
            ProductVendorInformationCollection vendors = null;
            ProductVendorsInformation productVendorsInformation = Items.FirstOrDefault(p => p.ProductId == productId);

            if (productVendorsInformation != null)
            {
                vendors = productVendorsInformation.VendorInformation;
            }

            return vendors;
        }

    }
}
