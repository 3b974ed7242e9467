using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using System.Collections.Generic;
using System;

namespace MelraDex.Core.Data.Dao.Interfaces
{

	/// <summary>
	/// Reads and writes request IP address records, grouped and filtered by blocked status.
	/// </summary>
	public interface IRequestIPAddressDao:IDao<RequestIPAddress>
	{
		/// <summary>
		/// Returns the addresses that have the given blocked status.
		/// </summary>
		IPAddressCollection GetIPCollectionByType(BlockedStatus blockedStatus);
		
		/// <summary>
		/// Returns every address in one IP group, with no paging.
		/// </summary>
		IPAddressCollection GetIPCollectionByGroup(int groupId);

        /// <summary>
        /// This method returns a dictionary of key: IP address and Vlaue: IP entity
        /// </summary>
        /// <returns></returns>
        Dictionary<string, RequestIPAddress> GetRequestIPAddresses();

        /// <summary>
        /// This will return all the ip addresses in the database
        /// </summary>
        /// <returns></returns>
        IPAddressCollection GetAllIPAddresses();

        /// <summary>
        /// This will return all the ip that are not part of the RequestIPGroup
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="sortBy"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        IPAddressCollection GetIPCollectionUngrouped(int pageSize, int pageIndex, string sortBy, string sortOrder);

        /// <summary>
        /// Adds sorting to the group paging; sortBy and sortOrder are plain strings.
        /// </summary>
        IPAddressCollection GetIPCollectionByGroupWithPagingSorting(int groupId, int pageSize, int pageIndex, string sortBy, string sortOrder);

        /// <summary>
        /// This method will return the IP collection assigned to a particular IP group
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        IPAddressCollection GetIPCollectionByGroupWithPaging(int groupId, int pageSize, int pageIndex);

        /// <summary>
        /// This method will return IP entity objects that are not  part of the RequestIPGroup. The returned objects has paging support and the pageSize is internally configurable.
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        IPAddressCollection GetIPCollectionUngroupedWithPaging(int pageSize, int pageIndex);

        /// <summary>
        /// Finds a single record by its address text.
        /// </summary>
        RequestIPAddress GetRequestIPAddress(string ip);

        /// <summary>
        /// Note that pageIndex comes before pageSize here, the reverse of the other paged methods
        /// in this interface. The address is given both as text and as a numeric long, and a null
        /// start or end date leaves that bound open.
        /// </summary>
        IPAddressCollection GetIPCollectionByStatusDateGroupWithPaging(BlockedStatus blockedStatus, int ipGroupId, DateTime? startDate, DateTime? endDate,
                                                                    int pageIndex, int pageSize, string ipAddress, long ipNumeric);
	}
}
