/*
 * Defines the core library's exception type, which carries an ExceptionLevel alongside the usual
 * message and optional inner exception. It supports runtime serialization through the standard
 * protected constructor and GetObjectData.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core
{
    [Serializable]
    public class MelraDexException : Exception
    {

        #region Public Properties

        public ExceptionLevel Level
        {
            get; set;
        }

        #endregion

        #region Constructors

        public MelraDexException() { }

        public MelraDexException(string message) : base(message) { }

        public MelraDexException(string message, Exception innerException)
            : base(message, innerException) { }

        #endregion

        protected MelraDexException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Serialization is left entirely to the base Exception, and the link demand requires
        /// immediate callers to hold serialization formatter permission.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

    }
}
