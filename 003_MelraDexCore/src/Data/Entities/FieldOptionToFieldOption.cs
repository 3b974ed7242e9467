/*
 * Maps an option of a source field to an option of a destination field, keeping both field ids
 * alongside the two option ids.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class FieldOptionToFieldOption : EntityBase   
    {
        public int SourceFieldId { get; set; }
        public int DestinationFieldId { get; set; }
        public int SourceFieldOptionId { get; set; }
        public int DestinationFieldOptionId { get; set; }
    }
}
