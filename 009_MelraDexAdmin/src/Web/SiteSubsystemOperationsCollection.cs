/*
 * An ordered list of per-site permission entries that AdminContext fills and then searches by
 * SiteId.
 */
using System.Collections.ObjectModel;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Admin.Web
{
    public class SiteSubsystemOperationsCollection : Collection<SiteSubsystemOperations>
    { 

        
        public SiteSubsystemOperationsCollection()
        {
        }
    }
}
