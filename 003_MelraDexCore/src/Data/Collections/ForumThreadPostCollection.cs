using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    /// <summary>
    /// Serializable typed collection of ForumThreadPost entities.
    /// </summary>
    [Serializable]
    public class ForumThreadPostCollection : EntityCollection<ForumThreadPost>
    {
    }
}
