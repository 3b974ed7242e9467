/*
 * Holds a decimal rating and a rating count for one content item on a site, with a ToString that
 * lists them after the base class text.
 */
using System;
using System.Text;


namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ContentRating : EntityBase
    {
        public ContentType ContentTypeId { get; set; }
        public int ContentId { get; set; }
        public decimal Rating { get; set; }
        public int RatingCount { get; set; }
        public int SiteId { get; set; }

        /// <summary>
        /// The decimal Rating is formatted with the current culture, so 4.5 may print as 4,5 under
        /// a culture that uses a comma separator.
        /// </summary>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder(base.ToString());
            str.AppendFormat("\nContentTypeId = {0}", ContentTypeId);
            str.AppendFormat("\nContentId = {0}", ContentId);
            str.AppendFormat("\nSiteId = {0}", SiteId);
            str.AppendFormat("\nRating = {0}", Rating);
            str.AppendFormat("\nRatingCount = {0}", RatingCount);
            return str.ToString();
        }
    }
}
