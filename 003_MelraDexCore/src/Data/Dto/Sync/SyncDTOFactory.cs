/*
 * Turns the next result set of a reader into a list of DTOs, one per row.
 */
using System.Collections.Generic;

namespace MelraDex.Core.Data.Dto.Sync
{
    public static class SyncDTOFactory
    {
        public static List<T> ProcessChildEntities<T>(NullableDataReader reader) where T : ISyncDto, new()
        {
            var items = new List<T>();
            // Moves to the next result set before reading, so repeated calls consume result sets
            // in order. With none left, the list comes back empty.
            if (reader.NextResult())
            {
                while (reader.Read())
                {
                    var item = new T();
                    item.PopulateEntityFromReader(reader);
                    items.Add(item);
                }
            }

            return items;
        }
    }
}
