/*
 * A mailing list member identified only by its email address.
 */
namespace MelraDex.BulkEmail
{
    public class ListMember
    {
        public string Email { get; set; }
    }
}
