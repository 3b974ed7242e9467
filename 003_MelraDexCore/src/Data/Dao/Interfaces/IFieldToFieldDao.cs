using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="FieldToField" /> objects.
    /// </summary>
    public interface IFieldToFieldDao : IDao<FieldToField>
    {
        /// <summary>
        /// Gets the field to field mappings by source field.
        /// </summary>
        /// <param name="sourceField">The source field.</param>
        /// <returns>The field to field mappings by source field.</returns>
        FieldToFieldCollection GetFieldToFieldsBySource(int sourceField);

        /// <summary>
        /// Gets the field to field mappings by prerequisite field.
        /// </summary>
        /// <param name="prerequisiteField">The prerequisite field.</param>
        /// <returns>The field to field mappings by prerequisite field.</returns>
        FieldToFieldCollection GetFieldToFieldsByPrerequisite(int prerequisiteField);

        /// <summary>
        /// Gets the field to field mappings by destination field.
        /// </summary>
        /// <param name="destinationField">The destination field.</param>
        /// <returns>The field to field mappings by destination field.</returns>
        FieldToFieldCollection GetFieldToFieldsByDestination(int destinationField);

        /// <summary>
        /// Gets the field to field by source and destination.
        /// </summary>
        /// <param name="sourceField">The source field.</param>
        /// <param name="destinationField">The destination field.</param>
        /// <returns>The field to field by source and destination.</returns>
        FieldToField GetFieldToFieldBySourceAndDestination(int sourceField, int destinationField);

        /// <summary>
        /// Deletes field mappings by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteFieldMappingsBySite(int siteId);
    }
}
