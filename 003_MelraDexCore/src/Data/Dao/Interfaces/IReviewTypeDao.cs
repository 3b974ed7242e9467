using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on ReviewType types within the data access layer
	/// </summary>
	
	public interface IReviewTypeDao : IDao<ReviewType>
	{
		/// <summary>
		/// Gets all the ReviewTypes of the specified Site.
		/// </summary>
		/// <param name="siteId">The id of the Site.</param>
		/// <returns>ReviewTypeCollection</returns> 
		ReviewTypeCollection GetReviewTypeBySiteId(int siteId);

		/// <summary>
		/// Narrows the site's review types to one article type.
		/// </summary>
		ReviewTypeCollection GetReviewTypeBySiteIdArticleType(int siteId, int articleTypeId);

		/// <summary>
		/// This method overides the GetReviewType with more sorting and paging options.  
		/// </summary>
		/// <param name="siteId">The unique id of the site.</param>
		/// <param name="pageSize">The 2 digit size for the number of results to be returned.</param>
		/// <param name="pageIndex">The 2 digit page number to be returned.</param>
		/// <returns>ReviewTypeCollection</returns>
		ReviewTypeCollection GetReviewType(int siteId, int pageSize, int pageIndex);

		/// <summary>
		/// Takes only the site id.
		/// </summary>
		ReviewTypeCollection GetReviewTypesWithForms(int siteId);
	}
}
