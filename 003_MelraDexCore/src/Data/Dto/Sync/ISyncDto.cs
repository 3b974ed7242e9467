/*
 * Contract for sync DTOs that fill their own fields from a NullableDataReader.
 */
namespace MelraDex.Core.Data.Dto.Sync
{
    public interface ISyncDto
    {
        void PopulateEntityFromReader(NullableDataReader reader);
    }
}
