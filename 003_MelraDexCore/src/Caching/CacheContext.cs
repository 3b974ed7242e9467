using System.Web;

namespace MelraDex.Core.Caching
{
    /// <summary>
    /// Cache context which can be used for moving between backend and frontend in same http session.
    /// </summary>
    public class CacheContext
    {
        /// <summary>
        /// Key for cache context in HttpContext items
        /// </summary>
        private const string CacheContextKey = "CacheContext";

        /// <summary>
        /// Cache context partition key
        /// </summary>
        private string _cachePartitionKey;

        /// <summary>
        /// Create cache context
        /// </summary>
        /// <param name="cachePartitionKey">Cache partition key</param>
        public static void Create(string cachePartitionKey)
        {
            // The context is stored per request in HttpContext.Items, so it lasts only for the
            // current request.
            var cacheContext = new CacheContext();
            cacheContext._cachePartitionKey = cachePartitionKey;
            // HttpContext.Current must not be null here, so this can only be called inside a web
            // request.
            HttpContext.Current.Items[CacheContextKey] = cacheContext;
        }

        /// <summary>
        /// Current cache context
        /// </summary>
        public static CacheContext Current
        {
            get
            {
                // Outside a web request, or before Create has run, this stays null.
                CacheContext cacheContext = null;
                if (HttpContext.Current != null)
                {
                    cacheContext = HttpContext.Current.Items[CacheContextKey] as CacheContext;
                }

                return cacheContext;
            }
        }

        /// <summary>
        /// Cache context partition key
        /// </summary>
        public static string CachePartitionKey
        {
            get
            {
                // Defaults to an empty string, so code without a context reads and writes the
                // unpartitioned keys.
                string cachePartitionKey = string.Empty;
                if (Current != null)
                {
                    cachePartitionKey = Current._cachePartitionKey;
                }

                return cachePartitionKey;
            }
        }

        /// <summary>
        /// Caching interceptor set to ignore
        /// </summary>
        public static bool IgnoreCacheInterceptor
        {
            // A static property shared by all requests and threads in the process, not kept per
            // request.
            get;
            set;
        }

    }
}
