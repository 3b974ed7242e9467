/*
 * Holds one group's id, name and subscriber count within a list grouping.
 */
namespace MelraDex.BulkEmail
{
    public class BulkEmailListGroup
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Subscribers { get; set; }
    }
}
