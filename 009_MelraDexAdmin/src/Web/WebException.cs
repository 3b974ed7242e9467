/*
 * A web-layer exception derived from MelraDexException with the usual constructors, including the
 * protected one used for deserialization.
 */
using System;
using System.Runtime.Serialization;

using MelraDex.Core;

namespace MelraDex.Admin.Web
{
    [Serializable]
    public class WebException : MelraDexException
    {
        public WebException() : base() { }

        public WebException(string message) : base(message) { }

        public WebException(string message, Exception innerException) : base(message, innerException) { }

        protected WebException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
