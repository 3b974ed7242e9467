/*
 * Holds a vendor settings template currency together with two location lists, one for updated and
 * one for deleted locations. Both lists are readonly and created with the object, so callers add
 * to them rather than replace them.
 */
using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [Serializable]
    public class VendorSettingsTemplateCurrencyLocation
    {
        private readonly ContentLocationCollection _updatedLocations = new ContentLocationCollection();
        private readonly ContentLocationCollection _deletedLocations = new ContentLocationCollection();

        public ContentLocationCollection UpdatedLocations { get { return _updatedLocations; } }
        public ContentLocationCollection DeletedLocations { get { return _deletedLocations; } }
        public VendorSettingsTemplateCurrency VendorSettingsTemplateCurrency { get; set; }
    }
}
