using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Data Access Layer that manages records in the adminUis_SubsystemOperation table.
	/// </summary>	
	public interface ISubsystemOperationDao : IDao<SubsystemOperation>
	{
		/// <summary>
		/// Gets a collection of subsystem operations for a role.
		/// </summary>
		/// <param name="roleId">The role id.</param>
		/// <returns>The collection of subsystems operations.</returns>
		SubsystemOperationCollection GetSubsystemOperations (int roleId);

		/// <summary>
		/// Gets the subsystem operation.
		/// </summary>
		/// <param name="subsystemId">The subsystem id.</param>
		/// <param name="operationId">The operation id.</param>
		/// <returns>The subsystem operation.</returns>
		SubsystemOperation GetSubsystemOperation(int subsystemId, int operationId);
	}
}
