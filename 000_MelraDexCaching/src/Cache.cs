using System.Configuration;
using System.Reflection;

namespace MelraDex.Caching
{
    /// <summary>
    /// Hands on to the cache that the app setting "CacheProvider" names ("Redis" or "Memcache"): the class
    /// MelraDex.Caching.{name}.{name}Cache of the assembly MelraDex.Caching.{name}, loaded by name.
    /// </summary>
    public static class Cache
    {
        private static ICache _instance;

        public static ICache Instance
        {
            get
            {
                if (_instance == null)
                {
                    string provider = ConfigurationManager.AppSettings["CacheProvider"];
                    var assembly = Assembly.Load("MelraDex.Caching." + provider);
                    var cacheType = assembly.GetType("MelraDex.Caching." + provider + "." + provider + "Cache");
                    _instance = cacheType.GetConstructor(System.Type.EmptyTypes).Invoke(new object[] { }) as ICache;
                }
                return _instance;
            }
        }
    }
}
