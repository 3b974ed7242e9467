/*
 * Pairs an email record with its contact link. GetEmailText returns the address, or an empty
 * string when no email is attached.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class EmailInformation
    {
        public Email Email { get; set; }
        public ContactEmail ContactEmail { get; set; }

        public string GetEmailText()
        {
            if (Email != null)
            {
                return Email.EmailAddress;
            }

            return string.Empty;
        }
    }
}
