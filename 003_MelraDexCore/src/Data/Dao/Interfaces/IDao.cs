using MelraDex.Core.Caching;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Exposes basic save, update and delete methods.
    /// </summary>
    /// <typeparam name="T">Entity for dao operations</typeparam>
    public interface IDao<T> where T : EntityBase, new()
    {
        /// <summary>
        ///  Gets the entity against the given Id.
        /// </summary>
        /// <param name="id">The id for which entity is to be retrieved.</param>
        /// <returns>Entity against the given Id.</returns>
        T GetById(int id);

        /// <summary>
        /// Insert or update operation.
        /// </summary>
        /// <param name="entity">Entity to be saved.</param>
        [ClearCache]
        void Save(T entity);

        /// <summary>
        /// Saves like Save but clears cache for every site, not only the entity's own; use it for
        /// entities shared across sites, at the cost of more cache reloads.
        /// </summary>
        [ClearCache(true)]
        void SaveAndClearAllSiteCache(T entity);

        /// <summary>
        /// Deletion Method
        /// </summary>
        /// <param name="entity">Entity to be deleted</param>
        [ClearCache]
        void Delete(T entity);

        /// <summary>
        /// Deletes the entity from the database against the given id.
        /// </summary>
        /// <param name="id">The entity id.</param>
        [ClearCache]
        void DeleteById(int id);
    }
}
