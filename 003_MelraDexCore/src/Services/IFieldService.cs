using System;
using System.Linq;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// The IFieldService interface.
    /// </summary>
    public interface IFieldService
    {
        #region Add/Update Methods

        #region SaveField Method

        /// <summary>
        /// The SaveField method saves the specified field into the database.
        /// </summary>
        /// <param name="field">The field entity to be inserted or updated. 
        /// If the fieldId is greater than 0 then the field entity is updated in the database.
        /// If the fieldId is less than or equal to 0 then a new entity is inserted into the database.
        /// </param>
        void SaveField(Field field);

        #endregion

        #region SaveFieldOption Method

        /// <summary>
        /// The SaveField method saves the specified field option into the database.
        /// </summary>
        /// <param name="fieldOption">The FieldOption entity to be inserted or updated. 
        /// If the fieldOptionId is greater than 0 then the field option entity is updated in the database.
        /// If the fieldOptionId is less than or equal to 0 then a new entity is inserted into the database.
        /// </param>
        void SaveFieldOption(FieldOption fieldOption);

        #endregion

        #region SavePredefinedField Method

        /// <summary>
        /// The SavePredefinedField method saves the specified predefined field into the database.
        /// </summary>
        /// <param name="predefinedField">The predefined field to be updated.</param>
        void SavePredefinedField(PredefinedField predefinedField);

        #endregion

        #endregion

        #region Get Methods

        #region GetAllPredefinedFields Method

        /// <summary>
        /// The GetAllPredefinedFields method retrieves all enabled application fields.
        /// </summary>
        /// <returns>PredefinedFieldsCollection</returns>
        PredefinedFieldCollection GetAllPredefinedFields();
        #endregion

        #region GetField Method

        /// <summary>
        /// The GetField method retrieves the field entity for the specified field id.
        /// </summary>
        /// <param name="fieldId">The field id to be matched.</param>
        /// <returns>Field</returns>
        Field GetField(int fieldId);

        #endregion

        #region GetField Method

        /// <summary>
        /// The GetField method retrieves the field entity for the savingField.
        /// </summary>
        /// <param name="savingField">The orginal copy of a field not yet saved in the database.</param>
        /// <returns>Field</returns>
        Field GetField(Field savingField);

        #endregion

        #region GetFieldOption Method

        /// <summary>
        /// The GetFieldOption method retrieves the FieldOption entity for the specified fieldOption id.
        /// </summary>
        /// <param name="fieldOptionId">The fieldOption id to be matched.</param>
        /// <returns>FieldOption</returns>
        FieldOption GetFieldOption(int fieldOptionId);
        #endregion

        #region GetFieldOptions Method

        /// <summary>
        /// The GetFieldOptions method retrieves the option collection for the specified field.
        /// </summary>
        /// <param name="fieldId">FieldId that is to be matched</param>
        /// <returns>FieldOptionCollection</returns>
        FieldOptionCollection GetFieldOptions(int fieldId);
        #endregion

        #region GetPredefinedField Method

        /// <summary>
        /// The GetPredefinedField method retrieves the specified predefined field.
        /// </summary>
        /// <param name="predefinedFieldId">The predefined field id to be matched.</param>
        /// <returns>PredefinedField</returns>
        PredefinedField GetPredefinedField(int predefinedFieldId);

        #endregion

        #region GetPredefinedFields Method

        /// <summary>
        /// The GetPredefinedFields method retrieves all enabled application fields.
        /// </summary>
        /// <returns>PredefinedFieldsCollection</returns>
        PredefinedFieldCollection GetPredefinedFields(FieldType fieldType);

        #endregion

        #endregion

        #region Delete Methods

        #region DeleteField Method

        /// <summary>
        /// The DeleteField method flags the specified field that corresponds to the specified fieldId as deleted and is hidden in the database.
        /// </summary>
        /// <param name="fieldId">FieldId that is to be matched</param>
        void DeleteField(int fieldId);

        #endregion

        #region DeleteFieldInformation Method

        /// <summary>
        /// The DeleteFieldInformation method flags the specified field that corresponds to the specified fieldId as deleted and is hidden in the database.
        /// It flags all associated field options as deleted and hidden.
        /// </summary>
        /// <param name="fieldId">FieldId that is to be matched</param>
        void DeleteFieldInformation(int fieldId);

        #endregion

        #region DeleteFieldOption Method

        /// <summary>
        /// The DeleteFieldOption method deletes the specified field option that corresponds to the specified fieldOptionId from the database.
        /// </summary>
        /// <param name="fieldOptionId">fieldOptionId that is to be matched</param>
        void DeleteFieldOption(int fieldOptionId);
        #endregion

        #region DeleteFieldOptions Method

        /// <summary>
        /// The DeleteFieldOptions method flags the option collection for the specified field as deleted in the database.
        /// </summary>
        /// <param name="fieldId">FieldId that is to be matched</param>
        void DeleteFieldOptions(int fieldId);
        #endregion

        #endregion

        #region Get Collection Methods

        #region GetContentLeadTypeFields Method

        /// <summary>
        /// The GetContentLeadTypeFields method retrieves the specified fields.
        /// </summary>
        /// <param name="contentTypeId">ContentTypeId that is to be matched</param>
        /// <param name="contentId">ContentId that is to be matched</param>
        /// <param name="leadTypeId">LeadTypeId that is to be matched</param>
        /// <param name="fieldType">FieldType that is to be matched</param>
        /// <returns>FieldCollection</returns>
        FieldCollection GetContentLeadTypeFields(int contentTypeId, int contentId, int leadTypeId, FieldType fieldType);
        #endregion

        #region GetContentLeadTypeFields Method

        /// <summary>
        /// The GetSiteLeadTypeFields method retrieves the specified fields.
        /// </summary>
        /// <param name="siteId">SiteId that is to be matched</param>
        /// <param name="leadTypeId">LeadTypeId that is to be matched</param>
        /// <param name="fieldType">FieldType that is to be matched</param>
        /// <returns>FieldCollection</returns>
        FieldCollection GetSiteLeadTypeFields(int siteId, int leadTypeId, FieldType fieldType);
        #endregion

        #region GetUserFields Method

        /// <summary>
        /// The GetUserFields method retrieves the fields for the corresponding site and field type.
        /// </summary>
        /// <param name="siteId">Site Id.</param>
        /// <param name="fieldType">Field Type.</param>
        /// <returns>Field Collection</returns>
        FieldCollection GetUserFields(int siteId, FieldType fieldType);

        #region get application fields
        /// <summary>
        /// Unlike GetUserFields, this is filtered by field type only, with no site id.
        /// </summary>
        FieldCollection GetApplicationFields(FieldType fieldType);
        #endregion

        #endregion

        #region GetFieldOptionCollection Method

        /// <summary>
        /// The GetFieldOptionInformationCollection method retrieves all lead field options that are associated to a particular lead field.
        /// </summary>
        /// <param name="leadFieldId"></param>
        /// <returns>LeadFieldOptionInformationCollection</returns>
        LeadFieldOptionInformationCollection GetLeadFieldOptionInformationCollection(int leadFieldId);

        #endregion

        #endregion

        #region New
        /// <summary>
        /// Site-wide removal of fields. Their options have their own call below.
        /// </summary>
        void DeleteFieldListBySiteId(int siteId);
        /// <summary>
        /// Site-wide removal of field options, separate from DeleteFieldListBySiteId.
        /// </summary>
        void DeleteFieldOptionListBySiteId(int siteId);
        #endregion

        #region Mapping

        #region Save and Delete FieldToField

        /// <summary>
        /// Removes one field-to-field mapping by its own id.
        /// </summary>
        void DeleteFieldToField(int fieldToFieldId);
        /// <summary>
        /// Lookup by the mapping's own id.
        /// </summary>
        FieldToField GetFieldToField(int fieldToFieldId);
        /// <summary>
        /// Lookup by the pair of fields. Order matters: the source comes first, then the
        /// destination.
        /// </summary>
        FieldToField GetFieldToField(int sourceFieldId, int destinationFieldId);
        /// <summary>
        /// Saves one mapping between a source field and a destination field.
        /// </summary>
        void SaveFieldToField(FieldToField fieldToField);


        #endregion

        /// <summary>
        /// Fields filtered by both site and field type.
        /// </summary>
        FieldCollection GetFieldsBySiteAndType(int siteId, FieldType fieldType);

        /// <summary>
        /// Takes only a site id. No field type is passed.
        /// </summary>
        FieldCollection GetCustomUserFields(int siteId);

        #region Mapping

        #region Get Field Mapping with opions

        /// <summary>
        /// Returns every field mapping for the site.
        /// </summary>
        FieldToFieldCollection GetAllFieldToFieldMappings(int siteId);

        /// <summary>
        /// The option mappings belong to one source and destination field pair, passed in that
        /// order.
        /// </summary>
        FieldOptionToFieldOptionCollection GetFieldOptionMappings(int sourceField, int destinationField);

        /// <summary>
        /// Removes a single option mapping by its own id.
        /// </summary>
        void DeleteFieldOptionMapping(int fieldOptionToFieldOptionId);

        /// <summary>
        /// Saves one option-to-option mapping.
        /// </summary>
        void SaveFieldOptionMapping(FieldOptionToFieldOption fieldOptionToFieldOption);

        /// <summary>
        /// Removes all option mappings for the source and destination pair, in the same order as
        /// GetFieldOptionMappings.
        /// </summary>
        void DeleteFieldOptionMappings(int sourceField, int destinationField);

        #endregion

        #region GetFieldToFieldMapping

        /// <summary>
        /// Returns the mappings whose source is the given field id.
        /// </summary>
        FieldToFieldCollection GetFieldToFieldMapping(int source);
        #endregion

        #endregion

        #region GetFieldsBySegmentFieldTypeId

        /// <summary>
        /// Fields are filtered by segment field type within one site.
        /// </summary>
        FieldCollection GetFieldsBySegmentFieldTypeId(int segmentFieldTypeId, int siteId);
        #endregion

        #region GetFieldByName

        /// <summary>
        /// Names are looked up within a site, so the same name may exist on other sites.
        /// </summary>
        Field GetFieldByName(string fieldName, int siteId);
        #endregion

        #region GetFieldOptionsBySiteIdFieldType
        /// <summary>
        /// Filtered by content type here, even though the parameter name says field type.
        /// </summary>
        FieldOptionCollection GetFieldOptionsBySiteIdFieldType(int siteId, ContentType fieldContentType);
        #endregion

        #region GetFields

        /// <summary>
        /// Returns the site's fields for one content type, with no field-type filter.
        /// </summary>
        FieldCollection RetrieveFields(int siteId, Data.Entities.ContentType fieldContentType);
        /// <summary>
        /// Adds a field-type filter to the overload above.
        /// </summary>
        FieldCollection RetrieveFields(int siteId, Data.Entities.ContentType fieldContentType, FieldType fieldType);

        #endregion

        #endregion
    }
}
