/*
 * Holds Salutation entities; GetEnabled lazily yields those with Enabled set, keeping stored
 * order, and yields nothing for an empty collection.
 */
using System;
using System.Collections.Generic;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class SalutationCollection : EntityCollection<Salutation>
    {
        /// <summary>
        /// Retrievs all enabled salutations of users
        /// </summary>
        public IEnumerable<Salutation> GetEnabled()
        {
            foreach (Salutation salutation in Items)
                if (salutation.Enabled) yield return salutation;
        }
    }
}
