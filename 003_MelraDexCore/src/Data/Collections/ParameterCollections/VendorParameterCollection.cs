/*
 * Concrete BaseParameterCollection for VendorParameter items, inheriting the ParameterType lookups
 * and AddRange.
 */
using System;

using MelraDex.Core.Data.Entities.Parameters;

namespace MelraDex.Core.Data.Collections.ParameterCollections
{
    [Serializable]
    public class VendorParameterCollection : BaseParameterCollection<VendorParameter> { }
}
