using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for storing <see cref="ProductTrackingInfo" /> objects; callers only insert
    /// through the inherited Save.
    /// </summary>
    public interface IProductTrackingInfo : IDao<ProductTrackingInfo>
    {
    }
}
