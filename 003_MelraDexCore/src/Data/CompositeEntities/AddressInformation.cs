/*
 * Pairs an address with its contact link record and turns the address into text, giving an empty
 * string when no address is set.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class AddressInformation
    {
        public Address Address { get; set; }
        public ContactAddress ContactAddress { get; set; }

        public string GetFullAddress()
        {
            if (Address != null)
            {
                return Address.GetFullAddress();
            }

            return string.Empty;
        }
    }
}
