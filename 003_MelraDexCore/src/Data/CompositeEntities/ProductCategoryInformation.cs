using System;

using MelraDex.Core.Data.Collections.SettingCollections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// Composite object associating the core.ProductCategory entity with
	/// one associated core.Category entity.
	///</summary>
	[Serializable]
	public class ProductCategoryInformation
	{
		#region Properties

		/// <summary>
		/// Gets or sets the core.ProductCategory entity property.
		///</summary>
		public ProductCategory ProductCategory { get; set; }

		/// <summary>
		/// Gets or sets the core.Category entity property.
		///</summary>
		public Category Category { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Both properties start null and the constructor sets neither, so callers must assign
		/// ProductCategory and Category before reading them.
		/// </summary>
		public ProductCategoryInformation()
		{
		}

		#endregion

		#region Methods

		#endregion
	}
}
