using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using System.Collections.Generic;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on PublicUserFieldOption types within the data access layer
	/// </summary>
	public interface IPublicUserFieldOptionDao : IDao<PublicUserFieldOption>
	{
		/// <summary>
		/// The parameter is a public user field id, not a site id.
		/// </summary>
		void DeletePublicUserFieldOption(int publicUserFieldId);

		/// <summary>
		/// Returns the options that belong to one public user field.
		/// </summary>
		PublicUserFieldOptionCollection GetPublicUserFieldOptions(int publicUserFieldId);
		
		/// <summary>
		/// Site-wide delete, the widest of the three option deletes.
		/// </summary>
		void DeletePublicUserFieldOptions(int siteId);
		
		/// <summary>
		/// Limited to the options of one public user.
		/// </summary>
		void DeletePublicUserFieldOptionsByPublicUserId(int publicUserId);
        /// <summary>
        /// The field ids go in as one comma delimited string, and the options come back grouped per
        /// int key.
        /// </summary>
        Dictionary<int, PublicUserFieldOptionCollection> GetPublicUserFieldOptionsOfUserFields(string publicUserFieldIds);
	}
}
