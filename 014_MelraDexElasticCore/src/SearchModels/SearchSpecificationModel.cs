#region


#endregion

namespace MelraDex.Elastic.Core.SearchModels
{
    /// <summary>
    /// Enabled is nullable, so a specification can also leave its state unset.
    /// </summary>
    public class SearchSpecificationModel
    {
        #region Properties

        /// <summary>
        /// SpecificationId
        /// </summary>
        public int SpecificationId { get; set; }

        /// <summary>
        /// SpecTypeId
        /// </summary>
        public int SpecTypeId { get; set; }

        /// <summary>
        /// Value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// DisplayOptions
        /// </summary>
        public int DisplayOptions { get; set; }

        /// <summary>
        /// Enabled
        /// </summary>
        public bool? Enabled { get; set; }

        #endregion
    }
}
