using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="FieldOptionToFieldOption" /> objects.
    /// </summary>
    public interface IFieldOptionToFieldOptionDao : IDao<FieldOptionToFieldOption>
    {

        /// <summary>
        /// Gets the field to field option mappings
        /// </summary>
        /// <param name="sourceField">The id of the source newsletter field.</param>
        /// <param name="destinationField">The id of the destination newsletter field.</param>
        /// <returns>The field to field option mappings.</returns>
        FieldOptionToFieldOptionCollection GetFieldOptionToFieldOptions(int sourceField, int destinationField);

        /// <summary>
        /// Deletes the field option to field option mappings.
        /// </summary>
        /// <param name="sourceField">The id of the source newsletter field.</param>
        /// <param name="destinationField">The id of the destination newsletter field.</param>
        void DeleteFieldOptionToFieldOptions(int sourceField, int destinationField);

        /// <summary>
        /// Deletes Field Option Mappings by site id.
        /// </summary>
        /// <param name="siteId">The site id of the site of which matchings are to be deleted.</param>
        void DeleteFieldOptionMappingsBySite(int siteId);
    }
}
