using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    /// <summary>
    /// Serializable typed collection of ForumTopic entities.
    /// </summary>
    [Serializable]
    public class ForumTopicCollection : EntityCollection<ForumTopic>
    {
    }
}
