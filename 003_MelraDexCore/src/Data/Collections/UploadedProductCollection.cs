/*
 * Serializable EntityCollection of UploadProduct entities, adding no members of its own.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class UploadedProductCollection : EntityCollection<UploadProduct>
    {
    }
}
