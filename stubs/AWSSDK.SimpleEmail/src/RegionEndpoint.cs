// Stand-in for AWSSDK.SimpleEmail (Amazon SES, a hosted service that can't be had): the region an
// SES client is bound to, written from this project's calls. See README, "stubs/".
using System;
using System.Collections.Generic;

namespace Amazon
{
    /// <summary>
    /// An AWS region, named by its system name (e.g. "us-east-1"). The stand-in sends through the
    /// local mail settings, so the region is only recorded.
    /// </summary>
    public class RegionEndpoint
    {
        private static readonly Dictionary<string, RegionEndpoint> Regions = new Dictionary<string, RegionEndpoint>(StringComparer.Ordinal);

        private RegionEndpoint(string systemName)
        {
            SystemName = systemName;
        }

        public string SystemName { get; private set; }

        /// <summary>
        /// The region with the given system name; the same object for the same name.
        /// </summary>
        public static RegionEndpoint GetBySystemName(string systemName)
        {
            if (string.IsNullOrEmpty(systemName))
            {
                throw new ArgumentNullException("systemName");
            }

            lock (Regions)
            {
                RegionEndpoint region;
                if (!Regions.TryGetValue(systemName, out region))
                {
                    region = new RegionEndpoint(systemName);
                    Regions.Add(systemName, region);
                }

                return region;
            }
        }

        public override string ToString()
        {
            return SystemName;
        }
    }
}
