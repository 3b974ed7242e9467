/*
 * Extends the generic IDao contract for segments with site-scoped reads, a site-wide delete and a
 * filtered, paged listing.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface ISegmentDao : IDao<Segment>
    {
        SegmentCollection GetSegmentsBySite(int siteId);
        SegmentCollection GetSegmentsBySiteAndType(int siteId, SegmentType type, int? segmentStatus);
        void DeleteSegmentsBySiteId(int siteId);
        /// <summary>
        /// Sort column and order arrive as plain strings, and segmentTypeId is optional.
        /// </summary>
        SegmentCollection GetSegmentsBySiteIdFilteringAndPaging(int siteId, int startIndex, int endIndex, string segmentName, int? segmentTypeId, string sortBy, string sortOrder, int campaignStatus);
    }
}
