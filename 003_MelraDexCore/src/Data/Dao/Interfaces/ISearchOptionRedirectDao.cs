using MelraDex.Core.Caching;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on SearchOptionRedirect types within the data access layer
	/// </summary>
	public interface ISearchOptionRedirectDao : IDao<SearchOptionRedirect>
	{
		/// <summary>
		/// Takes the source option id.
		/// </summary>
		SearchOptionRedirect GetSearchOptionRedirectBySource(int sourceOptionId);

		/// <summary>
		/// Site-wide delete, marked ClearCache(false).
		/// </summary>
		[ClearCache(false)]
		void DeleteSearchOptionRedirectsBySiteId(int siteId);
	}
}
