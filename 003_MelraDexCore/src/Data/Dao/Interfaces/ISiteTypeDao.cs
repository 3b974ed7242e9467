/*
 * Extends the generic IDao contract for site types with a single parameterless list read.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface ISiteTypeDao : IDao<SiteType>
    {
        SiteTypeCollection GetSiteTypeList();
    }
}
