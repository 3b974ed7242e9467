/*
 * Serializable list of RequestIPAddress entries that can also yield only those whose Enabled flag
 * is set, keeping list order.
 */
using System;
using System.Collections.Generic;

using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Collections;


namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class IPAddressCollection : EntityCollection<RequestIPAddress>
    {
        /// <summary>
        /// The filter is lazy: it reads Items during enumeration, so later changes to the list are
        /// seen.
        /// </summary>
        public IEnumerable<RequestIPAddress> GetEnabled()
        {
            foreach (RequestIPAddress ipRangeEntry in this.Items)
                if (ipRangeEntry.Enabled)
                    yield return ipRangeEntry;
        }
    }
}
