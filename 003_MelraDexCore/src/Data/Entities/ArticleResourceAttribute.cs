using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a child of ArticleResource. Can be used extensively to store resource
    /// specific properties like text formating, url navigation, etc. They are named 
    /// attributes that are a child of a resource.
    /// 
    /// ResourceSettings are inherited from Resources of the specific type on the template.
    /// 
    /// No constraints since this is effectively a child table.
    /// <remarks>
    /// Backing Table: cms_ArticleResourceAttribute
    /// </remarks>
    /// </summary>
    [Serializable]
    public class ArticleResourceAttribute: EntityBase
	{
		/// <summary>
		/// The ArticleResourceId.
		/// </summary>
		public int ArticleResourceId { get; set; }

		/// <summary>
		/// The name of the attribute.
		/// </summary>
		public string ArticleResourceAttributeName { get; set; }

		/// <summary>
		/// The value associated with the attribute.
		/// </summary>
		public string ArticleResourceAttributeValue { get; set; }
	}
}
