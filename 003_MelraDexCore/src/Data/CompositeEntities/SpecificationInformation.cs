using System;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// Composite object associating the core.Specification entity with
	/// its associated core.SpecificationType and core.CategorySpecificationType entities.
	///</summary>
	[Serializable]
	public class SpecificationInformation
	{
		#region Properties

		/// <summary>
		/// Gets or sets the core.Specification entity property.
		///</summary>
		public Specification Specification { get; set; }

		/// <summary>
		/// Gets or sets the core.SpecificationType entity property.
		///</summary>
		public SpecificationType SpecificationType { get; set; }

		/// <summary>
		/// This starts null like Specification and SpecificationType, and each is assigned on its
		/// own.
		/// </summary>
		public CategorySpecificationType CategorySpecificationType { get; set; }
		#endregion

		#region Constructors

		public SpecificationInformation()
		{
		}

		#endregion
	}
}
