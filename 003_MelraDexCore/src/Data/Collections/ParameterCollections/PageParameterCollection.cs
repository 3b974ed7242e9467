/*
 * Plain framework Collection of PageParameter items, without the ParameterType lookups the sibling
 * parameter collections inherit.
 */
using System;
using System.Collections.ObjectModel;

using MelraDex.Core.Data.Entities.Parameters;

namespace MelraDex.Core.Data.Collections.ParameterCollections
{
    [Serializable]
    public class PageParameterCollection : Collection<PageParameter> { }
}
