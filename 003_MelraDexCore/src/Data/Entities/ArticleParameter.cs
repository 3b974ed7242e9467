#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Summary description for DALArticleParameter.
    /// </summary>
    [Serializable]
    public class ArticleParameter : EntityBase
    {
        /// <summary>
        /// Gets or sets the article id.
        /// </summary>
        /// <value>The article id.</value>
        public int ArticleId { get; set; }

        /// <summary>
        /// Gets or sets the type of the parameter.
        /// </summary>
        /// <value>The type of the parameter.</value>
        public ParameterType ParameterType { get; set; }

        /// <summary>
        /// Gets or sets the article parameter value.
        /// </summary>
        /// <value>The article parameter value.</value>
        public string ArticleParameterValue { get; set; }

        /// <summary>
        /// Log text is the base line followed by the article id, the parameter type and the stored
        /// value, each on its own line.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nArticleId = {0}", ArticleId);
            value.AppendFormat("\nParameterType = {0}", ParameterType);
            value.AppendFormat("\nArticleParameterValue = {0}", ArticleParameterValue);
            return value.ToString();
        }
    }
}
