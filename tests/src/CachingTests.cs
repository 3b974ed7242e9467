/*
 * Runs one store, read, remove and clear sequence against both the Redis and the memcached cache,
 * then checks that an expiry already past leaves nothing readable and that Cache.Instance writes
 * into the Redis store.
 */
using System;
using MelraDex.Caching;
using MelraDex.Caching.Memcache;
using MelraDex.Caching.Redis;
using Xunit;

namespace MelraDex.Tests
{
    [Serializable]
    public class CachedThing
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// The cache stores against the local redis-server and memcached.
    /// </summary>
    public class CachingTests
    {
        private static void StoreReadRemoveClear(ICache cache)
        {
            // A fresh GUID key, formatted "N" as 32 hex digits without hyphens, keeps runs apart
            // from entries left by earlier runs.
            string key = "test:" + Guid.NewGuid().ToString("N");
            cache.InsertItem(key, new CachedThing { Id = 7, Name = "seven" }, string.Empty);
            var read = (CachedThing)cache.GetItem(key);
            Assert.Equal(7, read.Id);
            Assert.Equal("seven", read.Name);

            // RemoveItem hands back the removed object, so its Name is checked before confirming
            // the key is gone.
            var removed = (CachedThing)cache.RemoveItem(key);
            Assert.Equal("seven", removed.Name);
            Assert.Null(cache.GetItem(key));

            // The DateTime overload with an expiry five minutes ahead keeps the value long enough
            // to be read back.
            cache.InsertItem(key, "kept", DateTime.Now.AddMinutes(5));
            Assert.Equal("kept", cache.GetItem(key));
            // Only Clear touches this entry, so a null read afterwards shows Clear reached it.
            cache.Clear();
            Assert.Null(cache.GetItem(key));
        }

        [Fact]
        public void RedisCacheStoresReadsRemovesAndClears()
        {
            StoreReadRemoveClear(new RedisCache());
        }

        [Fact]
        public void MemcacheCacheStoresReadsRemovesAndClears()
        {
            StoreReadRemoveClear(new MemcacheCache());
        }

        [Fact]
        public void ExpiryInThePastStoresNothing()
        {
            ICache cache = new RedisCache();
            string key = "test:" + Guid.NewGuid().ToString("N");
            // An expiry one minute in the past must leave GetItem returning null.
            cache.InsertItem(key, "old", DateTime.Now.AddMinutes(-1));
            Assert.Null(cache.GetItem(key));
        }

        [Fact]
        public void CacheInstanceHandsOnToTheConfiguredCache()
        {
            // The configured instance must be the Redis cache; a second, separate RedisCache then
            // reads the value back, showing both share one store.
            Assert.IsType<RedisCache>(Cache.Instance);
            string key = "test:" + Guid.NewGuid().ToString("N");
            Cache.Instance.InsertItem(key, 42, string.Empty);
            Assert.Equal(42, new RedisCache().GetItem(key));
        }
    }
}
