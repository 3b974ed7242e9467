/*
 * Entity that ties a domain user group name to a role id, optionally scoped to a site, and renders
 * those values for diagnostics through ToString.
 */
using System;
using System.Text;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ADGroupRole : EntityBase
    {
        /// <summary>
        /// Nullable; a null SiteId formats as nothing after its equals sign.
        /// </summary>
        public int? SiteId { get; set; }
        public int RoleId { get; set; }
        public string DomainUserGroup { get; set; }


        public override string ToString()
        {
            StringBuilder str = new StringBuilder(base.ToString());
            str.AppendLine();
            str.AppendFormat("SiteId = {0}", SiteId);
            str.AppendFormat("RoleId = {0}", RoleId);
            str.AppendFormat("DomainUserGroup = {0}", DomainUserGroup);
            return str.ToString();
        }
    }
}
