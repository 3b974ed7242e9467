// Stand-in for Enyim.Caching (EnyimMemcached): how MemcachedClient.Store writes an item; each mode is the
// memcached text command of the same name. Written from this project's calls; see README stubs/.
namespace Enyim.Caching.Memcached
{
    public enum StoreMode
    {
        /// <summary>Store the item only if the key is not there yet ("add").</summary>
        Add = 1,

        /// <summary>Store the item only if the key is already there ("replace").</summary>
        Replace,

        /// <summary>Store the item whether or not the key is there ("set").</summary>
        Set
    }
}
