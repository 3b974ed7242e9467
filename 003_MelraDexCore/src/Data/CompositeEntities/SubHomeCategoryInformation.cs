/*
 * Pairs a sub home record with a category name string as a serializable holder with no logic.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class SubHomeCategoryInformation
    {
        public SubHome SubHome { get; set; }
        public string CategoryName { get; set; }
    }
}
