/*
 * Declares storage for request-source records: individual IP addresses with a blocked status, IP
 * groups, and user agents. IP addresses can be read all at once, filtered by BlockedStatus, by
 * group or as ungrouped, or keyed by their IP string in a dictionary, and group listings return
 * per-group counts.
 */
using System.Transactions;
using MelraDex.Core.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using System.Collections.Generic;

namespace MelraDex.Core.Services
{
    public interface ISpiderService
    {
        IPAddressCollection GetIPAddressCollection(BlockedStatus blockedStatus);
        IPAddressCollection GetAllIPAddressCollection();
        RequestIPAddress GetIPAddress(int id);
        void DeleteIPAddressById(int id);
        void SaveIPAddress(RequestIPAddress ipAddress);

        UserAgent GetUserAgent(int id);
        void DeleteUserAgentById(int id);
        void SaveUserAgent(UserAgent userAgent);

        RequestIPGroup GetRequestIPGroup(int id);
        void DeleteRequestIPGroupById(int id);
        /// <summary>
        /// A group is saved together with a SpiderSettingCollection in one call.
        /// </summary>
        void SaveIPAddressGroup(RequestIPGroup requestIPGroup, SpiderSettingCollection settingCollection);

        /// <summary>
        /// Keyed by string, the same key type GetRequestIPAddress takes for a single lookup.
        /// </summary>
        Dictionary<string, RequestIPAddress> GetRequestIPAddresses();

        UserAgentCollection GetAllUserAgents();
        IPGroupCollection GetAllIPAddressGroups();
        IPAddressCollection GetIPAddressesByGroup(int groupId);
        /// <summary>
        /// Each paged listing comes in two forms, one taking sortBy and sortOrder strings and a
        /// WithPaging form without them; both put pageSize before pageIndex.
        /// </summary>
        IPAddressGroupCountCollection GetIPAddressesGroupCount(int pageSize, int pageIndex, string sortBy, string sortOrder);
        IPAddressGroupCountCollection GetIPAddressesGroupCountWithPaging(int pageSize, int pageIndex);
        IPAddressCollection GetIPAddressesUngrouped(int pageSize, int pageIndex, string sortBy, string sortOrder);
        IPAddressCollection GetIPAddressesUngroupedWithPaging(int pageSize, int pageIndex);
        IPAddressCollection GetIPCollectionByGroupWithPagingSorting(int groupId, int pageSize, int pageIndex, string sortBy, string sortOrder);
        IPAddressCollection GetIPCollectionByGroupWithPaging(int groupId, int pageSize, int pageIndex);
        RequestIPAddress GetRequestIPAddress(string ip);
    }

}
