/*
 * Backs the ICache contract with one shared memcached client. Inserts use Set mode and overwrite
 * any existing entry, reads and removals go straight to the server, and Clear flushes the whole
 * cache.
 */
using System;
using System.Collections.Generic;

namespace MelraDex.Caching.Memcache
{

    public class MemcacheCache : ICache
    {
        /// <summary>
        /// Static, so every instance shares this one client and its connections.
        /// </summary>
        private static Enyim.Caching.MemcachedClient memcachedClient = new Enyim.Caching.MemcachedClient();

        public void InsertItem(string key, object value, string dependencyKey)
        {

            memcachedClient.Store(Enyim.Caching.Memcached.StoreMode.Set, key, value);
        }

        public void InsertItem(string key, object value, DateTime expireAt)
        {
            // expireAt is an absolute time after which memcached drops the entry.
            memcachedClient.Store(Enyim.Caching.Memcached.StoreMode.Set, key, value, expireAt);
        }

        public object RemoveItem(string key)
        {
            // The value is read before the removal so the caller still gets what was stored.
            object val = memcachedClient.Get(key);
            memcachedClient.Remove(key);
            return val;
        }

        public object GetItem(string key)
        {
            return memcachedClient.Get(key);
        }

        public void Clear()
        {
            memcachedClient.FlushAll();
        }

        public System.Collections.Specialized.NameValueCollection Stats()
        {
            memcachedClient.Stats();
            throw new NotImplementedException();
        }
    }
}
