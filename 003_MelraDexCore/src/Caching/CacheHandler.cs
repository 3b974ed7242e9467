using MelraDex.Core.Interception;

namespace MelraDex.Core.Caching
{
    /// <summary>
    /// Base class for cache clearing handlers.
    /// </summary>
    public abstract class CacheHandler
    {
        /// <summary>
        /// Type name
        /// </summary>
        private string _typeName;

        /// <summary>
        /// Method invocation
        /// </summary>
        private MethodInvocation _invocation;

        /// <summary>
        /// Handles cache clearing.
        /// </summary>
        /// <returns>Handled flag</returns>
        public abstract bool Handle();

        /// <summary>
        /// Gets the type name
        /// </summary>
        public string TypeName
        {
            // The simple name of the DAO type that was called. Handlers compare it with
            // typeof(...).Name and use it as the cache partition name.
            get { return _typeName; }
        }

        /// <summary>
        /// Gets the method invocation
        /// </summary>
        public MethodInvocation Invocation
        {
            get { return _invocation; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="typeName">Type name</param>
        /// <param name="invocation">Method invocation</param>
        protected CacheHandler(string typeName, MethodInvocation invocation)
        {
            // Both values are set once here and are read-only for subclasses.
            _typeName = typeName;
            _invocation = invocation;
        }
    }
}
