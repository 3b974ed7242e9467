/*
 * Holds LeadFieldOption entities; GetEnabled lazily yields only options with Enabled set, keeping
 * their stored order.
 */
using System;
using System.Collections.Generic;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class LeadFieldOptionCollection : EntityCollection<LeadFieldOption>
    {
        public IEnumerable<LeadFieldOption> GetEnabled()
        {
            foreach (LeadFieldOption option in Items)
                if (option.Enabled) yield return option;
        }
    }
}
