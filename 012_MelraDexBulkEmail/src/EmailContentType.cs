/*
 * Email body formats; None, the first member, is the default value.
 */
namespace MelraDex.BulkEmail
{
    public enum EmailContentType
    {
        None,
        Html,
        Text,
    }
}
