using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a child of TemplateArticleSection. Can be used extensively to store resource
    /// specific properties like text formating, url navigation, etc. They are named 
    /// attributes that are a child of a Section.
    /// 
    /// TemplateSectionSettings are inherited from Section of the specific type on the template.
    /// 
    /// No constraints since this is effectively a child table.
    /// <remarks>
    /// Backing Table: cms_TemplateSectionSetting
    /// </remarks>
    /// </summary>
    [Serializable]
    public class ArticleSectionSetting: EntityBase
	{
		/// <summary>
		/// The TemplateArticleSectionId.
		/// </summary>
		public int TemplateArticleSectionId { get; set; }

		/// <summary>
		/// The name of the attribute.
		/// </summary>
		public string ArticleSectionSettingName { get; set; }

		/// <summary>
		/// The value associated with the attribute.
		/// </summary>
		public string ArticleSectionSettingValue { get; set; }
	}
}
