/*
 * Adds nothing beyond the four usual exception constructors, each passing its arguments to
 * ServiceException, so catch blocks can tell it from its base by type alone.
 */
using System;

namespace MelraDex.Core.Services;

[Serializable]
public class ExhibitionArticleException : ServiceException
{
    public ExhibitionArticleException()
    {
    }

    public ExhibitionArticleException(string message)
        : base(message)
    {
    }

    public ExhibitionArticleException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    /// <summary>
    /// Serialization constructor, which lets this [Serializable] exception be rebuilt from
    /// serialized data.
    /// </summary>
    protected ExhibitionArticleException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
    }
}
