using MelraDex.Core.Interception;

namespace MelraDex.Core.Caching
{
    /// <summary>
    /// Default cache handler.
    /// </summary>
    public class DefaultCacheHandler : CacheHandler
    {
        /// <summary>
        /// Handles cache clearing.
        /// </summary>
        /// <returns>Handled flag</returns>
        public override bool Handle()
        {
            // Clears the type and its dependents in the current request's partition and in the
            // unpartitioned one.
            CachingInterceptor.ClearCache(TypeName);
            // Always true, so this handler ends the chain.
            return true;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="typeName">Type name</param>
        /// <param name="invocation">Method invocation</param>
        public DefaultCacheHandler(string typeName, MethodInvocation invocation)
            : base(typeName, invocation)
        {
        }


    }
}
