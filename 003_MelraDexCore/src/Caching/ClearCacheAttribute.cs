using System;

namespace MelraDex.Core.Caching
{
    /// <summary>
    /// Static method cache attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class ClearCacheAttribute : Attribute
    {
        /// <summary>
        /// Clear all site cache or only this site's dao related cache?
        /// </summary>
        private bool _clearAllSiteCache;


        /// <summary>
        /// Get ClearAllSiteCache flag.
        /// </summary>
        public bool ClearAllSiteCache
        {
            // When true, every site's partition is cleared even if IgnoreCacheInterceptor is set,
            // and the handler chain is skipped.
            get { return _clearAllSiteCache; }
        }

        /// <summary>
        /// CacheAttribute
        /// </summary>
        /// <param name="allSites">Clear all site cache</param>
        public ClearCacheAttribute(bool allSites = false)
        {
            // Defaults to false, which sends the clear through ClearCacheChain for the current
            // context.
            _clearAllSiteCache = allSites;
        }

    }
}
