namespace MelraDex.Core.Data.Entities
{
    using System;

    /// <summary>
    /// Represents an Field entity in VP.
    /// </summary>
    [Serializable]
    public class Field : EntityBase
    {
        #region Properties

        /// <summary>
        /// SiteId, ContentType, ContentId and ActionId are all nullable, so a field can exist
        /// without being tied to a site, a content item or an action. FieldType is the only
        /// non-nullable classification, and PredefinedFieldId optionally links the field to a
        /// PredefinedField.
        /// </summary>
        public int? SiteId { get; set; }

        /// <summary>
        /// Gets and sets the ContentType.
        /// </summary>
        public ContentType? ContentType { get; set; }

        /// <summary>
        /// Gets and sets the ContentId.
        /// </summary>
        public int? ContentId { get; set; }

        /// <summary>
        /// Gets and sets the ActionId.
        /// </summary>
        public int? ActionId { get; set; }

        /// <summary>
        /// Gets and sets the FieldContentType.
        /// </summary>
        public ContentType? FieldContentType { get; set; }

        /// <summary>
        /// Gets and sets the FieldType.
        /// </summary>
        public FieldType FieldType { get; set; }

        /// <summary>
        /// Gets and sets the PredefinedFieldId.
        /// </summary>
        public int? PredefinedFieldId { get; set; }

        /// <summary>
        /// Gets and sets the FieldText.
        /// </summary>
        public string FieldText { get; set; }

        /// <summary>
        /// Gets and sets the FieldTextAbbreviation.
        /// </summary>
        public string FieldTextAbbreviation { get; set; }

        /// <summary>
        /// Gets and sets the FieldDescription.
        /// </summary>
        public string FieldDescription { get; set; }

        #endregion
    }
}
