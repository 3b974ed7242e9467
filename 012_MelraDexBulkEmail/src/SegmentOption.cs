/*
 * One segment rule given as field, condition and value strings.
 */
namespace MelraDex.BulkEmail
{
    public class SegmentOption
    {
        public string Field { get; set; }
        public string Condition { get; set; }
        public string Value { get; set; }
    }
}
