/*
 * Holds Role entities; GetSiteRoles lazily yields every role except those named exactly "Admin",
 * compared case-sensitively.
 */
using System;
using System.Collections.Generic;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class RoleCollection : EntityCollection<Role>
    {
        public IEnumerable<Role> GetSiteRoles()
        {
            foreach (Role role in Items)
                if (role.Name != "Admin") yield return role;
        }
    }
}
