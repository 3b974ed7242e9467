using System;

namespace MelraDex.Core.Caching
{
    /// <summary>
    /// Cache time out attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Method , AllowMultiple = false)]
    public sealed class CacheTimeOutAttribute : Attribute
    {
        /// <summary>
        /// Time out
        /// </summary>
        private int _timeout;


        /// <summary>
        /// Get TimeOut
        /// </summary>
        public int TimeOut
        {
            // Minutes, added to DateTime.Now when the result is cached.
            get { return _timeout; }
        }

        /// <summary>
        /// CacheTimeOutAttribute
        /// </summary>
        /// <param name="timeOut">Time out</param>
        public CacheTimeOutAttribute(int timeOut)
        {
            // No range check: zero or a negative value gives an expiry at or before the time of
            // caching.
            _timeout = timeOut;
        }


    }
}
