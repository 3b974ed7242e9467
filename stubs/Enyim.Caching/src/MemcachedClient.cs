// Stand-in for Enyim.Caching (EnyimMemcached): a small memcached client speaking the text protocol
// (set/add/replace, get, delete, flush_all, stats) over TCP. Written from this project's calls
// (MemcacheCache); see README stubs/.
//
// Server: appSettings key "MemcachedServer" of the application's config file, "host:port"
// (default 127.0.0.1:11211; the port defaults to 11211). One server.
// Values: stored with BinaryFormatter (flags 2); null is stored as an empty item (flags 0).
// As the original client does, a server that can't be reached makes Store/Remove return false,
// Get return null, FlushAll do nothing and Stats leave the server out; nothing is thrown for it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Enyim.Caching.Memcached;

namespace Enyim.Caching
{
    public class MemcachedClient : IDisposable
    {
        private const string ServerSettingKey = "MemcachedServer";
        private const string DefaultHost = "127.0.0.1";
        private const int DefaultPort = 11211;
        private const int TimeoutMilliseconds = 10000;
        private const int MaxKeyLength = 250;
        // memcached reads an expiry up to 30 days as seconds from now, a larger one as a unix time
        private const int MaxRelativeExpiration = 60 * 60 * 24 * 30;

        private const int FlagNull = 0;
        private const int FlagSerialized = 2;

        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly string host;
        private readonly int port;
        private readonly ConcurrentBag<Connection> idleConnections = new ConcurrentBag<Connection>();

        public MemcachedClient()
        {
            string server = ConfigurationManager.AppSettings[ServerSettingKey];
            if (string.IsNullOrEmpty(server))
                server = DefaultHost + ":" + DefaultPort;

            int colon = server.LastIndexOf(':');
            host = colon < 0 ? server : server.Substring(0, colon);
            port = colon < 0 ? DefaultPort : int.Parse(server.Substring(colon + 1), CultureInfo.InvariantCulture);
        }

        /// <summary>"host:port" of the server, as Stats() names it.</summary>
        private string ServerName
        {
            get { return host + ":" + port.ToString(CultureInfo.InvariantCulture); }
        }

        public bool Store(StoreMode mode, string key, object value)
        {
            return Store(mode, key, value, 0);
        }

        public bool Store(StoreMode mode, string key, object value, DateTime expiresAt)
        {
            return Store(mode, key, value, GetExpiration(expiresAt));
        }

        public object Get(string key)
        {
            byte[] keyBytes = GetKeyBytes(key);
            return Execute(connection =>
            {
                connection.WriteLine(Concat("get ", keyBytes));
                connection.Flush();

                string line = connection.ReadLine();
                if (line == "END")
                    return null;

                // VALUE <key> <flags> <bytes> [<cas unique>]
                string[] parts = line.Split(' ');
                if (parts.Length < 4 || parts[0] != "VALUE")
                    throw new ProtocolException(line);

                int flags = int.Parse(parts[2], CultureInfo.InvariantCulture);
                byte[] data = connection.ReadBytes(int.Parse(parts[3], CultureInfo.InvariantCulture));
                if (connection.ReadLine().Length != 0 || connection.ReadLine() != "END")
                    throw new ProtocolException("bad end of item");

                return new Item(flags, data);
            }, null, item => item == null ? null : Deserialize((Item)item));
        }

        public bool Remove(string key)
        {
            byte[] keyBytes = GetKeyBytes(key);
            return Execute(connection =>
            {
                connection.WriteLine(Concat("delete ", keyBytes));
                connection.Flush();

                string line = connection.ReadLine();
                if (line == "DELETED")
                    return true;
                if (line == "NOT_FOUND")
                    return false;
                throw new ProtocolException(line);
            }, false, result => result);
        }

        /// <summary>Drops every item of the server.</summary>
        public void FlushAll()
        {
            Execute(connection =>
            {
                connection.WriteLine(Encoding.ASCII.GetBytes("flush_all"));
                connection.Flush();

                string line = connection.ReadLine();
                if (line != "OK")
                    throw new ProtocolException(line);
                return true;
            }, false, result => result);
        }

        /// <summary>
        /// The server's "stats" answer: server "host:port" -> statistic name -> value. A server
        /// that does not answer is left out.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> Stats()
        {
            var result = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> stats = Execute(connection =>
            {
                connection.WriteLine(Encoding.ASCII.GetBytes("stats"));
                connection.Flush();

                var values = new Dictionary<string, string>();
                string line;
                while ((line = connection.ReadLine()) != "END")
                {
                    // STAT <name> <value>
                    string[] parts = line.Split(new[] { ' ' }, 3);
                    if (parts.Length < 3 || parts[0] != "STAT")
                        throw new ProtocolException(line);
                    values[parts[1]] = parts[2];
                }
                return values;
            }, null, values => values);

            if (stats != null)
                result.Add(ServerName, stats);
            return result;
        }

        public void Dispose()
        {
            Connection connection;
            while (idleConnections.TryTake(out connection))
                connection.Dispose();
        }

        private bool Store(StoreMode mode, string key, object value, int expiration)
        {
            byte[] keyBytes = GetKeyBytes(key);
            Item item = Serialize(value);
            string command = mode == StoreMode.Add ? "add " : mode == StoreMode.Replace ? "replace " : "set ";

            return Execute(connection =>
            {
                // <command> <key> <flags> <exptime> <bytes>
                connection.WriteLine(Concat(command, keyBytes, string.Format(CultureInfo.InvariantCulture,
                    " {0} {1} {2}", item.Flags, expiration, item.Data.Length)));
                connection.WriteLine(item.Data);
                connection.Flush();

                string line = connection.ReadLine();
                if (line == "STORED")
                    return true;
                if (line == "NOT_STORED")
                    return false;
                throw new ProtocolException(line);
            }, false, result => result);
        }

