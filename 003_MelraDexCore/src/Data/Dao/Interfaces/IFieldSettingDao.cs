using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data access for name/value settings per field; only the inherited single-row operations are used.
    /// </summary>
    public interface IFieldSettingDao : IDao<FieldSetting>
    {
    }
}
