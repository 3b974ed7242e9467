/*
 * Declares data access for segment conditions beyond the generic IDao contract: lookups by segment
 * field or field type, and bulk deletes keyed by site, segment or segment field.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface ISegmentConditionDao : IDao<SegmentCondition>
    {
        SegmentConditionCollection GetSegmentConditionsBySegmentField(int segmentFieldId);
        void DeleteSegmentConditionsBySiteId(int siteId);
        void DeleteSegmentConditionBySegmentId(int segmentId);
        void DeleteSegmentConditionBySegmentFieldId(int segmentFieldId);
        SegmentConditionCollection GetSegmentConditionsByFieldType(int fieldType);
    }
}
