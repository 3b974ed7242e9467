/*
 * Pairs a phone record with its contact link. GetPhoneNumber returns the number, or an empty
 * string when no phone is attached.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class PhoneInformation
    {
        public Phone Phone { get; set; }
        public ContactPhone ContactPhone { get; set; }

        public string GetPhoneNumber()
        {
            if (Phone != null)
            {
                return Phone.Number;
            }

            return string.Empty;
        }
    }
}
