/*
 * Serializable list of composite ProductArticleInformation records, with EntityCollection's
 * AddRange and TotalCount.
 */
using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class ProductArticleInformationCollection : EntityCollection<ProductArticleInformation>
    {
    }
}
