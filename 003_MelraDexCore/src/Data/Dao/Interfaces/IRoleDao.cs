using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on Role types within the data access layer
	/// </summary>
	public interface IRoleDao : IDao<Role>
	{
		/// <summary>
		/// Has no site filter.
		/// </summary>
		RoleCollection GetRoles();

		/// <summary>
		/// Looks up a role by its name.
		/// </summary>
		Role GetRoleByName(string roleName);
	}
}
