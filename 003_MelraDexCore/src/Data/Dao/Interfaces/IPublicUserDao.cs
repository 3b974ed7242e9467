/*
 * Declares PublicUser data access beyond the IDao<PublicUser> base: site-scoped lookups and
 * deletion, paged user queries, email opt-outs, and campaign recipient queries driven by a
 * CampaignSegmentInformation.
 */
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Caching;
using System;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on PublicUser types within the data access layer
	/// </summary>
	public interface IPublicUserDao : IDao<PublicUser>
	{
		void DeletePublicUsers(int siteId);
		
		/// <summary>
		/// Return all PublicUsers for a specific Site
		/// </summary>		
		/// <returns>PublicUserCollection</returns>
		PublicUserCollection GetPublicUsers(int siteId, int startIndex, int endIndex);

		PublicUser GetPublicUser(int siteId, string email);

		PublicUserCollection GetModifiedPublicUsers(int siteId, DateTime modifiedSince, int startIndex, int endIndex);

		/// <summary>
		/// Pages by pageSize and pageIndex, not by the start and end row indexes most other queries
		/// here take.
		/// </summary>
		PublicUserCollection GetPublicUserByBulkEmailTypeIdSiteId(int bulkEmailTypeId, int siteId, int pageSize, int pageIndex);

		void OptOutPublicUser(string email);

		void UnsubscribeSoftBouncedSubscribers(int optoutLimit);

		/// <summary>
		/// Takes its emails as one string, where OptOutPublicUser above takes a single email.
		/// </summary>
		void OptOutPublicUsers(string emails);

		/// <summary>
		/// Public User Segmentation
		/// </summary>
		PublicUserCollection GetPublicUserForDateRangeBySiteIdPageSizePageIndex(int siteId, int pageSize, int pageIndex, int numberOfDays);

        /// <summary>
        /// Takes the same arguments as the count method below, so rows and their count come from
        /// one segment and range.
        /// </summary>
        PublicUserCollection GetCampaignRecipientsForExcelDownload(CampaignSegmentInformation campaignSegmentInformation, int startIndex, int endIndex);

        PublicUserCollection GetPublicUsersWithPaging(int siteId, int startIndex, int endIndex, string email);
		/// <summary>
		/// Has no siteId or paging arguments, unlike GetPublicUser and GetPublicUsersWithPaging.
		/// </summary>
		PublicUserCollection GetPublicUsersByEmail(string email);

        int GetCampaingRecepientsCountForExcelDownload(CampaignSegmentInformation campaignSegmentInformation, int startIndex, int endIndex);
        
	}
}
