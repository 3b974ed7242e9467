using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// SiteSearchInformation
	/// </summary>
	[Serializable]
	public class SiteSearchInformation
	{
		/// <summary>
		/// Created with the instance and has no setter, so it is never null; every other member
		/// starts as null, 0 or false.
		/// </summary>
		private ArticleTypeCollection _articleTypes= new ArticleTypeCollection();


		/// <summary>
		/// Index
		/// </summary>
		public string Index
		{
			get; set; }



		/// <summary>
		/// SearchText
		/// </summary>
		public string SearchText
		{
			get; set; }

		/// <summary>
		/// ArticleTypes
		/// </summary>
		public ArticleTypeCollection ArticleTypes
		{
			get { return _articleTypes; }
		}

		/// <summary>
		/// Country
		/// </summary>
		public Country Country
		{
			get; set; }


		/// <summary>
		/// Size
		/// </summary>
		public int Size
		{
			get; set; }


		/// <summary>
		/// SortBy
		/// </summary>
		public string SortBy
		{
			get; set; }


		/// <summary>
		/// VendorIds
		/// </summary>
		public string VendorIds
		{
			// A single string rather than a list; the format is up to whoever reads it.
			get; set; }


		/// <summary>
		/// CategoryIds
		/// </summary>
		public string CategoryIds
		{
			get; set; }

		/// <summary>
		/// RetrieveVendorsData
		/// </summary>
		public bool RetrieveVendorsData
		{ get; set; }

		/// <summary>
		/// SpecTypeId
		/// </summary>
		public int? SpecTypeId
		{
			// Null when no value is supplied.
			get;
			set;
		}
	}
}
