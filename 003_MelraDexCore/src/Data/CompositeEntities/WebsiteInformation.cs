using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// Composite object associating the core.Website entity with
	/// one associated core.ContactWebsite, core.Url entity.
	///</summary>
	[Serializable]
	public class WebsiteInformation
	{
		#region Properties

		/// <summary>
		/// Gets or sets the core.Website entity property.
		///</summary>
		public Website Website { get; set; }

		/// <summary>
		/// Gets or sets the core.ContactWebsite entity property.
		///</summary>
		public ContactWebsite ContactWebsite { get; set; }

		/// <summary>
		/// Gets or sets the core.Url entity property.
		///</summary>
		public Url Url { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Website, ContactWebsite and Url all start null; each one is assigned separately.
		/// </summary>
		public WebsiteInformation()
		{
		}

		#endregion

		#region Methods

		#endregion
	}
}
