/*
 * Holds a module instance id as a string, its result text and an integer count.
 */
namespace MelraDex.Core.Data.CompositeEntities
{
    public class SearchResultData
	{
		public string ModuleInstanceId
		{ get; set; }

		public string SearchResultModuleText
		{ get; set; }

		public int SearchResultModuleCounts
		{ get; set; }
	}
}
