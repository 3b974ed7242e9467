using System;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// Composite object associating the core.Product entity with
	/// zero or many associated core.ProductSpecification entities.
	///</summary>
	[Serializable]
	public class ProductInformation
	{
	        /// <summary>
	        /// The collection is created at construction, so Specifications is never null and an
	        /// instance with no specifications holds an empty list.
	        /// </summary>
	        private SpecificationInformationCollection _specificationInformationCollection = new SpecificationInformationCollection();

		#region Properties

		/// <summary>
		/// Gets or sets the core.Product entity property.
		///</summary>
		public Product Product { get; set; }

		/// <summary>
		/// Gets the core.SpecificationInformationCollection collection property.
		///</summary>
		public SpecificationInformationCollection Specifications
		{
			// There is no setter, so callers add to this one list instead of replacing it.
			get { return _specificationInformationCollection; }
		}

		#endregion

		#region Constructors

		public ProductInformation()
		{
		}

		#endregion
	}
}
