/*
 * Declares OnetimeSchedule access over IDao, with a read and a delete by schedule id and a delete
 * by site id.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IOnetimeScheduleDao: IDao<OnetimeSchedule>
    {
        void DeleteOnetimeSchedule( int scheduleId );
        OnetimeSchedule GetOnetimeSchedule( int scheduleId );
        void DeleteOnetimeScheduleBySiteId(int siteId);
    }
}
