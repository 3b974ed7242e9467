using System;
using System.Text;

#region using


#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a lead.
    /// </summary>
    [Serializable]
    public class Lead : EntityBase
    {
        /// <summary>
        /// Gets or sets the site id.
        /// </summary>
        /// <value>The site id.</value>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>	
        public int? UserId { get; set; }

        /// <summary>
        /// Gets or sets the action id.
        /// </summary>	
        public int ActionId { get; set; }

        /// <summary>
        /// Gets or sets the type of the content.
        /// </summary>
        /// <value>The type of the content.</value>
        public ContentType ContentType { get; set; }

        /// <summary>
        /// Gets or sets the content id.
        /// </summary>
        /// <value>The content id.</value>
        public int ContentId { get; set; }

        /// <summary>
        /// Gets or sets the vendor id.
        /// </summary>
        /// <value>The vendor id.</value>
        public int VendorId { get; set; }

        /// <summary>
        /// Gets or sets the ip.
        /// </summary>
        /// <value>The ip.</value>
        public string IP { get; set; }
        /// <summary>
        /// Not nullable, unlike the ArticleComment and ArticleRating versions, so a lead always
        /// holds a number here, 0 by default.
        /// </summary>
        public long IPNumeric { get; set; }

        /// <summary>
        /// Gets or sets the lead status.
        /// </summary>
        /// <value>The lead status.</value>
        public LeadStatus LeadStatus { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is archived.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is archived; otherwise, <c>false</c>.
        /// </value>
        public bool Archived { get; set; }

        /// <summary>
        /// Nullable group link. It is not printed by ToString.
        /// </summary>
        public int? GroupId { get; set; }

        /// <summary>
        /// Nullable enum, so the origin may be left unset. It is not printed by ToString.
        /// </summary>
        public LeadOriginType? Origin { get; set; }

        /// <summary>
        /// Gets or sets the LeadFormId on which this lead is generated.
        /// </summary>
        /// <value>The lead form id.</value>
        public int? LeadFormId { get; set; }

        /// <summary>
        /// There is no base line, so Id, Created and Enabled are missing from lead logs.
        /// ContentType is cast to int so its number is logged rather than its name. ContentId and
        /// GroupId are not printed.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder();
            value.AppendFormat("\nSiteId = {0}", SiteId);
            value.AppendFormat("\nUserId = {0}", UserId);
            value.AppendFormat("\nActionId = {0}", ActionId);
            value.AppendFormat("\nContentTypeId = {0}", (int)ContentType);
            value.AppendFormat("\nVendorId = {0}", VendorId);
            value.AppendFormat("\nIp = {0}", IP);
            value.AppendFormat("\nIpNumaric = {0}", IPNumeric);
            value.AppendFormat("\nLeadStatusIs = {0}", LeadStatus);
            value.AppendFormat("\narchived = {0}", Archived);
            value.AppendFormat("\nLeadFormId = {0}", LeadFormId);
            return value.ToString();
        }

        /// <summary>
        /// Shallow copy. All fields are values, nullables, enums or strings.
        /// </summary>
        public Lead Clone()
        {
            return (Lead)MemberwiseClone();
        }
    }
}
