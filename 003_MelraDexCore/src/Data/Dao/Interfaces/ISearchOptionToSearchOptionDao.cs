/*
 * Declares lookup of SearchOptionToSearchOption links by child option, and deletes of those links
 * by child option, search group, parent and child pair, or site.
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on SearchOptionToSearchOption types within the data access layer
	/// </summary>
	public interface ISearchOptionToSearchOptionDao : IDao<SearchOptionToSearchOption>
	{
		SearchOptionToSearchOptionCollection GetSearchOptionToSearchOptionsByChildOptionId(int childOptionId);

		/// <summary>
		/// Every delete here carries ClearCache(false), while the lookup carries no cache
		/// attribute.
		/// </summary>
		[ClearCache(false)]
		void DeleteSearchOptionToSearchOptionByChildOptionId(int childOptionId);

		[ClearCache(false)]
		void DeleteSearchOptionToSearchOptionByChildOptionIdBySearchGroupId(int searchGroupId);

		[ClearCache(false)]
		void DeleteSearchOptionToSearchOptionByParentAndChildOptionId(int parentOptionId, int childOptionId);

		[ClearCache(false)]
		void DeleteSearchOptionToSearchOptionsBySiteId(int siteId);
	}
}
