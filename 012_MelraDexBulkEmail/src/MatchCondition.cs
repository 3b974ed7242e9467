/*
 * Whether any or all segment options must match; Any is the default.
 */
namespace MelraDex.BulkEmail
{
    public enum MatchCondition
    {
        Any,
        All
    }
}
