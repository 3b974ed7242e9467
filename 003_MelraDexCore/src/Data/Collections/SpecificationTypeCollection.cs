/*
 * Holds SpecificationType entities and overrides ToString to dump every item for inspection.
 */
using System;
using System.Text;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	[Serializable]
	public class SpecificationTypeCollection : EntityCollection<SpecificationType>
	{
		public override string ToString()
        {
            // Starts from the base class text, then appends one newline-prefixed
            // "SpecificationType = ..." line per item using each item's ToString.
            var sb = new StringBuilder(base.ToString());
            foreach (SpecificationType specificationType in this)
            {
                sb.AppendFormat("\nSpecificationType = {0}", specificationType.ToString());
            }
            return sb.ToString();
        }
	}
}
