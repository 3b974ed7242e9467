namespace MelraDex.BulkEmail
{
    /// <summary>
    /// One mailing list of a provider, as held in a MailingListCollection page.
    /// </summary>
    public class MailingList
    {
    }
}
