using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data Access Layer that manages records in the Subsystem table.
    /// </summary>
    public interface ISubsystemDao : IDao<Subsystem>
    {
        /// <summary>
        /// Returns a list of subsystems.
        /// </summary>
        /// <returns>Collection of subystems.</returns>
        SubsystemCollection GetSubsystems();
    }
}
