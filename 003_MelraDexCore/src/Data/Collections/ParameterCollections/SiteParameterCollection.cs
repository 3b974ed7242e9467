/*
 * Concrete BaseParameterCollection for SiteParameter items, inheriting the ParameterType lookups
 * and AddRange unchanged.
 */
using System;

using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;

namespace MelraDex.Core.Data.Collections.ParameterCollections
{
    [Serializable]
    public class SiteParameterCollection : BaseParameterCollection<SiteParameter> { }
}
