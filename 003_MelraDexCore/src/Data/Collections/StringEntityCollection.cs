/*
 * EntityCollection over plain strings, not marked Serializable, keeping AddRange and TotalCount.
 */
namespace MelraDex.Core.Data.Collections
{
    public class StringEntityCollection : EntityCollection<string>
    {
  
    }
}
