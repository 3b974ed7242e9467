/*
 * Marks a class with an interceptor type. AllowMultiple lets one class carry several of these.
 * Each attribute stores the given type as passed, null included, and exposes it through
 * InterceptorType.
 */
using System;

namespace MelraDex.Core.Interception
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class InterceptorAttribute : Attribute
    {
        private Type _interceptorType;
        
        public InterceptorAttribute(Type interceptorType)
        {
            _interceptorType = interceptorType;
        }

        /// <summary>
        /// Type of the interceptor.
        /// </summary>
        public Type InterceptorType
        {
            get { return _interceptorType; }
        }
    }
}
