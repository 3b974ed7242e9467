namespace MelraDex.BulkEmail
{
    /// <summary>
    /// The sender and subject lines of a campaign mail. ToEmail is the address replies go to.
    /// </summary>
    public class EmailHeader
    {
        public string Subject { get; set; }
        public string FromName { get; set; }
        public string FromEmailAddress { get; set; }
        public string ToEmail { get; set; }
    }
}
