/*
 * Typed list of RapidProductUpdates entities, not itself marked Serializable.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    public class RapidProductUpdateCollection : EntityCollection<RapidProductUpdates>
    {
    }
}
