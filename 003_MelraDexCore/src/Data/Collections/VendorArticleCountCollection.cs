/*
 * Serializable typed list of VendorArticleCounts entities built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class VendorArticleCountCollection : EntityCollection<VendorArticleCounts>
    {
    }
}
