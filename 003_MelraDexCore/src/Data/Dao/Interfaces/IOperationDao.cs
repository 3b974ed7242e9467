/*
 * Adds to IDao for Operation two readers: one by role and subsystem, and an overload by subsystem
 * alone.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IOperationDao: IDao<Operation>
    {
        OperationCollection GetOperations( int roleId, int subsystemId );
        OperationCollection GetOperations( int subsystemId );
    }
}
