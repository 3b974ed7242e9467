/*
 * Holds a product collection and three int-keyed dictionaries of specification, vendor and
 * category collections, plus a file path.
 */
using System;
using System.Collections.Generic;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.CompositeEntities
{
	[Serializable]
	public class RalnerenProductReportInformation
	{
		public ProductCollection ProductsCollection
		{
			get; set; }


		/// <summary>
		/// ProductsSpecsCollection
		/// </summary>
		public Dictionary<int, SpecificationCollection> ProductsSpecsCollection
		{
			get; set; }


		/// <summary>
		/// ProductsVendorCollection
		/// </summary>
		public Dictionary<int, VendorCollection> ProductsVendorCollection
		{
			get; set; }


		/// <summary>
		/// ProductsCategoryCollection
		/// </summary>
		public Dictionary<int, CategoryCollection> ProductsCategoryCollection
		{
			get; set; }

		/// <summary>
		/// FilePath
		/// </summary>
		public string FilePath
		{
			get; set; }


		/// <summary>
		/// RalnerenProductReportInformation
		/// </summary>
	    public RalnerenProductReportInformation()
	    {
	        // The constructor gives each collection an empty instance, so first reads never see
	        // null. FilePath is not set and starts null. All five properties have public setters,
	        // so any of them can later be replaced or set to null.
	        ProductsCollection = new ProductCollection();
            ProductsSpecsCollection = new Dictionary<int, SpecificationCollection>();
            ProductsVendorCollection = new Dictionary<int, VendorCollection>();
	        ProductsCategoryCollection = new Dictionary<int, CategoryCollection>();
	    }
	}
}
