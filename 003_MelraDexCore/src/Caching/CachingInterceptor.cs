using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Reflection;
using System.Text;

using MelraDex.Caching;
using MelraDex.Core.Interception;
using MelraDex.Core.Services;

namespace MelraDex.Core.Caching
{
    /// <summary>
    /// Caching Interceptor Class
    /// </summary>
    public class CachingInterceptor : IInterceptor
    {
        /// <summary>
        /// Db null value.
        /// </summary>
        private const string DbNullValue = "DBNull";

        /// <summary>
        /// Preprocess Method
        /// </summary>
        /// <param name="invocation">Method invocation</param>
        public void Preprocess(MethodInvocation invocation)
        {
            // Only get Methods with Return types, and not NoCache
            if (invocation.Method.ReturnType != typeof(void) &&
                Configuration.EnableCaching &&
                !invocation.Method.IsDefined(typeof(NoCacheAttribute), false))
            {
                // Looks up the current generation prefix for this type and partition, creating one
                // if none exists, so entries from before the last clear are never read.
                string keyPrefix = GetKeyPrefix(invocation.ImplementingType.Name, CacheContext.CachePartitionKey);

                // Check if there is any caching on key and returns value
                string cacheKey = keyPrefix + GenerateKey(invocation);
                // A miss and a cached null cannot be told apart from the return value, so nulls
                // are stored under a sentinel string.
                object returnValue = Cache.Instance.GetItem(cacheKey);

                if (returnValue != null)
                {
                    // A method that really returns the string "DBNull" will come back as null on a
                    // cache hit.
                    if (returnValue is string && returnValue.ToString() == DbNullValue)
                    {
                        invocation.ReturnValue = null;
                    }
                    else
                    {
                        invocation.ReturnValue = returnValue;
                    }

                    // Stops the real call; PostProcess then sees MethodCalled false and does not
                    // cache the value again.
                    invocation.Proceed = false;
                }
            }
        }

        /// <summary>
        /// Operation after perfoming query
        /// </summary>
        /// <param name="invocation">Method invocation</param>
        public void PostProcess(MethodInvocation invocation)
        {
            // The simple type name is the partition name, so DAO classes with the same name in
            // different namespaces share cache entries.
            string implementingTypeName = invocation.ImplementingType.Name;

            // Determine if Method signfies a write operation
            // Need to move outside the MethodCalled condition because MethodCalled can be false but still we need to clear cache
            if (invocation.Method.IsDefined(typeof(ClearCacheAttribute), false))
            {
                // AllowMultiple is false, so there is exactly one attribute at index zero.
                ClearCacheAttribute attribute = (ClearCacheAttribute)invocation.Method.GetCustomAttributes(typeof(ClearCacheAttribute), false)[0];
                if (attribute.ClearAllSiteCache)
                {
                    var siteService = ServiceFactory.CreateService<SiteService>();
                    // Runs once per site returned by SiteService; that call may itself pass
                    // through the interceptor.
                    foreach (var site in siteService.GetSiteList())
                    {
                        // NOTE: Don't respect CacheContext.IgnoreCacheInterceptor when clearing all site cache!
                        ClearCache(implementingTypeName, site.Id.ToString(CultureInfo.InvariantCulture));
                    }
                }
                else if (!CacheContext.IgnoreCacheInterceptor)
                {
                    // The first handler that returns true ends the chain; DefaultCacheHandler
                    // comes last and always returns true.
                    ClearCacheChain.ClearCache(implementingTypeName, invocation);
                }
                
            }

            // Only get Methods with Return types, and not NoCache, atribute
            if (invocation.Method.ReturnType != typeof(void) &&
                invocation.MethodCalled &&
                Configuration.EnableCaching &&
                !invocation.Method.IsDefined(typeof(NoCacheAttribute), false))
            {
                // Cache reaults of Read operations
                string cacheKey = GetKeyPrefix(implementingTypeName, CacheContext.CachePartitionKey) + GenerateKey(invocation);
                // The key is built only after the call, so out parameters do not affect it but ref
                // parameters may carry their changed values.
                object returnValue = invocation.ReturnValue;

                if (returnValue == null)
                {
                    returnValue = DbNullValue;
                }

                // Determine any attributes defining cache controls,
                // e.g. Cache age
                if (!invocation.Method.IsDefined(typeof(CacheTimeOutAttribute), false))
                {
                    // Expire at end of context
                    string cacheDependencyName = implementingTypeName + CacheContext.CachePartitionKey;
                    // The dependency name equals the prefix key typeName+partition, so removing
                    // that key on a server also expires these entries.
                    Cache.Instance.InsertItem(cacheKey, returnValue, cacheDependencyName);
                }
                else
                {
                    // Expire using custom timeout
                    CacheTimeOutAttribute attribute = (CacheTimeOutAttribute)invocation.Method.GetCustomAttributes(typeof(CacheTimeOutAttribute), false)[0];
                    // TimeOut is in minutes and counted from local time. Entries with a timeout
                    // are not tied to the prefix key, so they stay until they expire; for example,
                    // 30 gives Now + 30 minutes.
                    DateTime absoluteExpiry = DateTime.Now.AddMinutes(attribute.TimeOut);
                    Cache.Instance.InsertItem(cacheKey, returnValue, absoluteExpiry);
                }
            }
        }

