using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data Access Layer that manages records in the UserAgent table.
    /// </summary>	
    public interface IUserAgentDao : IDao<UserAgent>
    {
        /// <summary>
        /// Gets all user agents.
        /// </summary>
        /// <returns>All user agents.</returns>
        UserAgentCollection GetAllUserAgents();
    }
}
