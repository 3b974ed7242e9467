/*
 * Records an integer relevancy score for a content type on a site, tied to a content property
 * given by an optional id and a name, with an OmitNorms flag.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ContentRelevancy : EntityBase
    {
        public int SiteId { get; set; }
        public ContentType ContentType { get; set; }
        /// <summary>
        /// Nullable; when null, ToString prints nothing after its equals sign.
        /// </summary>
        public int? ContentPropertyId { get; set; }
        public string ContentPropertyName { get; set; }
        public int RelevancyScore { get; set; }
        public bool OmitNorms { get; set; }

        /// <summary>
        /// Each value follows a line feed after the base class text.
        /// </summary>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder(base.ToString());
            str.AppendFormat("\nSiteId = {0}", SiteId);
            str.AppendFormat("\nContentType = {0}", ContentType);
            str.AppendFormat("\nContentPropertyId = {0}", ContentPropertyId);
            str.AppendFormat("\nContentPropertyName = {0}", ContentPropertyName);
            str.AppendFormat("\nRelevancyScore = {0}", RelevancyScore);
            return str.ToString();
        }
    }
}
