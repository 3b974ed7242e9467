/*
 * Configures a review type for a site: title, name, description, sort order, an image flag, an
 * article type template id and three strings for email templates and tracking emails, with a
 * ToString that lists them after the base class text.
 */
using System;
using System.Text;


namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ReviewType : EntityBase
    {
        public bool HasImage { get; set; }
        public int ArticleTypeTemplateId { get; set; }
        public int SiteId { get; set; }
        public string Title { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int SortOrder { get; set; }
        public string ConfirmationEmailTemplate { get; set; }
        public string PublishedEmailTemplate { get; set; }
        public string ReviewTrackingEmails { get; set; }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder(base.ToString());
            // Each value follows a line feed after the base class text.
            str.AppendFormat("\nHasImage = {0}", HasImage);
            str.AppendFormat("\nArticleTypeId = {0}", ArticleTypeTemplateId);
            str.AppendFormat("\nSiteId = {0}", SiteId);
            str.AppendFormat("\nTitle = {0}", Title);
            str.AppendFormat("\nName = {0}", Name);
            str.AppendFormat("\nDescription = {0}", Description);
            str.AppendFormat("\nSortOrder = {0}", SortOrder);
            // The null-or-empty check maps both null and empty to an empty value, so either case
            // prints nothing after the equals sign, while a non-empty template prints in full.
            str.AppendFormat("\nConfirmation Email Template = {0}", !string.IsNullOrEmpty(ConfirmationEmailTemplate) ? ConfirmationEmailTemplate : string.Empty);
            str.AppendFormat("\nPublished Email Template = {0}", !string.IsNullOrEmpty(PublishedEmailTemplate) ? PublishedEmailTemplate : string.Empty);
            str.AppendFormat("\nReviewTrackingEmails = {0}", ReviewTrackingEmails);
            return str.ToString();
        }
    
    }
}
