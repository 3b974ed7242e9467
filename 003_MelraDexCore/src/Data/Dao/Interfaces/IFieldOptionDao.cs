using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="FieldOption" /> objects.
    /// </summary>
    public interface IFieldOptionDao : IDao<FieldOption>
    {
        /// <summary>
        /// Gets the mapping options for a particular mapping.
        /// </summary>
        /// <param name="fieldId">The id of the mapping for which options are to be retrieved.</param>
        /// <returns>The mapping options for a particular mapping</returns>
        FieldOptionCollection GetFieldOptions(int fieldId);

        /// <summary>
        /// Gets all field options.
        /// </summary>
        /// <param name="fieldId">The field id.</param>
        /// <returns> An instance of FieldOptionCollection</returns>
        FieldOptionCollection GetAllFieldOptions(int fieldId);

        /// <summary>
        /// Deleted the field options related to field.
        /// </summary>
        /// <param name="fieldId">The id of the field for which options are to be removed.</param>
        void DeleteFieldOptions(int fieldId);

        /// <summary>
        /// Deletes the field option list by site id.
        /// </summary>
        /// <param name="siteId">The id of the site for which options are to be removed.</param>
        void DeleteFieldOptionListBySiteId(int siteId);

        /// <summary>
        /// Gets the field options by site id field type.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="fieldContentType">Type of the field content.</param>
        FieldOptionCollection GetFieldOptionsBySiteIdFieldType(int siteId, ContentType fieldContentType);

        /// <summary>
        /// Gets the options whose ids are in the delimited string, in one query regardless of which
        /// field they belong to.
        /// </summary>
        FieldOptionCollection GetFieldOptions(string fieldOptionIds);
    }
}
