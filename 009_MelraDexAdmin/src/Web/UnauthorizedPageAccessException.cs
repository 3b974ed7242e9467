/*
 * The exception PageBase throws when the user lacks the page's subsystem and operation grant. It
 * adds no members to MelraDexException, and its protected constructor supports deserialization.
 */
using System;
using System.Runtime.Serialization;

using MelraDex.Core;

namespace MelraDex.Admin.Web
{
    [Serializable]
    public class UnauthorizedPageAccessException : MelraDexException
    {
        public UnauthorizedPageAccessException() : base() { }

        public UnauthorizedPageAccessException(string message) : base(message) { }

        public UnauthorizedPageAccessException(string message, Exception innerException) : base(message, innerException) { }

        protected UnauthorizedPageAccessException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

}
