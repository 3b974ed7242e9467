#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Summary description for DALArticleSectionParameter.
    /// </summary>
    [Serializable]
    public class ArticleSectionParameter : EntityBase
    {
        /// <summary>
        /// Gets or sets the article section id.
        /// </summary>
        /// <value>The article section id.</value>
        public int ArticleSectionId { get; set; }

        /// <summary>
        /// Gets or sets the type of the parameter.
        /// </summary>
        /// <value>The type of the parameter.</value>
        public ParameterType ParameterType { get; set; }

        /// <summary>
        /// Gets or sets the article section parameter value.
        /// </summary>
        /// <value>The article section parameter value.</value>
        public string ArticleSectionParameterValue { get; set; }

        /// <summary>
        /// Labels have no "=" separator, which matches ArticleSection rather than ArticleParameter.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nArticleSectionId {0}", ArticleSectionId);
            value.AppendFormat("\nParameterType {0}", ParameterType);
            value.AppendFormat("\nArticleSectionParameterValue {0}", ArticleSectionParameterValue);
            return value.ToString();
        }
    }
}
