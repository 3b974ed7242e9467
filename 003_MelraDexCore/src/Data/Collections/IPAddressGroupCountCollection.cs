using System;

using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Collections;


namespace MelraDex.Core.Data.Collections
{
    /// <summary>
    /// Typed list built on the MelraDex.Core.Collections Collection type, not EntityCollection.
    /// </summary>
    [Serializable]
    public class IPAddressGroupCountCollection : Collection<IPAddressGroupCount>
    {
    }
}
