/*
 * Defines a two-level exception hierarchy under MelraDexException: ConstraintException derives
 * from DataException, so a catch of DataException also catches ConstraintException. Every
 * constructor only passes its arguments to the base class. The protected serialization
 * constructors let [Serializable] instances be rebuilt from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace MelraDex.Core.Data
{
    [Serializable]
    public class ConstraintException : DataException
    {
        public ConstraintException()
        {
        }

        public ConstraintException(String message) : base(message)
        {
        }

        public ConstraintException(String message, Exception innerException) :
            base(message, innerException)
        {
        }

        /// <summary>
        /// Serialization uses this constructor to restore the exception, and any subclass must
        /// chain to it.
        /// </summary>
        protected ConstraintException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    [Serializable]
    public class DataException : MelraDexException
    {
        public DataException()
                 : base()
        {
        }

        public DataException(String message)
            : base(message)
        {
        }

        public DataException(String message, Exception innerException) :
            base(message, innerException)
        {
        }

        protected DataException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
