/*
 * Serializable list of ExhibitionCategoryToExhibitionVendor link entities, built on
 * EntityCollection.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class ExhibitionCategoryToExhibitionVendorCollection : EntityCollection<ExhibitionCategoryToExhibitionVendor>
    {
    }
}
