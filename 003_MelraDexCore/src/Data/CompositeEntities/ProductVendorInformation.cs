using System;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// Composite object associating the core.ProductVendor entity with
	/// zero or many associated core.Vendor and core.ProductVendorPrice entities.
	///</summary>
	[Serializable]
	public class ProductVendorInformation
	{
	        /// <summary>
	        /// The price list is created eagerly, so PriceInformations is never null and starts
	        /// empty.
	        /// </summary>
	        private ProductVendorPriceInformationCollection _priceInformations = new ProductVendorPriceInformationCollection();

		#region Properties

		/// <summary>
		/// Gets or sets the core.Vendor entity property.
		///</summary>
		public Vendor Vendor { get; set; }

		/// <summary>
		/// Gets or sets the core.ProductVendor entity property.
		///</summary>
		public ProductVendor ProductVendor { get; set; }

		/// <summary>
		/// Gets the core.ProductVendorPriceInformationCollection collection property.
		///</summary>
		public ProductVendorPriceInformationCollection PriceInformations
		{
			// No setter is exposed, so prices are added to this one list.
			get { return _priceInformations; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Vendor and ProductVendor both start null and must be assigned by the caller.
		/// </summary>
		public ProductVendorInformation()
		{
		}

		#endregion
	}
}
