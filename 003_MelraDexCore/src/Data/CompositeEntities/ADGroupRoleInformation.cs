/*
 * Bundles an ADGroupRole record with its matching Role and Site entities in one serializable
 * object.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ADGroupRoleInformation
    {
        public ADGroupRole ADGroupRoleInfo { get; set; }
        public Role Role { get; set; }
        public Site Site { get; set; }
    }
}
