using System;
using System.Runtime.Serialization;

namespace MelraDex.Core.Templating
{
    /// <summary>
    /// Thrown by Processor when a template cannot be parsed or when evaluating it fails. The
    /// message names the template line; the original error, if any, is the inner exception.
    /// </summary>
    [Serializable]
    public class TemplateProcessException : Exception
    {
        public TemplateProcessException() { }

        public TemplateProcessException(string message) : base(message) { }

        public TemplateProcessException(string message, Exception innerException)
            : base(message, innerException) { }

        protected TemplateProcessException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
