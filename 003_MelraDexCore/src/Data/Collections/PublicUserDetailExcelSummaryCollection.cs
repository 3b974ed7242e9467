using MelraDex.Core.Collections;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    /// <summary>
    /// Built on the MelraDex.Core.Collections Collection type and not marked Serializable.
    /// </summary>
    public class PublicUserDetailExcelSummaryCollection : Collection<PublicUserDetailExcelSummary>
    {
    }
}
