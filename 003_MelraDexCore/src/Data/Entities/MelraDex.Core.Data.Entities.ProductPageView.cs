namespace MelraDex.Core.Data.Entities
{
    using System;

    /// <summary>
    /// Represents an ProductPageView entity in VP.
    /// </summary>
    [Serializable]
    public class ProductPageView : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the SiteId.
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets and sets the PageId.
        /// </summary>
        public int PageId { get; set; }

        /// <summary>
        /// Gets and sets the VendorId.
        /// </summary>
        public int VendorId { get; set; }

        /// <summary>
        /// Gets and sets the PageView occurance DateTime.
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Gets and sets the ContentType.
        /// </summary>
        public ContentType ContentTypeId { get; set; }

        /// <summary>
        /// Gets and sets the Content Id.
        /// </summary>
        public int ContentId { get; set; }
        /// <summary>
        /// IP keeps the address as text, and IPNumeric is a nullable long holding a numeric form
        /// that may be absent. Neither value is derived from the other in this class.
        /// </summary>
        public string IP { get; set; }
        public long? IPNumeric { get; set; }
        #endregion
    }
}
