using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on SegmentAdditionalEmail types within the data access layer
	/// </summary>
	
	public interface ISegmentAdditionalEmailDao : IDao<SegmentAdditionalEmail>
	{

		/// <summary>
		/// Has no paging or sorting; the overload below adds both.
		/// </summary>
		SegmentAdditionalEmailCollection GetSegmentAdditionalEmailsBySegment(int segmentId);
		
		/// <summary>
		/// This method gets and returns a collection of the Additional Emails for advanced segment based on segment id.
		/// </summary>
		/// <param name="segmentId">The id of the Segment.</param>
		/// <param name="startIndex">The start row index.</param>
		/// <param name="endIndex">The end row index.</param>
		/// <param name="sortBy">The column to be sorted </param>
		/// <param name="sortOrder">The direction to be sorted on.</param>		
		/// <returns>SegmentAdditionalEmailCollection</returns>
		SegmentAdditionalEmailCollection GetSegmentAdditionalEmailsBySegment(int segmentId, int startIndex, int endIndex, string sortBy, string sortOrder);

		/// <summary>
		/// This method deletes all Additional Emails for the Site
		/// </summary>
		/// <param name="siteId">The id of the Site.</param>
		void DeleteSegmentAdditionalEmailsBySiteId(int siteId);



		/// <summary>
		///This method deletes all Additional Emails based on segment id.
		/// </summary>
		/// <param name="segmentId">The id of the Segment.</param>
		void DeleteSegmentAdditionalEmailsBySegmentId(int segmentId);
	}
}
