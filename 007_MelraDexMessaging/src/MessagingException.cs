using System;
using System.Runtime.Serialization;

namespace MelraDex.Messaging {

    /// <summary>
    /// Class MessagingException.
    /// </summary>
    [Serializable]
    public class MessagingException : Exception {

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MessagingException"/> class.
        /// </summary>
        public MessagingException()
            : base() {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessagingException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public MessagingException(string message)
            : base(message) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessagingException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public MessagingException(string message, Exception innerException)
            : base(message, innerException) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessagingException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected MessagingException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
        #endregion
    }
}
