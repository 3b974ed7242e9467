using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data Access Layer that manages records in the State table, read in full or by country.
    /// </summary>
    public interface IStateDao : IDao<State>
    {
        /// <summary>
        /// Used to get list of states.
        /// </summary>     
        /// <returns>StateCollection</returns>
        StateCollection GetStateCollection();

        /// <summary>
        /// Used to retrieve a collection of states by country id.
        /// </summary>
        /// <param name="countryId">countryId</param>
        /// <returns>StateCollection</returns>
        StateCollection GetStateCollectionByCountryId(int countryId);
    }
}
