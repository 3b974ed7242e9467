using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using System.Collections.Generic;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on PublicUserField types within the data access layer
	/// </summary>
	public interface IPublicUserFieldDao : IDao<PublicUserField>
	{
		/// <summary>
		/// Returns one PublicUserField
		/// </summary>		
		/// <param name="publicUserId">Specifies the public user to retrieve the field for</param>
		/// <param name="fieldId">Specifies the field to retrieve</param>
		/// <returns>PublicUserField</returns>
		PublicUserField GetPublicUserField(int publicUserId, int fieldId);

		/// <summary>
		/// Returns every field of one public user; GetPublicUserField returns a single one.
		/// </summary>
		PublicUserFieldCollection GetPublicUserFields(int publicUserId);
		
		/// <summary>
		/// Removes fields for a whole site; use DeletePublicUserFieldByPublicUserId to remove them
		/// for one user.
		/// </summary>
		void DeletePublicUserFields(int siteId);

		/// <summary>
		/// Limited to the fields of a single public user.
		/// </summary>
		void DeletePublicUserFieldByPublicUserId(int publicUserId);

        /// <summary>
        /// The user ids go in as one comma delimited string, and the fields come back grouped per
        /// int key.
        /// </summary>
        Dictionary<int, PublicUserFieldCollection> GetPublicUserFieldsOfUsers(string publicUserIds);
	}
}
