/*
 * Adds to IDao for Metadata a single lookup by name.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IMetadataDao: IDao<Metadata>
    {
        Metadata GetMetadata(string name);
    }
}
