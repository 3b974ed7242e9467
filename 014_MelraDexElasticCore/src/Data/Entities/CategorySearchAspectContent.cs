namespace MelraDex.Elastic.Core.Data.Entities
{
    using System;

    /// <summary>
    /// Entity class to hold mapping for the Category wise Search Aspects and its contents
    /// </summary>
    [Serializable]
    public class CategorySearchAspectContent : EntityBase
    {
        /// <summary>
        /// Gets or sets category search aspect id
        /// </summary>
        public int CategorySearchAspectId { get; set; }

        /// <summary>
        /// Gets or sets type of the content
        /// </summary>
        public ContentType ContentType { get; set; }

        /// <summary>
        /// Gets or sets Content Id
        /// </summary>
        /// <remarks>
        /// This will be used in case the content type is SearchGroup or SearchOption. Values will reqpresent searchGroupId or searchOptionId
        /// </remarks>
        public int ContentId { get; set; }

        /// <summary>
        /// Gets or sets Name of the content
        /// </summary>
        /// <remarks>
        /// This will be used in case the content type is Specification. Values will reqpresent specification name.
        /// </remarks>
        public string ContentName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether omit norms to be used for this content or not
        /// </summary>
        public bool OmitNorms { get; set; }

        /// <summary>
        /// Gets or sets Boost to be applied for this content or not
        /// </summary>
        public double Boost { get; set; }
    }
}
