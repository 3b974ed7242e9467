using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a child of TemplateArticleResource. Can be used extensively to store resource
    /// specific properties like text formating, url navigation, etc. They are named 
    /// attributes that are a child of a resource.
    /// 
    /// ResourceSettings are inherited down to ArticleResources - when defined for 
    /// Resources of the Specific Type. 
    /// 
    /// No constraints since this is effectively a child table.
    /// <remarks>
    /// Backing Table: cms_TemplateArticleResourceSetting
    /// </remarks>
    /// </summary>
    [Serializable]
    public class ArticleResourceSettings: EntityBase
	{
		/// <summary>
		/// The TemplateArticleResourceId.
		/// </summary>
		public int TemplateArticleResourceId { get; set; }

		/// <summary>
		/// Setting of the attribute.
		/// </summary>
		public string ArticleResourceSetting { get; set; }

		/// <summary>
		/// The Value of the Setting
		/// </summary>
		public string ArticleResourceSettingValue { get; set; }

        /// <summary>
        /// This override has no doc comment of its own; it follows the same pattern as the other
        /// entities.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder(base.ToString());
            // There is no "=" between each label and its value, unlike the other entities.
            builder.AppendFormat("\nTemplateArticleResourceId {0}", this.TemplateArticleResourceId);
            builder.AppendFormat("\nArticleResourceSetting {0}", this.ArticleResourceSetting);
            builder.AppendFormat("\nArticleResourceSettingValue {0}", this.ArticleResourceSettingValue);
            return builder.ToString();
        }
    }
}