        /// <summary>
        /// Clear the cache based on type name
        /// </summary>
        /// <param name="typeName">Type name</param>
        public static void ClearCache(string typeName)
        {
            // get the cache prefix for this type and set to empty
            ClearCache(typeName, CacheContext.CachePartitionKey);
        }

        /// <summary>
        /// Clear the cache based on type
        /// </summary>
        /// <param name="typeName">Type Name</param>
        /// <param name="cachePartitionKey">Cache paritition key</param>
        public static void ClearCache(string typeName, string cachePartitionKey)
        {
            // Get all types dependent on specified type
            StringCollection dependentTypes = CacheDependency.GetDependentTypes(typeName);

            // The remote step below still runs when local caching is off.
            if (Configuration.EnableCaching)
            {
                // Init this type and its dependent types in current context cache
                InitKeyPrefix(typeName, dependentTypes, cachePartitionKey);
                // Init also without context so that we dont have to restart the server when switching between backend frontend for the same site id
                InitKeyPrefix(typeName, dependentTypes, string.Empty);
            }

            // Check clear remote cache configuration value
            if (Configuration.ClearRemoteCache)
            {
                // Remove current dao partition
                var cacheManager = new RemoteCacheManager();
                // Removes the partitioned key and the unpartitioned key, matching the two local
                // prefix resets above.
                cacheManager.Remove(typeName + cachePartitionKey);
                // One web service call per key per URL, so each dependent type adds two calls per
                // configured server.
                cacheManager.Remove(typeName);

                // Remove dependent daos partitions also
                foreach (string dependentTypeName in dependentTypes)
                {
                    // An exception from any server stops the loop, and the remaining keys are not
                    // removed.
                    cacheManager.Remove(dependentTypeName + cachePartitionKey);
                    cacheManager.Remove(dependentTypeName);
                }
            }
        }

        /// <summary>
        /// Gets the key value prefix for a given type
        /// </summary>
        /// <param name="typeName">Type name</param>
        /// <param name="cachePartitionKey">Cache partition key</param>
        /// <returns>Key value prefix</returns>
        private static string GetKeyPrefix(string typeName, string cachePartitionKey)
        {
            // The key typeName+partition holds the current prefix; for "ArticleDao" and partition
            // "7" the key is "ArticleDao7".
            object keyPrefix = Cache.Instance.GetItem(typeName + cachePartitionKey);
            if (keyPrefix == null)
            {
                // Two threads that miss at the same time may each create a prefix; the last one
                // written wins, and entries under the other prefix become unreachable.
                keyPrefix = InitKeyPrefix(typeName, cachePartitionKey);
            }

            // Any value stored under this key is assumed to be a string.
            return (string)keyPrefix;
        }

        /// <summary>
        /// Generates a key string from method invocation.
        /// </summary>
        /// <param name="invocation">Method invocation</param>
        /// <returns>String key</returns>
        private static string GenerateKey(MethodInvocation invocation)
        {
            // The key is the method name, then each parameter name and value. For
            // GetArticle(articleId: 5) it is "GetArticlearticleId5".
            var keyBuilder = new StringBuilder();
            keyBuilder.Append(invocation.Method.Name);

            foreach (ParameterInfo parameter in invocation.Method.GetParameters())
            {
                // Out parameter is not used to generate key.
                if (!parameter.IsOut)
                {
                    keyBuilder.Append(parameter.Name);
                    // A null argument is written as "Null", so it gives the same key as the string
                    // "Null".
                    if (invocation.Parameters[parameter.Position] == null)
                    {
                        keyBuilder.Append("Null");
                    }
                    else
                    {
                        // Uses ToString with spaces removed, so arguments that differ only in
                        // spaces share a key, and types without their own ToString give only their
                        // type name.
                        keyBuilder.Append(invocation.Parameters[parameter.Position].ToString().Replace(" ", string.Empty));
                    }
                }
            }

            return keyBuilder.ToString();
        }

        /// <summary>
        /// Inits a new key prefix for a type. key prefix is standard key + pation key + ticks.
        /// </summary>
        /// <param name="typeName">Type name</param>
        /// <param name="cachePartitionKey">Type partition key</param>
        /// <returns>String key</returns>
        private static string InitKeyPrefix(string typeName, string cachePartitionKey)
        {
            // Adding the current ticks gives a new generation. For example, "ArticleDao" + "7" +
            // ticks gives "ArticleDao7638000000000000000", and old entries with the previous
            // prefix are no longer found.
            string keyPrefix = typeName + cachePartitionKey + DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture);
            // Stored with an empty dependency name, so the prefix has no dependency of its own.
            Cache.Instance.InsertItem(typeName + cachePartitionKey, keyPrefix, string.Empty);
            return keyPrefix;
        }

        /// <summary>
        /// Inits the key prefix for type and its dependent types.
        /// </summary>
        /// <param name="typeName">Type name</param>
        /// <param name="cachePartitionKey">Type partition key</param>
        /// <param name="dependentTypeNames">The dependent type names</param>
        private static void InitKeyPrefix(string typeName, StringCollection dependentTypeNames, string cachePartitionKey)
        {
            // The type comes first, then each dependent type; all of them get new generations in
            // the same partition.
            InitKeyPrefix(typeName, cachePartitionKey);
            foreach (string dependentTypeName in dependentTypeNames)
            {
                // Only direct dependents are renewed; dependents of dependents are not followed.
                InitKeyPrefix(dependentTypeName, cachePartitionKey);
            }
        }
    }
}
