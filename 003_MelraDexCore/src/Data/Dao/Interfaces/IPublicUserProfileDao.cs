using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Caching;
using System.Collections.Generic;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on PublicUserProfile types within the data access layer
	/// </summary>
	public interface IPublicUserProfileDao : IDao<PublicUserProfile>
	{
		/// <summary>
		/// Marked NoCache so a profile read always bypasses the cache layer.
		/// </summary>
		[NoCache]
		PublicUserProfile GetProfile(int userId);
		/// <summary>
		/// Marked ClearCache(false) on a site-wide delete.
		/// </summary>
		[ClearCache(false)]
		void DeletePublicUserProfiles(int siteId);
		/// <summary>
		/// Carries the same ClearCache(false) attribute as the site-wide delete.
		/// </summary>
		[ClearCache(false)]
		void DeletePublicUserProfileByPublicUserId(int publicUserId);

		#region PublicUserProfileInformation
		
		/// <summary>
		/// Marked NoCache; paged by page size and page index.
		/// </summary>
		[NoCache]
		PublicUserProfileInformationCollection GetPublicUserProfileInformationByBulkEmailTypeIdSiteId(int bulkEmailTypeId, int siteId, int pageSize, int pageIndex);

		/// <summary>
		/// Marked NoCache and paged by page size and page index, like the read above.
		/// </summary>
		[NoCache]
		PublicUserProfileInformationCollection GetPublicUserProfileInformationBySiteId(int siteId, int pageSize, int pageIndex);
		#endregion
	
        /// <summary>
        /// This will return the PublicUserProfiles of the given public users, keyed by public user id
        /// </summary>
        /// <param name="publicUserIds">Comma delimited PublicUserIds.</param>
        /// <returns>Dictionary of PublicUser Profile entities</returns>
        Dictionary<int,PublicUserProfile> GetPublicUserProfiles (string publicUserIds);
	}
}
