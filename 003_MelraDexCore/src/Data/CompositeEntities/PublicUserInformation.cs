using System;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// Composite object associating the core.PublicUser entity with
	/// zero or many associated core.PublicUserField entities.
	///</summary>
	[Serializable]
	public class PublicUserInformation
	{
	        /// <summary>
	        /// The field list is created at construction, so Fields is never null even before any
	        /// field is loaded.
	        /// </summary>
	        private PublicUserFieldInformationCollection _publicUserFieldInformationCollection = new PublicUserFieldInformationCollection();

		#region Properties

		/// <summary>
		/// Gets or sets the core.PublicUserLogin entity property.
		///</summary>
		public PublicUserLogin Login { get; set; }

		/// <summary>
		/// Gets or sets the core.PublicUserProfile entity property.
		///</summary>
		public PublicUserProfile Profile { get; set; }

		/// <summary>
		/// Gets or sets the core.PublicUserNickname entity property.
		///</summary>
		public PublicUserNickname Nickname { get; set; }

		/// <summary>
		/// Gets the core.PublicUserFieldInformationCollection collection property.
		///</summary>
		public PublicUserFieldInformationCollection Fields
		{
			// No setter is exposed, so callers fill this list in place.
			get { return _publicUserFieldInformationCollection; }
		}

		/// <summary>
		/// User starts null like Login, Profile and Nickname; each part is assigned on its own.
		/// </summary>
		public PublicUser User { get; set; }
		#endregion

		#region Constructors

		public PublicUserInformation()
		{
		}


		#endregion
	}
}