        /// <summary>
        /// The memcached expiry for an absolute time: 0 (never) for DateTime.MaxValue, seconds from
        /// now up to 30 days, a unix time beyond, and -1 (expired at once) for a time already past.
        /// </summary>
        private static int GetExpiration(DateTime expiresAt)
        {
            if (expiresAt == DateTime.MaxValue)
                return 0;

            DateTime utc = expiresAt.ToUniversalTime();
            double seconds = Math.Ceiling((utc - DateTime.UtcNow).TotalSeconds);
            if (seconds <= 0)
                return -1;
            if (seconds <= MaxRelativeExpiration)
                return (int)seconds;
            return (int)Math.Min(int.MaxValue, Math.Ceiling((utc - UnixEpoch).TotalSeconds));
        }

        private static byte[] GetKeyBytes(string key)
        {
            if (key == null)
                throw new ArgumentNullException("key");

            byte[] bytes = Encoding.UTF8.GetBytes(key);
            if (bytes.Length == 0 || bytes.Length > MaxKeyLength)
                throw new ArgumentException("A memcached key must be 1 to 250 bytes long: " + key, "key");
            foreach (byte b in bytes)
            {
                if (b <= 0x20 || b == 0x7F)
                    throw new ArgumentException("A memcached key cannot hold spaces or control characters: " + key, "key");
            }
            return bytes;
        }

        private static Item Serialize(object value)
        {
            if (value == null)
                return new Item(FlagNull, new byte[0]);

            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, value);
                return new Item(FlagSerialized, stream.ToArray());
            }
        }

        private static object Deserialize(Item item)
        {
            if (item.Flags == FlagSerialized)
            {
                using (var stream = new MemoryStream(item.Data))
                    return new BinaryFormatter().Deserialize(stream);
            }

            // an item written by another client: its bytes as they are
            return item.Flags == FlagNull && item.Data.Length == 0 ? null : item.Data;
        }

        private static byte[] Concat(string head, byte[] key, string tail = "")
        {
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            byte[] tailBytes = Encoding.ASCII.GetBytes(tail);
            var result = new byte[headBytes.Length + key.Length + tailBytes.Length];
            Buffer.BlockCopy(headBytes, 0, result, 0, headBytes.Length);
            Buffer.BlockCopy(key, 0, result, headBytes.Length, key.Length);
            Buffer.BlockCopy(tailBytes, 0, result, headBytes.Length + key.Length, tailBytes.Length);
            return result;
        }

        /// <summary>
        /// Runs one request on an idle (or new) connection and hands the connection back; when the
        /// server can't be reached or answers out of turn, the connection is dropped and
        /// <paramref name="failed"/> returned. <paramref name="finish"/> runs after the connection
        /// is back, so its own errors (e.g. deserialization) reach the caller.
        /// </summary>
        private TResult Execute<TRaw, TResult>(Func<Connection, TRaw> request, TResult failed, Func<TRaw, TResult> finish)
        {
            Connection connection = null;
            TRaw raw;
            try
            {
                if (!idleConnections.TryTake(out connection))
                    connection = new Connection(host, port);
                raw = request(connection);
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException || ex is ProtocolException
                || ex is ObjectDisposedException || ex is AggregateException)
            {
                if (connection != null)
                    connection.Dispose();
                return failed;
            }

            idleConnections.Add(connection);
            return finish(raw);
        }

        private sealed class Item
        {
            public readonly int Flags;
            public readonly byte[] Data;

            public Item(int flags, byte[] data)
            {
                Flags = flags;
                Data = data;
            }
        }

        private sealed class ProtocolException : Exception
        {
            public ProtocolException(string answer)
                : base("Unexpected memcached answer: " + answer)
            {
            }
        }

        /// <summary>One TCP connection to the server, with line and block reads.</summary>
        private sealed class Connection : IDisposable
        {
            private static readonly byte[] NewLine = { (byte)'\r', (byte)'\n' };

            private readonly TcpClient client;
            private readonly BufferedStream stream;

            public Connection(string host, int port)
            {
                client = new TcpClient();
                try
                {
                    if (!client.ConnectAsync(host, port).Wait(TimeoutMilliseconds))
                        throw new IOException("Timed out connecting to memcached at " + host + ":" + port);
                    client.NoDelay = true;
                    client.ReceiveTimeout = TimeoutMilliseconds;
                    client.SendTimeout = TimeoutMilliseconds;
                    stream = new BufferedStream(client.GetStream());
                }
                catch
                {
                    client.Close();
                    throw;
                }
            }

            public void WriteLine(byte[] bytes)
            {
                stream.Write(bytes, 0, bytes.Length);
                stream.Write(NewLine, 0, NewLine.Length);
            }

            public void Flush()
            {
                stream.Flush();
            }

            /// <summary>One answer line, without its "\r\n".</summary>
            public string ReadLine()
            {
                var line = new MemoryStream();
                int previous = -1;
                while (true)
                {
                    int b = stream.ReadByte();
                    if (b < 0)
                        throw new IOException("memcached closed the connection");
                    if (previous == '\r' && b == '\n')
                        return Encoding.UTF8.GetString(line.GetBuffer(), 0, (int)line.Length - 1);
                    line.WriteByte((byte)b);
                    previous = b;
                }
            }

            public byte[] ReadBytes(int count)
            {
                var data = new byte[count];
                int read = 0;
                while (read < count)
                {
                    int n = stream.Read(data, read, count - read);
                    if (n <= 0)
                        throw new IOException("memcached closed the connection");
                    read += n;
                }
                return data;
            }

            public void Dispose()
            {
                stream?.Dispose();
                client.Close();
            }
        }
    }
}
