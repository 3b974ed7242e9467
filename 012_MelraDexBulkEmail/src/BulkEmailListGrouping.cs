/*
 * Names a grouping by id and holds the BulkEmailListGroup entries it contains.
 */
using System.Collections.Generic;

namespace MelraDex.BulkEmail
{
    public class BulkEmailListGrouping
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<BulkEmailListGroup> Groups { get; set; }
    }
}
