using System;
using System.Configuration;

namespace MelraDex.Core.Caching
{
    /// <summary>
    /// Remote cache manager which handles remote cache removal.
    /// </summary>
    public class RemoteCacheManager
    {
        /// <summary>
        /// Gets the cache service proxy urls
        /// </summary>
        private string[] Urls
        {
            get
            {
                // Several servers can be given in this setting, separated by semicolons.
                string urlsString = ConfigurationManager.AppSettings["RemoteCacheServiceUrl"];
                if (String.IsNullOrEmpty(urlsString))
                {
                    // Without the setting, one default service URL is used.
                    urlsString = "http://public.platform.example/WebServices/CacheService.asmx";
                }
                // A trailing semicolon gives an empty entry, which is still used as a URL.
                return urlsString.Split(new []{';'});
            }
        }

        /// <summary>
        /// Clears the cache
        /// </summary>
        public void ClearCache()
        {
            // The calls are synchronous and run one after another; an exception stops the loop,
            // and later servers are not reached.
            foreach (string url in Urls)
            {
                // A new proxy is made for each URL, so no connection state is shared between
                // servers.
                var cacheServiceProxy = new CacheServiceProxy();
                cacheServiceProxy.Url = url;
                cacheServiceProxy.ClearCache();
            }
        }

        /// <summary>
        /// Clear site map builders
        /// </summary>
        /// <remarks>
        /// Site builder objects are stored in cache system, and they are removed explicitley with this method call.
        /// It just removes the builders and they are constructed again with new content by cache system when needed.
        /// No manual cache system interaction needed.
        /// </remarks>
        public void ClearSiteMapBuilders()
        {
            foreach (string url in Urls)
            {
                var cacheServiceProxy = new CacheServiceProxy();
                cacheServiceProxy.Url = url;
                cacheServiceProxy.ClearSiteMapBuilders();
            }
        }

        /// <summary>
        /// Clears the minifier output cache.
        /// </summary>
        public void ClearMinifierOutputCache()
        {
            foreach (string url in Urls)
            {
                var cacheServiceProxy = new CacheServiceProxy();
                cacheServiceProxy.Url = url;
                cacheServiceProxy.ClearMinifierOutputCache();
            }
        }

        /// <summary>
        /// Remove site map builder
        /// </summary>
        /// <remarks>
        /// Site builder objects are stored in cache system, and they are removed explicitley with this method call.
        /// It just removes the builders and they are constructed again with new content by cache system when needed.
        /// No manual cache system interaction needed.
        /// </remarks>
        /// <param name="siteId">Id of site for which we remove builder.</param>
        public void RemoveSiteMapBuilder(int siteId)
        {
            foreach (string url in Urls)
            {
                var cacheServiceProxy = new CacheServiceProxy();
                cacheServiceProxy.Url = url;
                cacheServiceProxy.RemoveSiteMapBuilder(siteId);
            }
        }

        /// <summary>
        /// Removes a specified cache key partition.
        /// </summary>
        /// <param name="key">Key of the partition</param>
        public void Remove(string key)
        {
            foreach (string url in Urls)
            {
                var cacheServiceProxy = new CacheServiceProxy();
                cacheServiceProxy.Url = url;
                // The key is typeName+partition, the same name the remote server uses as the cache
                // dependency and prefix key.
                cacheServiceProxy.Remove(key);
            }
        }
    }
}
