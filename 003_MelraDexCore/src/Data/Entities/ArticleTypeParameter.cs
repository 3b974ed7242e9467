#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Summary description for DALArticleTypeParameter.
    /// </summary>
    [Serializable]
    public class ArticleTypeParameter : EntityBase
    {
        /// <summary>
        /// Gets or sets the article type id.
        /// </summary>
        /// <value>The article type id.</value>
        public int ArticleTypeId { get; set; }

        /// <summary>
        /// Gets or sets the type of the parameter.
        /// </summary>
        /// <value>The type of the parameter.</value>
        public ParameterType ParameterType { get; set; }

        /// <summary>
        /// Gets or sets the article type parameter value.
        /// </summary>
        /// <value>The article type parameter value.</value>
        public string Value { get; set; }

        /// <summary>
        /// The Value property is logged under the label ArticleTypeParameterValue.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nArticleTypeId {0}", ArticleTypeId);
            value.AppendFormat("\nParameterType {0}", ParameterType);
            value.AppendFormat("\nArticleTypeParameterValue {0}", Value);
            return value.ToString();
        }
    }
}
