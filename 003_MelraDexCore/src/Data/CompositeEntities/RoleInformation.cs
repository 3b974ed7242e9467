using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// Composite object associating the core.UserRole entity with
	/// one associated core.Role entity.
	///</summary>
	[Serializable]
	public class RoleInformation
	{
		#region Properties

		/// <summary>
		/// Gets or sets the core.Role entity property.
		///</summary>
		public Role Role { get; set; }

		/// <summary>
		/// Gets or sets the core.UserRole entity property.
		///</summary>
		public UserRole UserRole { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Role and UserRole both start null; UserInformation.HasAnySiteRole reads UserRole, so it
		/// must be set before that call.
		/// </summary>
		public RoleInformation()
		{
		}

		#endregion

		#region Methods

		#endregion
	}
}
