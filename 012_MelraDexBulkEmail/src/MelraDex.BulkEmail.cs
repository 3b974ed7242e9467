using System;
using System.Runtime.Serialization;

namespace MelraDex.BulkEmail
{
    /// <summary>
    /// This exception is thrown when the email provider is not configured correctly
    /// </summary>
    [System.Serializable]
    public class BulkEmailConfigurationException : BulkEmailException
    {
        /// <summary>
        /// Every constructor fixes the failed count at one, because a configuration fault is
        /// reported as a single failed email rather than a batch count.
        /// </summary>
        public BulkEmailConfigurationException() : base(errorEmailCount: 1) { }
        public BulkEmailConfigurationException(string message) : base(message, errorEmailCount: 1) { }
        public BulkEmailConfigurationException(string message, System.Exception innerException) : base(message, innerException, errorEmailCount: 1) { }
        /// <summary>
        /// The serialization constructor restores the base state but resets ErrorEmailCount to one,
        /// since the count is not written to or read from the SerializationInfo.
        /// </summary>
        protected BulkEmailConfigurationException(SerializationInfo info, StreamingContext context) : base(info, context, errorEmailCount: 1) { }
    }

    /// <summary>
    /// This exception is thrown when an error occurs sending an email. The exception will contain the number of emails in the current transaction which could not be sent
    /// </summary>
    [System.Serializable]
    public class BulkEmailException : System.Exception
    {
        /// <summary>
        /// The count defaults to one, so a caller that omits it reports a single failed email.
        /// </summary>
        public BulkEmailException(int errorEmailCount = 1) { ErrorEmailCount = errorEmailCount; }
        public BulkEmailException(string message, int errorEmailCount = 1) : base(message) { ErrorEmailCount = errorEmailCount; }
        public BulkEmailException(string message, System.Exception innerException, int errorEmailCount = 1) : base(message, innerException) { ErrorEmailCount = errorEmailCount; }
        /// <summary>
        /// ErrorEmailCount is not read back from the SerializationInfo, so a deserialized instance
        /// carries whatever count is passed here, by default one.
        /// </summary>
        protected BulkEmailException(SerializationInfo info, StreamingContext context, int errorEmailCount = 1) : base(info, context) { ErrorEmailCount = errorEmailCount; }

        /// <summary>
        /// The setter is public, so a handler can correct the count after the exception is created.
        /// </summary>
        public int ErrorEmailCount { get; set; }
    }
}
