/*
 * Holds ListMember entries alongside a Total count that is set separately from Data.
 */
using System.Collections.Generic;

namespace MelraDex.BulkEmail
{
    public class ListMemberCollection
    {
        public int Total { get; set; }
        public List<ListMember> Data { get; set; }
    }
}
