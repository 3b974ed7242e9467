/*
 * Holds one article's stored values (type and site ids, titles and summary, publish date and
 * optional start and end dates, template and external-link references, four long flag fields,
 * deletion and search switches) and turns part of them into multi-line text after the EntityBase
 * text.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    [Serializable]
    public class Article : EntityBase
    {
		public int TypeId { get; set; }
		public int SiteId { get; set; }
		public string Title { get; set; }
		public string Summary { get; set; }
		public string SubTitle { get; set; }
        public string ShortTitle { get; set; }
		public bool IsArticleTemplate { get; set; }
		public bool IsExternal { get; set; }
		public int FeaturedIdentifier { get; set; }
		public string ThumbnailImageCode { get; set; }
		/// <summary>
		/// DatePublished cannot be null and reads DateTime.MinValue until set, while StartDate and
		/// EndDate stay null when absent.
		/// </summary>
		public DateTime DatePublished { get; set; }
		public DateTime? StartDate { get; set; }
		public DateTime? EndDate { get; set; }
		public bool Published { get; set; }
		public int? ExternalUrlId { get; set; }
		public int? ArticleTemplateId { get; set; }
 		public bool OpenInNewWindow { get; set; }
        public bool SearchContentModified { get; set; }
        public long Flag1 { get; set; }
        public long Flag2 { get; set; }
        public long Flag3 { get; set; }
        public long Flag4 { get; set; }
        public bool Deleted { get; set; }
        public bool ExcludeFromSearch { get; set; }

		public override String ToString()
		{
			// Seeding the builder with base.ToString() puts the base entity's text first, and each
			// later line starts with \n; SubTitle, the flag fields, Deleted and the other later
			// switches are not written.
			StringBuilder builder = new StringBuilder(base.ToString());
			builder.AppendFormat("\nTypeId = {0}", TypeId);
			builder.AppendFormat("\nSiteId = {0}", SiteId);
			builder.AppendFormat("\nTitle = {0}", Title);
			builder.AppendFormat("\nSummary = {0}", Summary);
            builder.AppendFormat("\nShort title = {0}", ShortTitle);
			builder.AppendFormat("\nIsArticleTemplate = {0}", IsArticleTemplate);
			builder.AppendFormat("\nIsExternal = {0}", IsExternal);
			builder.AppendFormat("\nFeaturedIdentifier ={0}", FeaturedIdentifier);
			builder.AppendFormat("\nThumbnailImage code ={0}", ThumbnailImageCode);
			builder.AppendFormat("\nDatePublished ={0}", DatePublished);
			// A null StartDate, EndDate, ExternalUrlId or ArticleTemplateId is formatted as an
			// empty string, so the line reads just "StartDate =".
			builder.AppendFormat("\nStartDate ={0}", StartDate);
			builder.AppendFormat("\nEndDate ={0}", EndDate);
			builder.AppendFormat("\nPublished ={0}", Published);
			builder.AppendFormat("\nExternalUrlId ={0}", ExternalUrlId);
			builder.AppendFormat("\nArticleTemplateId ={0}", ArticleTemplateId);
			return builder.ToString();
		}
    }
}
