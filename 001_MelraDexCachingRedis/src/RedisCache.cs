/*
 * Stores arbitrary objects in Redis as Base64 text produced by BinaryFormatter and reads them back
 * the same way. The constructor connects once using the static RedisConfiguration.Settings, so
 * that section must load before the first instance is created. Later calls on an instance share
 * its one connection and database. Writes go through SerializeObject and reads through
 * DeserializeObject, so both sides must agree on this encoding.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.Serialization.Formatters.Binary;
using StackExchange.Redis;

namespace MelraDex.Caching.Redis
{
    public class RedisCache : ICache
    {
        private readonly ConnectionMultiplexer _redisConnection;
        private readonly IDatabase _redisDatabase;
        private readonly TimeSpan _expiration;

        public RedisCache()
        {
            
                // Each comma-separated endpoint is added so the multiplexer can reach every
                // configured server.
                var configs = new ConfigurationOptions();

                foreach (var item in RedisConfiguration.Settings.EndpointList)
                {
                    configs.EndPoints.Add(item);
                }
                configs.Password = RedisConfiguration.Settings.Password;

                // Admin mode is needed for the FlushAllDatabases call in Clear; without it the
                // library refuses that server command.
                configs.AllowAdmin = true;
            configs.Password = RedisConfiguration.Settings.Password;
            // Connect blocks until a connection is made, so construction waits on the network and
            // can throw if no endpoint answers.
            _redisConnection = new Lazy<ConnectionMultiplexer>(() =>
                {
                    return ConnectionMultiplexer.Connect(configs);
                }).Value;
            

            _redisDatabase = _redisConnection.GetDatabase();

            // Arguments are days, hours, minutes and seconds, so the setting is in minutes:
            // Expiration 30 gives a 30-minute lifetime, and the default 0 gives TimeSpan.Zero.
            _expiration = new TimeSpan(0, 0, RedisConfiguration.Settings.Expiration, 0);

        }


        public void Clear()
        {
            var endpoints = _redisConnection.GetEndPoints();
            // Only the server at the first endpoint is flushed, and every database on it is
            // emptied, not just the one this cache uses.
            _redisConnection.GetServer(endpoints[0]).FlushAllDatabases();

        }

        public object GetItem(string key)
        {
            // A missing key yields a null RedisValue, which casts to a null string, so null here
            // means a cache miss.
            var val = (string)_redisDatabase.StringGet(key);
            if (val == null)
            {
                return null;
            }
            // A stored null comes back as DBNull.Value, which keeps it distinct from a miss.
            return DeserializeObject(val);
        }

        public void InsertItem(string key, object value, string dependencyKey)
        {
            // A zero expiration writes the key without a TTL, so it stays until removed or
            // flushed.
            if (_expiration != TimeSpan.Zero)
            {
                
                    _redisDatabase.StringSet(key, SerializeObject(value), _expiration);
            }
            else
            {
                _redisDatabase.StringSet(key, SerializeObject(value));
            }
            
        }

        public void InsertItem(string key, object value, DateTime expireAt)
        {
            // Converting to UTC first gives the right lifetime for local or UTC input; expireAt
            // ten minutes from now gives t of ten minutes.
            var t = expireAt.ToUniversalTime() - DateTime.UtcNow;
            // A past instant cannot be a TTL, so any existing entry is deleted and nothing is
            // stored.
            if (t <= TimeSpan.Zero)
            {
                _redisDatabase.KeyDelete(key);
                return;
            }
            _redisDatabase.StringSet(key, SerializeObject(value), t);
        }

        public object RemoveItem(string key)
        {
            // The value is read before the delete, so a missing key returns null and the delete
            // does nothing.
            var val = GetItem(key);
            _redisDatabase.KeyDelete(key);
            return val;
        }

        public NameValueCollection Stats()
        {
            throw new NotSupportedException();
        }
        
        private static string SerializeObject(object o)
        {
            // Storing null as DBNull.Value lets GetItem tell a stored null from a missing key.
            if (o == null)
            {
                o = DBNull.Value;
            }

            string data = null;

            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                var binaryFormatter = new BinaryFormatter();
                // BinaryFormatter throws for objects whose types are not marked serializable.
                binaryFormatter.Serialize(memoryStream, o);
                // Rewinds so the read below starts at the first byte written.
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);

                var bytes = new byte[memoryStream.Length];
                memoryStream.Read(bytes, 0, bytes.Length);
                // Base64 turns the binary payload into text for the Redis string value.
                data = Convert.ToBase64String(bytes);

            }

            return data;
        }

        private static object DeserializeObject(object o)
        {
            object result = null;
            // Null or empty input returns null instead of reaching Convert.FromBase64String.
            if (o != null && !string.IsNullOrEmpty(o.ToString()))
            {
                using (var memoryStream = new System.IO.MemoryStream(Convert.FromBase64String(o.ToString())))
                {
                    var binaryFormatter = new BinaryFormatter();

                    memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                    result = binaryFormatter.Deserialize(memoryStream);

                }
            }
            return result;
        }
        
    }
}
