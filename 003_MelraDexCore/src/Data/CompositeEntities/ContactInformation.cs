/*
 * Collects a contact with its addresses, phones, websites and emails, plus two location lists for
 * modified and deleted entries. Every collection is readonly and created with the object, so
 * callers add to the existing instances. The three Get methods hand the formatting to the email,
 * address and phone collections, and each of those turns its items into one string.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ContactInformation
    {
        private readonly AddressInformationCollection _addressInformationCollection = new AddressInformationCollection();
        private readonly PhoneInformationCollection _phones = new PhoneInformationCollection();
        private readonly WebsiteInformationCollection _websites = new WebsiteInformationCollection();
        private readonly EmailInformationCollection _emails = new EmailInformationCollection();
        private readonly ContentLocationCollection _modifiedLocations = new ContentLocationCollection();
        private readonly ContentLocationCollection _deletedLocations = new ContentLocationCollection();

        public Contact Contact { get; set; }
        public AddressInformationCollection Addresses { get { return _addressInformationCollection; } }
        public PhoneInformationCollection Phones { get { return _phones; } }
        public WebsiteInformationCollection Websites { get { return _websites; } }
        public EmailInformationCollection Emails { get { return _emails; } }

        /// <summary>
        /// Delegates entirely to the email collection, so the separator and any handling of empty
        /// entries are decided there.
        /// </summary>
        public string GetContactEmails()
        {
            return Emails.GetEmails();
        }

        public string GetContactAddresses()
        {
            return Addresses.GetAddressesAsString();
        }

        public string GetContactPhones()
        {
            return Phones.GetPhoneNumbers();
        }

        public ContentLocationCollection ModifiedLocations { get { return _modifiedLocations; } }
        public ContentLocationCollection DeletedLocations { get { return _deletedLocations; } }
    }
}
