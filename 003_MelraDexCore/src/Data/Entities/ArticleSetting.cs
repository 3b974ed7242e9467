using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents an Setting associated with Template Article objects
    /// </summary>
    [Serializable]
    public class ArticleSetting: EntityBase
	{
		/// <summary>
		/// Gets or sets the TemplateArticleId
		/// </summary>
		public int TemplateArticleId { get; set; }

		/// <summary>
		/// Gets or sets the Setting Name.
		/// </summary>
		public string ArticleSettingName { get; set; }

		/// <summary>
		/// Gets or sets the Setting Value
		/// </summary>
		public string ArticleSettingValue { get; set; }
	}
}
