/*
 * Typed list of VendorOfficeSetup entities, not itself marked Serializable.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    public class VendorOfficeSetupCollection : EntityCollection<VendorOfficeSetup>
    {
    }
}
