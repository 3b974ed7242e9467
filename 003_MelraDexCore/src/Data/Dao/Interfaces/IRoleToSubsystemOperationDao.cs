using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Interface to specify methods on RoleToSubsystemOperation within the data access layer
    /// </summary>
    public interface IRoleToSubsystemOperationDao : IDao<RoleToSubsystemOperation>
    {
        /// <summary>
        /// Returns the RoleToSubsystemOperation
        /// </summary>
        /// <param name="roleId"></param>
        /// <param name="subsystemId"></param>
        /// <param name="operationId"></param>
        /// <returns></returns>
        RoleToSubsystemOperation GetRoleToSubsystemOperation(int roleId, int subsystemId, int operationId);

        /// <summary>
        /// Deletes a RoleToSubsystemOperation's
        /// </summary>
        /// <param name="roleId">Specifies role to limit delete to</param>
        void DeleteRoleToSubsystemOperations(int roleId);
    }
}
