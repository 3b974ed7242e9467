/*
 * Pairs a Field entity with a text string and a value string for it.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    public class FieldInfo
    {
        public Field FieldEntity { get; set; }

        public string FieldText { get; set; }
        
        public string FieldValue { get; set; }
    }
}
