/*
 * Serializable EntityCollection of UserForumThread entities, adding no members of its own.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class UserForumThreadCollection : EntityCollection<UserForumThread>
    {
    }
}
