using System;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// Composite object associating the core.UploadProduct entity with
	/// zero or many associated core.UploadedProductSpecification entities AND
	/// zero or many associated core.UploadedProductCategory entities.
	///</summary>
	[Serializable]
	public class UploadedProductInformation
	{
	    /// <summary>
	    /// Both lists are created eagerly, so an uploaded product with no categories or
	    /// specifications exposes empty collections, not null.
	    /// </summary>
	    private UploadedProductCategoryCollection _uploadedProductCategoryCollection = new UploadedProductCategoryCollection();
		private UploadedProductSpecificationCollection _uploadedProductSpecificationCollection = new UploadedProductSpecificationCollection();

		#region Properties

		/// <summary>
		/// Gets or sets the core.UploadProduct entity property.
		///</summary>
		public UploadProduct UploadProduct { get; set; }

		/// <summary>
		/// Gets the core.UploadedProductCategoryCollection collection property.
		///</summary>
		public UploadedProductCategoryCollection UploadedProductCategories
		{
			// Read-only reference; categories are added to this list in place.
			get { return _uploadedProductCategoryCollection; }
		}

		/// <summary>
		/// Gets the core.UploadedProductSpecificationCollection collection property.
		///</summary>
		public UploadedProductSpecificationCollection Specifications
		{
			// Read-only reference; specifications are added to this list in place.
			get { return _uploadedProductSpecificationCollection; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Only UploadProduct starts null.
		/// </summary>
		public UploadedProductInformation()
		{
		}

		#endregion

		#region Methods

		#endregion
	}
}
