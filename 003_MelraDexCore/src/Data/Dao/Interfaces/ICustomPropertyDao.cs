/*
 * Data access for custom properties: the generic IDao operations, plus listing and deleting by
 * site and a lookup by an explicit id list.
 */
using System;
using System.Collections.Generic;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface ICustomPropertyDao : IDao<Entities.CustomProperty>
    {
        [ClearCache(false)]
        void DeleteCustomProperty(int siteId);

        CustomPropertyCollection GetCustomPropertyCollection(int siteId);

        /// <summary>
        /// Only this id-list overload is marked NoCache; the per-site overload above has no caching
        /// attribute.
        /// </summary>
        [NoCache]
        CustomPropertyCollection GetCustomPropertyCollection(List<Int32> customPropertyIdList);
    }
}
