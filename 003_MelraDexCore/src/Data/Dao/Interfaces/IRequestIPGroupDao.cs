using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{

	/// <summary>
	/// Interface for the RequestIPAddressGroup
	/// </summary>
	public interface IRequestIPGroupDao:IDao<RequestIPGroup>
	{
		
		/// <summary>
		/// will return all the IP groups
		/// </summary>
		/// <returns></returns>
		IPGroupCollection GetAllIPAddressGroups();

        /// <summary>
        /// Get IPAddressGroup count
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="sortBy"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
		IPAddressGroupCountCollection GetIPAddressGroupCount(int pageSize, int pageIndex, string sortBy, string sortOrder);
        /// <summary>
        /// Pages the group counts the same way as GetIPAddressGroupCount, but without sort
        /// arguments.
        /// </summary>
        IPAddressGroupCountCollection GetIPAddressGroupCountWithPaging(int pageSize, int pageIndex);
	}
}
