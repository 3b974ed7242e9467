/*
 * Stores a view count for a content item, tagged with a summary type and an optional site, and
 * formats its identifying fields after the base class text in ToString.
 */
using System;
using System.Text;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ContentPageViewSummary : EntityBase
    {
        public ContentPageViewSummaryType SummaryType { get; set; }
        public int? SiteId { get; set; }
        public ContentType ContentType { get; set; }
        public int ContentId { get; set; }
        public int Views { get; set; }
       
        /// <summary>
        /// Each value goes on its own line through a leading line feed, which is a bare line feed
        /// whatever the platform newline is.
        /// </summary>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder(base.ToString());
            str.AppendFormat("\nPageViewSummaryType = {0}", SummaryType);
            str.AppendFormat("\nPageId = {0}", SiteId);
            str.AppendFormat("\nContentType = {0}", ContentType);
            str.AppendFormat("\nContentId = {0}", ContentId);

            return str.ToString();
        }
    }
}
