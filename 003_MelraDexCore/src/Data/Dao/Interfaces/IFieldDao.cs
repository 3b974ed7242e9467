using System;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="Field" /> objects.
    /// </summary>
    public interface IFieldDao : IDao<Field>
    {
        /// <summary>
        /// Gets the applicable sources for a particular type of field and particular site.
        /// </summary>
        /// <param name="fieldType">The type of the field for which applicable sources are to be retrieved.</param>
        /// <returns>The applicable sources for a particular type of field and particular site.</returns>
        FieldCollection GetApplicationFields(FieldType fieldType);

        /// <summary>
        /// Gets the newsletter fields for a particular type of field and particular site.
        /// </summary>
        /// <param name="siteId">The id of site for which newsletter fields are to be retrieved.</param>
        /// <param name="fieldType">The type of the field fro which newsletter fielsd are to be retrieved.</param>
        /// <returns>The newsletter fields for a particular type of field and particular site.</returns>
        FieldCollection GetUserFields(int siteId, FieldType fieldType);

        /// <summary>
        /// Gets the leadtype fields for a specific site.
        /// </summary>
        /// <param name="siteId">The id of the site for which lead type fields are to be retrieved.</param>
        /// <param name="actionId">The id of the leadtype for which fields are to be retrieved.</param>
        /// <param name="fieldType">The type of the field for which lead type fields are to be retrieved.</param>
        /// <returns>The leadtype fields for a specific site.</returns>
        FieldCollection GetSiteLeadTypeFields(int siteId, int actionId, FieldType fieldType);

        /// <summary>
        /// Gets the field for the given id and source name.
        /// </summary>
        /// <param name="savingField">The field object containing properties to retrieve record.</param>
        /// <returns>The field for the given id and source name.</returns>
        Field GetField(Field savingField);

        /// <summary>
        /// Deletes the field of the site user.
        /// </summary>
        /// <param name="siteId">Id of the site.</param>
        [ClearCache(false)]
        void DeleteFieldListBySiteId(int siteId);

        /// <summary>
        /// Gets the leadtype fields for a specific content.
        /// </summary>
        /// <param name="contentTypeId">The id content Type of the content.</param>
        /// <param name="contentId">The id of the content for which lead type fields are to be retrieved.</param>
        /// <param name="actionId">The id of the leadtype for which fields are to be retrieved.</param>
        /// <param name="fieldType">The type of the field for which lead type fields are to be retrieved.</param>
        /// <returns>The leadtype fields for a specific site.</returns>
        FieldCollection GetContentLeadTypeFields(int contentTypeId, int contentId, int actionId, FieldType fieldType);

        /// <summary>
        /// Gets the custom fields of a site defined for the given content type.
        /// </summary>
        FieldCollection GetCustomFields(int siteId, ContentType fieldContentType);

        /// <summary>
        /// Gets the fields for the given segment field type.
        /// </summary>
        /// <param name="segmentFieldTypeId">The segment field type for which fields are to be retrieved.</param> 
        /// <param name="siteId">The site id of the segment.</param> 
        /// <returns>The fields for the given segment field type.</returns>
        FieldCollection GetFieldsBySegmentFieldTypeId(int segmentFieldTypeId, int siteId);

        /// <summary>
        /// Gets the field by name and site ID
        /// </summary>
        Field GetFieldByName(string fieldName, int siteId);

        /// <summary>
        /// Gets the field by name, site Id, and field type Id
        /// </summary>
        Field GetFieldByNameSiteIdFieldType(string fieldName, int siteId, int fieldTypeId);

        /// <summary>
        /// Gets the custom fields for the content type across all sites, unlike GetCustomFields
        /// which is limited to one site.
        /// </summary>
        FieldCollection GetAllCustomFields(ContentType fieldContentType);

        /// <summary>
        /// Gets the fields of a site for a content type, of any field type.
        /// </summary>
        FieldCollection RetrieveFields(int siteId, ContentType fieldContentType);

        /// <summary>
        /// Same as the overload above but also restricted to one field type.
        /// </summary>
        FieldCollection RetrieveFields(int siteId, ContentType fieldContentType, FieldType fieldType);
    }
}
