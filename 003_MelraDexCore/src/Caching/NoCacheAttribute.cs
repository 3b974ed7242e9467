using System;

namespace MelraDex.Core.Caching
{
    /// <summary>
    /// NoCache attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class NoCacheAttribute : Attribute
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public NoCacheAttribute()
        {
        }
    }
}
