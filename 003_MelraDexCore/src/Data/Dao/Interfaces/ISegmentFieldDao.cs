/*
 * Adds to the generic IDao contract for segment fields a read by segment and deletes by site or by
 * segment.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface ISegmentFieldDao : IDao<SegmentField>
    {
        SegmentFieldCollection GetSegmentFieldsBySegment(int segmentId);
        void DeleteSegmentFieldsBySiteId(int siteId);
        void DeleteSegmentFieldBySegmentId(int segmentId);
    }
}
