/*
 * Pairs a lead field with a collection of options. The collection exists from construction and has
 * only a getter, so options are added, not assigned.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class LeadFieldInformation
    {
        private LeadFieldOptionCollection _leadFieldOptionCollection = new LeadFieldOptionCollection();

        public LeadField LeadField { get; set; }
        public LeadFieldOptionCollection LeadOptions { get { return _leadFieldOptionCollection; } }
    }
}
