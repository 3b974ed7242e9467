using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on PublicUserEmailOptOut types within the data access layer
	/// </summary>
	public interface IPublicUserEmailOptOutDao : IDao<PublicUserEmailOptOut>
	{
		/// <summary>
		/// Returns all PublicUserEmailOptouts for a specific PublicUser
		/// </summary>		
		/// <param name="publicUserId">Id of the PublicUser needing the PublicUserEmailOptOuts</param>
		/// <returns>PublicUserEmailOptOutCollection</returns>
		PublicUserEmailOptOutCollection GetPublicUserEmailOptoutsForPublicUser(int publicUserId);
	}
}
