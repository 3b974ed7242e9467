/*
 * Custom property model: the SearchBaseModel fields plus a type and a value, both held as strings.
 */
namespace MelraDex.Elastic.Core.SearchModels
{
    public class SearchCustomPropertyModel : SearchBaseModel
    {
        #region Properties

        /// <summary>
        /// CustomPropertyType
        /// </summary>
        public string CustomPropertyType { get; set; }

        /// <summary>
        /// Value
        /// </summary>
        public string Value { get; set; }

        #endregion
    }
}
