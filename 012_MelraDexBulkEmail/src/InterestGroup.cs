/*
 * A single interest as a name and value pair, held in BulkEmailUser.Interests.
 */
namespace MelraDex.BulkEmail
{
    public class InterestGroup
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
