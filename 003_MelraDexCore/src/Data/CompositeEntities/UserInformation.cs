using System;

using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.CompositeEntities
{
    /// <summary>
    /// Composite object associating the core.User entity with
    /// zero or many associated core.UserRole entities.
    ///</summary>
    [Serializable]
    public class UserInformation
    {
		/// <summary>
		/// Both fields are readonly and set only by the constructor, so the user and role list
		/// cannot be swapped after construction.
		/// </summary>
		private readonly User _user;
		private readonly RoleInformationCollection _userRoles;

        #region Properties

        /// <summary>
        /// Gets the core.User entity property.
        ///</summary>
		public User User
		{
			get { return _user;}
		}

		/// <summary>
		/// Gets the core.RoleInformationCollection collection property.
		///</summary>
		public RoleInformationCollection Roles
		{
			get { return _userRoles;}
		}
        #endregion

	    #region Constructors

		/// <summary>
		/// The role list is stored as given, not copied. It must not be null, because
		/// HasAnySiteRole enumerates it without a check.
		/// </summary>
		public UserInformation( User user, RoleInformationCollection roles)
		{
			_user = user;
			_userRoles = roles;
		}
        #endregion

	    #region Methods

	    /// <summary>
	    /// Returns true when at least one role belongs to siteId; an empty role list gives false.
	    /// Each entry's UserRole must be non-null.
	    /// </summary>
	    public bool HasAnySiteRole(int siteId)
	    {
	        foreach(RoleInformation roleInfo in _userRoles)
	        {
	            // The first match ends the loop; the role type is not checked, only the site.
	            if(roleInfo.UserRole.SiteId == siteId)
	            {
	                return true;
	            }
	        }

	        return false;
	    }
        #endregion
    }
}
