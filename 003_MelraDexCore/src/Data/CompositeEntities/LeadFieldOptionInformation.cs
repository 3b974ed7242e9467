/*
 * Pairs a lead field option record with a field option as a serializable holder.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class LeadFieldOptionInformation
    {
        public LeadFieldOption LeadFieldOption { get; set; }
        public FieldOption FieldOption { get; set; }
    }
}
