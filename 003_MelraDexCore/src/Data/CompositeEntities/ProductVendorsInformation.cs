/*
 * Associates a product id with a collection of vendor information entries. The collection is
 * created with the object, has no setter and is filled in place.
 */
using System;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// ProductVendorsInformation
	/// </summary>
	[Serializable]
	public class ProductVendorsInformation
	{
		private ProductVendorInformationCollection _vendorInformation = new ProductVendorInformationCollection();

		/// <summary>
		/// ProductId
		/// </summary>
		public int ProductId
		{
			get; set; }

		/// <summary>
		/// VendorInformation
		/// </summary>
		public ProductVendorInformationCollection VendorInformation
		{
			get { return _vendorInformation; }
		}
	}
}
