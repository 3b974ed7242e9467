/*
 * Reads predefined pages in three ways: all of them, those for one site id, or a single page
 * looked up by its name string.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
	public interface IPredefinedPageDao : IDao<Data.Entities.PredefinedPage>
	{
		MelraDex.Core.Data.Collections.PredefinedPageCollection GetAllPredefinedPages();
		MelraDex.Core.Data.Collections.PredefinedPageCollection GetPredefinedPagesForSite(int siteId);
		MelraDex.Core.Data.Entities.PredefinedPage GetPredefinedPage(string pageName);
	}
}
