using System;

using MelraDex.Core.Collections;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    /// <summary>
    /// Typed list built on the MelraDex.Core.Collections Collection type, not EntityCollection.
    /// </summary>
    [Serializable]
    public class ProductVendorPriceInformationCollection : Collection<ProductVendorPriceInformation>
    {
    }
}
