using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    /// <summary>
    /// Serializable typed collection of ForumThread entities.
    /// </summary>
    [Serializable]
    public class ForumThreadCollection : EntityCollection<ForumThread>
    {
    }
}
