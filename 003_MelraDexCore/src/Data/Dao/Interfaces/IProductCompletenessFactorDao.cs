/*
 * Reads the completeness factors of one content item, identified by its ContentType and id. The
 * result can be narrowed by the factor's own ContentType and, for a single factor, by the factor's
 * id.
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	public interface IProductCompletenessFactorDao : IDao<Entities.ProductCompletenessFactor>
	{
		ProductCompletenessFactorCollection GetProductCompletenessFactors(ContentType contentType, int contentId);
		ProductCompletenessFactorCollection GetProductCompletenessFactors(ContentType contentType, int contentId, ContentType factorContentType);
		ProductCompletenessFactor GetProductCompletenessFactor(ContentType contentType, int contentId, ContentType factorContentType, int factorContentId);
	}
}
