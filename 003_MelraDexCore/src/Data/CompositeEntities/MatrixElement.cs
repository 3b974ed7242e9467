using System;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// Composite object associating the Product entity with
	/// zero or many associated SpecificationInformation entities.
	///</summary>
	[Serializable]
	public class MatrixElement
	{
	    /// <summary>
	    /// The specification list is created at construction, so ProductSpecificationEntries is
	    /// never null.
	    /// </summary>
	    private SpecificationInformationCollection _productSpecificationInformationCollection = new SpecificationInformationCollection();

		#region Properties

		/// <summary>
		/// Gets or sets the Product entity property.
		///</summary>
		public Product Product { get; set; }

		/// <summary>
		/// Gets the SpecificationInformationCollection collection property.
		///</summary>
		public SpecificationInformationCollection ProductSpecificationEntries
		{
			get { return _productSpecificationInformationCollection; }
		}

	    /// <summary>
	    /// Rank defaults to 0 and is not derived from the product or its specifications.
	    /// </summary>
	    public int Rank { get; set; }

        #endregion

		#region Constructors

		/// <summary>
		/// Product starts null and Rank starts at 0 until assigned.
		/// </summary>
		public MatrixElement()
		{
		}

		#endregion
	}
}
