// Stand-in for AWSSDK.SimpleEmail (Amazon SES, a hosted service that can't be had): the error of a
// refused or failed send, written from this project's calls. See README, "stubs/".
using System;

namespace Amazon.SimpleEmail
{
    /// <summary>
    /// A send that was refused (invalid request) or that failed on the way out (the SMTP error is
    /// the inner exception).
    /// </summary>
    [Serializable]
    public class AmazonSimpleEmailServiceException : Exception
    {
        public AmazonSimpleEmailServiceException(string message)
            : base(message)
        {
        }

        public AmazonSimpleEmailServiceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
