/*
 * Declares an empty public class with no members or behaviour.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
	public class IElasticSearchUtility
	{
	}
}
