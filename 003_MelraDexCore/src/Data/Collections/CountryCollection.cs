/*
 * Holds Country entities; GetEnabled yields those with Enabled set in stored order, evaluated
 * afresh each time it is enumerated.
 */
using System;
using System.Collections.Generic;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class CountryCollection : EntityCollection<Country>
    {
        public IEnumerable<Country> GetEnabled()
        {
            foreach (Country country in Items)
                if (country.Enabled) yield return country;
        }
    }
}
