using System.Collections.Generic;

using MelraDex.Core.Caching;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Caching
{
    /// <summary>
    /// Caching chain class
    /// </summary>
    public sealed class ClearCacheChain
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private ClearCacheChain()
        {
        }

        /// <summary>
        /// Clear cache
        /// </summary>
        /// <param name="typeName">Class name</param>
        /// <param name="invocation">Method invocation</param>
        public static void ClearCache(string typeName, MethodInvocation invocation)
        {
            // Handlers run in list order; the first one to return true ends the chain.
            foreach (CacheHandler handler in GetHandlers(typeName, invocation))
            {
                // A handler may clear entries and still return false, and then later handlers
                // clear again.
                if (handler.Handle())
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Get handlers
        /// </summary>
        /// <param name="typeName">Type name</param>
        /// <param name="invocation">Method invocation</param>
        /// <returns>List of handler</returns>
        private static List<CacheHandler> GetHandlers(string typeName, MethodInvocation invocation)
        {
            // The order matters: the specific handlers come before DefaultCacheHandler, which
            // always handles the call, so any handler listed after it would never run.
            return new List<CacheHandler>
                       {
                           new ContentAssociationCacheHandler(typeName, invocation),
                           new ArticleCacheHandler(typeName, invocation),
                           new FixedUrlSettingCacheHandler(typeName, invocation),
                           new DefaultCacheHandler(typeName, invocation),
                       };
        }
    }
}
