/*
 * Lead and vendor data for a real-time lead API call, marked Serializable so BinaryFormatter can
 * write it as a Message payload.
 */
using System;

namespace MelraDex.Messaging.Models
{
    [Serializable]
    public class RealTimeLeadApiMessage
    {
        public Int32 LeadId { get; set; }

        public Int32 VendorId { get; set; }

        public Int32 SiteId { get; set; }

        public String VendorLeadApiUrl { get; set; }

        public String VisitorKey { get; set; }

        public String RefererUrl { get; set; }

        public VendorApiType VendorApiType { get; set; }
    }
}
