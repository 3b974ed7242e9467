/*
 * Pairs a product URL record and its Url with two location collections, one for modified and one
 * for deleted locations. Both are created with the object and exposed only through getters, so
 * callers add to them in place and no code here leaves them null.
 */
using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// ProductUrlInformation
	/// </summary>
	[Serializable]
	public class ProductUrlInformation
	{
		private ContentLocationCollection _modifiedLocations = new ContentLocationCollection();
		private ContentLocationCollection _deletedLocations = new ContentLocationCollection();

		/// <summary>
		/// ProductUrl
		/// </summary>
		public ProductUrl ProductUrl
		{
			get; set; }

		/// <summary>
		/// Url
		/// </summary>
		public Url Url
		{
			get; set; }

		/// <summary>
		/// ModifiedLocations
		/// </summary>
		public ContentLocationCollection ModifiedLocations
		{
			get { return _modifiedLocations; }
		}

		/// <summary>
		/// DeletedLocations
		/// </summary>
		public ContentLocationCollection DeletedLocations
		{
			get { return _deletedLocations; }
		}
	}
}
