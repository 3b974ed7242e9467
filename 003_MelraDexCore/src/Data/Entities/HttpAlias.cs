#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents an http alias.
    /// </summary>
    [Serializable]
    public class HttpAlias : EntityBase
    {
        /// <summary>
        /// Gets or sets the site id.
        /// </summary>
        /// <value>The site id.</value>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets or sets the host name used in the URL of the alias.
        /// </summary>
        /// <value>The HTTP alias name.</value>
        public string HttpAliasName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is primary.
        /// </summary>
        /// <value><c>true</c> if this instance is primary; otherwise, <c>false</c>.</value>
        public bool IsPrimary { get; set; }

        /// <summary>
        /// Shallow copy. All fields are values or strings, so the copy and the original do not
        /// share state.
        /// </summary>
        public HttpAlias Clone()
        {
            return (HttpAlias)this.MemberwiseClone();
        }
        /// <summary>
        /// Base line followed by the site id, the alias name and the primary flag.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nSiteId = {0}", SiteId);
            value.AppendFormat("\nHttpAliasName = {0}", HttpAliasName);
            value.AppendFormat("\nIsPrimary = {0}", IsPrimary);
            return value.ToString();
        }
    }
}
