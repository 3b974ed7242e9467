/*
 * States a list subscription can be in; Subscribed, the first member, is the default.
 */
namespace MelraDex.BulkEmail
{
    public enum MailListStatus
    {
        Subscribed,
        Unsubscribed,
        Cleaned,
        Updated,
    }
}
