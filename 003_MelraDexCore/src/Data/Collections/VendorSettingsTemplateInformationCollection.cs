/*
 * Composite VendorSettingsTemplateInformation records in an EntityCollection, not marked
 * Serializable.
 */
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    public class VendorSettingsTemplateInformationCollection : EntityCollection<VendorSettingsTemplateInformation>
    {
    }
}
