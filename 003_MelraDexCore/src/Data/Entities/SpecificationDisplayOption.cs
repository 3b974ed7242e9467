/*
 * Bit flags for where a specification shows. ShowInAll is 15, the union 1|2|4|8 of the four single
 * places.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Flags]
    public enum SpecificationDisplayOption
    {
        None = 0,
        ShowInVerticalMatrix = 1,
        ShowInComparePage = 2,
        ShowInProductDetailPage = 4,
        ShowInVendorDetailPage = 8,
        ShowInAll = 15
    }
}
