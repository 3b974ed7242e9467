/*
 * Holds MailingList entries alongside a Total count that is set separately from Data.
 */
using System.Collections.Generic;

namespace MelraDex.BulkEmail
{
    public class MailingListCollection
    {
        public int Total { get; set; }
        public List<MailingList> Data { get; set; }
    }
}
