/*
 * Reads the default modules of one predefined page, selected by its page id.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
	public interface IPredefinedPageModuleDao : IDao<Data.Entities.PredefinedPageModule>
	{
		MelraDex.Core.Data.Collections.PredefinedPageModuleCollection GetDefaultModules(int pageId);
	}
}
