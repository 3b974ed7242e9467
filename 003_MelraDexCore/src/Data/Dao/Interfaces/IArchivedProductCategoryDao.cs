using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data access for the category links of an archived product; only the inherited single-row operations are used.
    /// </summary>
    public interface IArchivedProductCategoryDao : IDao<ArchivedProductCategory>
    {
    }
}
