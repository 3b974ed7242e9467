using System;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// Composite object associating the core.PublicUserField entity with
	/// zero or many associated core.PublicUserFieldOption entities.
	///</summary>
	[Serializable]
	public class PublicUserFieldInformation
	{
	        /// <summary>
	        /// The option list is created eagerly, so UserFieldOptions is never null and a field
	        /// with no options yields an empty collection.
	        /// </summary>
	        private PublicUserFieldOptionCollection _publicUserFieldOptionCollection = new PublicUserFieldOptionCollection();

		#region Properties

		/// <summary>
		/// Gets or sets the core.PublicUserField entity property.
		///</summary>
		public PublicUserField UserField { get; set; }

		/// <summary>
		/// Gets the core.PublicUserFieldOptionCollection collection property.
		///</summary>
		public PublicUserFieldOptionCollection UserFieldOptions
		{
			// Read-only reference; options are added to this list, never swapped for another.
			get { return _publicUserFieldOptionCollection; }
		}

		#endregion

		#region Constructors

		public PublicUserFieldInformation()
		{
		}

		#endregion
	}
}
