/*
 * Base class for every entity in the domain. It holds the integer Id, and each subclass's ToString
 * starts with this "Id: n" line and appends its own fields.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace DALMELIO.Rapid.Domain.Common
{
    [SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes", Justification = "This namespace contains all key entities and actions in the domain of the application." ), Serializable]
    public abstract class DomainEntity
    {
        public int Id { get; set; }

        public override string ToString()
        {
            // The invariant culture keeps the Id text the same under any machine locale.
            return string.Format(CultureInfo.InvariantCulture,
                                 "Id: {0}",
                                 Id);
        }
    }
}
