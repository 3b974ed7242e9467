/*
 * Describes a job for a vendor on a site: status and state, data and rule file names, an order, an
 * Emails string, and separate error and warning flags with messages.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class RapidJob : EntityBase
    {
        public int VendorId { get; set; }
        public RapidStatus Status { get; set; }
        public RapidState State { get; set; }
        public string DataFileName { get; set; }
        public string RuleFile { get; set; }
        public int Order { get; set; }
        public string Emails { get; set; }
        public bool IsError { get; set; }
        public string ErrorMessage { get; set; }
        public int SiteId { get; set; }
        public bool IsWarning { get; set; }
        public string WarningMessage { get; set; }
    }
}
