using System;
using System.Collections.Specialized;

namespace MelraDex.Caching
{
    /// <summary>
    /// A cache store: the Redis one (MelraDex.Caching.Redis) or the memcached one (MelraDex.Caching.Memcache).
    /// </summary>
    public interface ICache
    {
        void InsertItem(string key, object value, string dependencyKey);

        void InsertItem(string key, object value, DateTime expireAt);

        object RemoveItem(string key);

        object GetItem(string key);

        void Clear();

        NameValueCollection Stats();
    }
}
