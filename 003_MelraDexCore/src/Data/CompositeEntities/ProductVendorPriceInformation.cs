/*
 * Holds one vendor price, a currency template id, and separate collections of updated and deleted
 * locations. The two collections are created up front and have no setters, so they are filled in
 * place. CurrencyTemplateId is zero until a caller assigns it.
 */
using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// ProductVendorPriceInformation
	/// </summary>
	[Serializable]
	public class ProductVendorPriceInformation
	{
		private ContentLocationCollection _updatedLocations = new ContentLocationCollection();
		private ContentLocationCollection _deletedLocations = new ContentLocationCollection();

		/// <summary>
		/// Price
		/// </summary>
		public ProductVendorPrice Price
		{
			get; set; }

		/// <summary>
		/// UpdatedLocations
		/// </summary>
		public ContentLocationCollection UpdatedLocations
		{
			get { return _updatedLocations; }
		}

		/// <summary>
		/// DeletedLocations
		/// </summary>
		public ContentLocationCollection DeletedLocations
		{
			get { return _deletedLocations; }
		}

		/// <summary>
		/// CurrencyTemplateId
		/// </summary>
		public int CurrencyTemplateId
		{ get; set; }
	}
}
