/*
 * Reads and writes contacts together with their addresses, phones, websites and emails. Each
 * detail is stored as a detail row plus a link row that ties it to a contact id. Reads build a
 * ContactInformation by loading the contact, then, for each detail kind, loading the link rows and
 * fetching the detail each one points to. SaveContactInformation runs inside one TransactionScope:
 * it saves the contact, saves each detail before its link so the link can take the detail's id,
 * and finally deletes stored links, with their details, that the incoming lists no longer hold.
 * DeleteContactInformation removes every detail kind before the contact itself, and every data
 * access goes through a DAO created from DaoFactory inside the method that uses it.
 */
namespace MelraDex.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Transactions;

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.CompositeEntities;
    using MelraDex.Core.Data.Dao.Interfaces;
    using MelraDex.Core.Data.Entities;

    /// <summary>
    /// Declares no fields; each method creates the DAOs it needs, so calls only depend on one
    /// another where one method calls another.
    /// </summary>
    public class ContactService : ServiceBase, IContactService
    {
        #region Public Methods and Operators

        /// <summary>
        /// Loads the contact by id and then fills the four detail lists. The detail lookups use the
        /// same id and run independently of the contact lookup. ModifiedLocations is not filled
        /// here.
        /// </summary>
        public ContactInformation GetContactInformation(int contactId)
        {
            ContactInformation contactInformation = new ContactInformation { Contact = GetContact(contactId) };

            contactInformation.Addresses.AddRange(this.GetAddressInformations(contactId));

            contactInformation.Phones.AddRange(this.GetPhoneInformations(contactId));

            contactInformation.Websites.AddRange(this.GetWebsiteInformations(contactId));

            contactInformation.Emails.AddRange(this.GetEmailInformations(contactId));

            return contactInformation;
        }

        /// <summary>
        /// Uses the given contact as it is, without reloading it, and reads contact.Id for the
        /// detail lookups, so contact must not be null.
        /// </summary>
        public ContactInformation GetContactInformation(Contact contact)
        {
            ContactInformation contactInformation = new ContactInformation { Contact = contact };

            contactInformation.Addresses.AddRange(this.GetAddressInformations(contact.Id));

            contactInformation.Phones.AddRange(this.GetPhoneInformations(contact.Id));

            contactInformation.Websites.AddRange(this.GetWebsiteInformations(contact.Id));

            contactInformation.Emails.AddRange(this.GetEmailInformations(contact.Id));

            return contactInformation;
        }

        /// <summary>
        /// Maps the ASP.NET user id to the application user, then delegates with
        /// ContactEntityType.User and that user's Id. It expects the lookup to find a user, since
        /// user.Id is read directly.
        /// </summary>
        public ContactInformation GetContactInformation(Guid aspNetUserId)
        {
            var user = DaoFactory.CreateDao<IUserDao>().GetUserByAspNetUserId(aspNetUserId);

            return this.GetContactInformation(ContactEntityType.User, user.Id);
        }

        /// <summary>
        /// Maps the owning entity, given as type plus id, to a single contact id and loads through
        /// the id overload.
        /// </summary>
        public ContactInformation GetContactInformation(ContactEntityType contactEntityType, int contactEntityId)
        {
            int contactId =
                DaoFactory.CreateDao<IContactDao>().GetContactIdByContactEntityTypeId(contactEntityType, contactEntityId);
            return this.GetContactInformation(contactId);
        }

        /// <summary>
        /// Builds at most two entries. The first is the first general contact found for the entity
        /// and location. The second, added only when there are several, is the first contact whose
        /// four CountryFlag values all equal long.MaxValue. Example: contacts A, B, C where only C
        /// has all four flags at long.MaxValue give [A, C]; a single contact A gives [A]; no
        /// contacts give an empty collection.
        /// </summary>
        public ContactInformationCollection GetVendorContactInformation(
            ContactEntityType contactEntityType,
            int contactEntityId,
            GeoLocation location)
        {
            var result = new ContactInformationCollection();
            ContactCollection contactCollection = DaoFactory.CreateDao<IContactDao>().GetContacts(
                contactEntityType,
                contactEntityId,
                ContactType.GeneralContact, location);
            // Index 0 is read only after this count check, so no matches return the empty
            // collection.
            if (contactCollection.Count > 0)
            {
                result.Add(this.GetContactInformation(contactCollection[0]));
                if (contactCollection.Count > 1)
                {
                    // The search covers the whole collection, index 0 included, and needs all four
                    // flags at long.MaxValue; a contact with even one lower flag is passed over.
                    Contact countryContactCollection =
                        contactCollection.FirstOrDefault(
                            (c) =>
                            c.CountryFlag1 == long.MaxValue && c.CountryFlag2 == long.MaxValue
                            && c.CountryFlag3 == long.MaxValue && c.CountryFlag4 == long.MaxValue);
                    if (countryContactCollection != null)
                    {
                        result.Add(this.GetContactInformation(countryContactCollection));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Performs the same lookup as the entity-type GetContactInformation overload but returns
        /// only the id, without loading details.
        /// </summary>
        public int GetContactId(ContactEntityType contactEntityType, int contactEntityId)
        {
            return
                DaoFactory.CreateDao<IContactDao>().GetContactIdByContactEntityTypeId(contactEntityType, contactEntityId);
        }

        /// <summary>
        /// The steps run in a fixed order: the contact is saved first because each detail link is
        /// given contact.Id afterwards. Complete is the last step and commits. An exception from
        /// any step skips it, and disposing the scope then rolls back the transaction.
        /// </summary>
        public void SaveContactInformation(ContactInformation contactInformation)
        {
            using (TransactionScope transactionScope = new TransactionScope())
            {
                // save contact
                this.SaveContact(contactInformation.Contact);

                this.SaveContactAddressInformation(contactInformation.Contact, contactInformation.Addresses);
                this.SaveContactEmailInformation(contactInformation.Contact, contactInformation.Emails);
                this.SaveContactPhoneInformation(contactInformation.Contact, contactInformation.Phones);
                this.SaveContactWebsiteInformation(contactInformation.Contact, contactInformation.Websites);

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Brings the contact's address links in line with the given list. The stored links are
        /// read before any save, so links inserted in this call are not in that snapshot and are
        /// never removed below. Each address is saved before its link so that the link can copy the
        /// address Id read straight after the save.
        /// </summary>
        private void SaveContactAddressInformation(Contact contact, AddressInformationCollection addressInformationList)
        {
            var contactAddressDao = DaoFactory.CreateDao<IContactAddressDao>();
            var addressDao = DaoFactory.CreateDao<IAddressDao>();

            var existingContactAddressCollection = contactAddressDao.GetContactAddresses(contact.Id);

            foreach (var addressInformation in addressInformationList)
            {
                this.SaveAddress(addressInformation.Address);

                // ContactId is overwritten with the saved contact's id whatever it held, so
                // callers can add new entries without knowing the contact id.
                addressInformation.ContactAddress.ContactId = contact.Id;
                addressInformation.ContactAddress.AddressId = addressInformation.Address.Id;

                this.SaveContactAddress(addressInformation.ContactAddress);
            }

            // Delete at end

            foreach (var existingContactAddress in existingContactAddressCollection)
            {
                // A stored link is kept only if some incoming entry has a ContactAddress with the
                // same Id; matching is by link Id, not address Id. Example: stored links 5 and 6,
                // incoming entries with link 5 and one new link → link 6 and the address it points
                // to are deleted, and 5 is kept.
                if (addressInformationList.FirstOrDefault((a) => a.ContactAddress.Id == existingContactAddress.Id)
                    == null)
                {
                    // The link row is deleted before the address it references.
                    contactAddressDao.DeleteById(existingContactAddress.Id);
                    addressDao.DeleteById(existingContactAddress.AddressId);
                }
            }
        }

        /// <summary>
        /// Applies the same save-then-prune pattern to emails. Emails are saved before their links,
        /// and links get contact.Id and the email Id. Any stored link whose Id is absent from the
        /// list is removed together with its email.
        /// </summary>
        private void SaveContactEmailInformation(Contact contact, EmailInformationCollection emailInformationList)
        {
            var contactEmailDao = DaoFactory.CreateDao<IContactEmailDao>();
            var emailDao = DaoFactory.CreateDao<IEmailDao>();

            var existingContactEmailCollection = contactEmailDao.GetContactEmails(contact.Id);

            foreach (var emailInformation in emailInformationList)
            {
                this.SaveEmail(emailInformation.Email);

                emailInformation.ContactEmail.ContactId = contact.Id;
                emailInformation.ContactEmail.EmailId = emailInformation.Email.Id;

                this.SaveContactEmail(emailInformation.ContactEmail);
            }

            // Delete at end
            foreach (var existingContactEmail in existingContactEmailCollection)
            {
                if (emailInformationList.FirstOrDefault((e) => e.ContactEmail.Id == existingContactEmail.Id) == null)
                {
                    contactEmailDao.DeleteById(existingContactEmail.Id);
                    emailDao.DeleteById(existingContactEmail.EmailId);
                }
            }
        }

        /// <summary>
        /// Applies the same save-then-prune pattern to phones. Each phone is saved, and its link
        /// gets contact.Id and the phone Id. Stored links missing from the list are deleted, link
        /// first, then phone.
        /// </summary>
        private void SaveContactPhoneInformation(Contact contact, PhoneInformationCollection phoneInformationList)
        {
            var contactPhoneDao = DaoFactory.CreateDao<IContactPhoneDao>();
            var phoneDao = DaoFactory.CreateDao<IPhoneDao>();

            var existingContactPhoneCollection = contactPhoneDao.GetContactPhones(contact.Id);

            foreach (var phoneInformation in phoneInformationList)
            {
                this.SavePhone(phoneInformation.Phone);

                phoneInformation.ContactPhone.ContactId = contact.Id;
                phoneInformation.ContactPhone.PhoneId = phoneInformation.Phone.Id;

                this.SaveContactPhone(phoneInformation.ContactPhone);
            }

            // Delete at end
            foreach (var existingContactPhone in existingContactPhoneCollection)
            {
                if (phoneInformationList.FirstOrDefault((p) => p.ContactPhone.Id == existingContactPhone.Id) == null)
                {
                    contactPhoneDao.DeleteById(existingContactPhone.Id);
                    phoneDao.DeleteById(existingContactPhone.PhoneId);
                }
            }
        }

        /// <summary>
        /// Websites add a third level. Each Url is saved first, and its Id goes into Website.UrlId.
        /// Then the website is saved, and only then the link that takes the website Id. Url must
        /// therefore be set on every incoming entry, since its Id is read straight after the save.
        /// </summary>
        private void SaveContactWebsiteInformation(Contact contact, WebsiteInformationCollection websiteInformationList)
        {
            var contactWebsiteDao = DaoFactory.CreateDao<IContactWebsiteDao>();
            var websiteDao = DaoFactory.CreateDao<IWebsiteDao>();
            var existingContactWebsiteCollection = contactWebsiteDao.GetContactWebsites(contact.Id);
            var urlDao = DaoFactory.CreateDao<IUrlDao>();
            foreach (var websiteInformation in websiteInformationList)
            {
                urlDao.Save(websiteInformation.Url);

                websiteInformation.Website.UrlId = websiteInformation.Url.Id;

                this.SaveWebsite(websiteInformation.Website);

                websiteInformation.ContactWebsite.ContactId = contact.Id;
                websiteInformation.ContactWebsite.WebsiteId = websiteInformation.Website.Id;

                this.SaveContactWebsite(websiteInformation.ContactWebsite);
            }

            // Delete at end
            foreach (var existingContactWebsite in existingContactWebsiteCollection)
            {
                if (websiteInformationList.FirstOrDefault((p) => p.ContactWebsite.Id == existingContactWebsite.Id)
                    == null)
                {
                    // The stored website is fetched to learn its Url id, because the existing link
                    // holds only WebsiteId.
                    var website = websiteDao.GetById(existingContactWebsite.WebsiteId);
                    if (website.UrlId.HasValue)
                    {
                        // Deletion order is link, then website, then the url it referenced.
                        contactWebsiteDao.DeleteById(existingContactWebsite.Id);
                        websiteDao.DeleteById(existingContactWebsite.WebsiteId);

                        if (website.UrlId.HasValue)
                        {
                            urlDao.DeleteById(website.UrlId.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the email, then its link with the email's id, inside its own scope. Unlike the
        /// list sync, ContactEmail.ContactId is left as the caller set it. With the default
        /// TransactionScope option, a call made while another scope is active joins that
        /// transaction instead of committing on its own.
        /// </summary>
        public void SaveContactEmail(EmailInformation emailInfo)
        {
            using (TransactionScope transactionScope = new TransactionScope())
            {
                this.SaveEmail(emailInfo.Email);
                emailInfo.ContactEmail.EmailId = emailInfo.Email.Id;
                this.SaveContactEmail(emailInfo.ContactEmail);

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Thin wrappers that create the matching DAO and pass the entity to Save. The sync methods
        /// above read the entity's Id right after these calls to fill the link rows.
        /// </summary>
        public void SaveContact(Contact contact)
        {
            DaoFactory.CreateDao<IContactDao>().Save(contact);
        }

        public void SaveAddress(Address address)
        {
            DaoFactory.CreateDao<IAddressDao>().Save(address);
        }

        public void SavePhone(Phone phone)
        {
            DaoFactory.CreateDao<IPhoneDao>().Save(phone);
        }

        public void SaveWebsite(Website website)
        {
            DaoFactory.CreateDao<IWebsiteDao>().Save(website);
        }

        public void SaveEmail(Email email)
        {
            DaoFactory.CreateDao<IEmailDao>().Save(email);
        }

        /// <summary>
        /// Link savers; callers set ContactId and the detail id before calling, as the sync methods
        /// and SaveContactEmail(EmailInformation) do.
        /// </summary>
        public void SaveContactAddress(ContactAddress contactAddress)
        {
            DaoFactory.CreateDao<IContactAddressDao>().Save(contactAddress);
        }

        public void SaveContactPhone(ContactPhone contactPhone)
        {
            DaoFactory.CreateDao<IContactPhoneDao>().Save(contactPhone);
        }

        public void SaveContactWebsite(ContactWebsite contactWebsite)
        {
            DaoFactory.CreateDao<IContactWebsiteDao>().Save(contactWebsite);
        }

        public void SaveContactEmail(ContactEmail contactEmail)
        {
            DaoFactory.CreateDao<IContactEmailDao>().Save(contactEmail);
        }

        /// <summary>
        /// Single-row lookups by primary id, returned exactly as the DAO gives them.
        /// </summary>
        public Contact GetContact(int contactId)
        {
            return DaoFactory.CreateDao<IContactDao>().GetById(contactId);
        }

        public Address GetAddress(int addressId)
        {
            return DaoFactory.CreateDao<IAddressDao>().GetById(addressId);
        }

        public Phone GetPhone(int phoneId)
        {
            return DaoFactory.CreateDao<IPhoneDao>().GetById(phoneId);
        }

        public Website GetWebsite(int websiteId)
        {
            return DaoFactory.CreateDao<IWebsiteDao>().GetById(websiteId);
        }

        /// <summary>
        /// These return bare detail entities for a contact without their link rows, unlike the
        /// private Get...Informations readers that pair each detail with its link.
        /// </summary>
        public AddressCollection GetAddressCollection(int contactId)
        {
            return DaoFactory.CreateDao<IAddressDao>().GetAddressCollection(contactId);
        }

        public PhoneCollection GetPhoneCollection(int contactId)
        {
            return DaoFactory.CreateDao<IPhoneDao>().GetPhoneCollection(contactId);
        }

        public WebsiteCollection GetWebsiteCollection(int contactId)
        {
            return DaoFactory.CreateDao<IWebsiteDao>().GetWebsiteCollection(contactId);
        }

        public EmailCollection GetEmailCollection(int contactId)
        {
            return DaoFactory.CreateDao<IEmailDao>().GetEmailCollection(contactId);
        }

        /// <summary>
        /// Concatenates the emails of every contact owned by the entity, in contact order, without
        /// removing duplicates; no contacts give an empty collection. Example: contacts with 2 and
        /// 1 emails give 3 entries.
        /// </summary>
        public EmailCollection GetEmailCollection(ContactEntityType contactEntityType, int contactEntityId)
        {
            var contactCollection = DaoFactory.CreateDao<IContactDao>().GetContacts(contactEntityType, contactEntityId);
            var emailCollection = new EmailCollection();

            foreach (var contact in contactCollection)
            {
                emailCollection.AddRange(this.GetEmailCollection(contact.Id));
            }

            return emailCollection;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Pairs each website link for the contact with its website, and with its Url only when the
        /// website has a UrlId. Each link costs one website lookup and at most one url lookup.
        /// </summary>
        private WebsiteInformationCollection GetWebsiteInformations(int contactId)
        {
            var contactWebsiteDao = DaoFactory.CreateDao<IContactWebsiteDao>();
            var contactWebsiteCollection = contactWebsiteDao.GetContactWebsites(contactId);

            var websiteDao = DaoFactory.CreateDao<IWebsiteDao>();
            var urlDao = DaoFactory.CreateDao<IUrlDao>();
            var websiteInformationCollection = new WebsiteInformationCollection();
            foreach (var contactWebsite in contactWebsiteCollection)
            {
                WebsiteInformation websiteInformation = new WebsiteInformation();
                websiteInformation.ContactWebsite = contactWebsite;
                websiteInformation.Website = websiteDao.GetById(contactWebsite.WebsiteId);
                // A website without UrlId leaves Url unset, so callers reading Url must allow for
                // that.
                if (websiteInformation.Website.UrlId.HasValue)
                {
                    websiteInformation.Url = urlDao.GetById(websiteInformation.Website.UrlId.Value);
                }

                websiteInformationCollection.Add(websiteInformation);
            }

            return websiteInformationCollection;
        }

        /// <summary>
        /// Runs one phone lookup per link row; entries keep the order of the link collection, and
        /// the link row stays paired with its phone.
        /// </summary>
        private PhoneInformationCollection GetPhoneInformations(int contactId)
        {
            var contactPhoneDao = DaoFactory.CreateDao<IContactPhoneDao>();
            var contactPhoneCollection = contactPhoneDao.GetContactPhones(contactId);

            var phoneDao = DaoFactory.CreateDao<IPhoneDao>();
            var phoneInformationCollection = new PhoneInformationCollection();
            foreach (var contactPhone in contactPhoneCollection)
            {
                PhoneInformation phoneInformation = new PhoneInformation();
                phoneInformation.ContactPhone = contactPhone;
                phoneInformation.Phone = phoneDao.GetById(contactPhone.PhoneId);
                phoneInformationCollection.Add(phoneInformation);
            }

            return phoneInformationCollection;
        }

        /// <summary>
        /// Keeps each link row alongside its address so a later SaveContactInformation can match
        /// entries to stored links by link Id.
        /// </summary>
        private AddressInformationCollection GetAddressInformations(int contactId)
        {
            var contactAddressDao = DaoFactory.CreateDao<IContactAddressDao>();
            var contactAddressCollection = contactAddressDao.GetContactAddresses(contactId);

            var addressDao = DaoFactory.CreateDao<IAddressDao>();
            var addressInformationCollection = new AddressInformationCollection();
            foreach (var contactAddress in contactAddressCollection)
            {
                AddressInformation addressInformation = new AddressInformation();
                addressInformation.ContactAddress = contactAddress;
                addressInformation.Address = addressDao.GetById(contactAddress.AddressId);
                addressInformationCollection.Add(addressInformation);
            }

            return addressInformationCollection;
        }

        /// <summary>
        /// Uses the same pairing for emails: one email lookup per link row, in link order.
        /// </summary>
        private EmailInformationCollection GetEmailInformations(int contactId)
        {
            var contactEmailDao = DaoFactory.CreateDao<IContactEmailDao>();
            var contactEmailCollection = contactEmailDao.GetContactEmails(contactId);

            var emailDao = DaoFactory.CreateDao<IEmailDao>();
            var emailInformationCollection = new EmailInformationCollection();
            foreach (var contactEmail in contactEmailCollection)
            {
                EmailInformation emailInformation = new EmailInformation();
                emailInformation.ContactEmail = contactEmail;
                emailInformation.Email = emailDao.GetById(contactEmail.EmailId);
                emailInformationCollection.Add(emailInformation);
            }

            return emailInformationCollection;
        }

        /// <summary>
        /// Returns the DAO's Email entities unchanged, duplicates included; GetAdminEmails gives
        /// the deduplicated string form.
        /// </summary>
        public EmailCollection GetSiteAdminEmails(int siteId)
        {
            return DaoFactory.CreateDao<IEmailDao>().GetSiteAdminEmails(siteId);
        }

        /// <summary>
        /// Keeps the first occurrence of each address string in DAO order. List.Contains uses
        /// ordinal, case-sensitive string equality, so ["a@x", "A@x", "a@x"] becomes ["a@x",
        /// "A@x"]. Each check scans the list, making the loop quadratic in the number of emails.
        /// </summary>
        public List<string> GetAdminEmails(int siteId)
        {
            var emailCollection = DaoFactory.CreateDao<IEmailDao>().GetSiteAdminEmails(siteId);
            var result = new List<string>();
            foreach (var email in emailCollection)
            {
                if (!result.Contains(email.EmailAddress))
                {
                    result.Add(email.EmailAddress);
                }
            }

            return result;
        }

        /// <summary>
        /// userIdList is passed through to the DAO unchanged as one string.
        /// </summary>
        public EmailCollection GetUserEmails(string userIdList)
        {
            return DaoFactory.CreateDao<IEmailDao>().GetUserEmails(userIdList);
        }

        /// <summary>
        /// This method and the ones below each forward their argument unchanged to one DAO call and
        /// open no transaction of their own.
        /// </summary>
        public void DeleteContactEmail(int emailId)
        {
            DaoFactory.CreateDao<IContactEmailDao>().DeleteContactEmail(emailId);
        }

        public void DeleteEmail(int emailId)
        {
            DaoFactory.CreateDao<IEmailDao>().DeleteById(emailId);
        }

        public void DeleteContactPhone(int contactId, int contactPhoneId)
        {
            DaoFactory.CreateDao<IContactPhoneDao>().DeleteContactPhone(contactId, contactPhoneId);
        }

        /// <summary>
        /// These take a site id and forward it to the bulk delete on the corresponding link or
        /// contact DAO.
        /// </summary>
        public void DeleteContactAddresses(int siteId)
        {
            DaoFactory.CreateDao<IContactAddressDao>().DeleteContactAddresses(siteId);
        }

        public void DeleteContactEmails(int siteId)
        {
            DaoFactory.CreateDao<IContactEmailDao>().DeleteContactEmails(siteId);
        }

        public void DeleteContactPhones(int siteId)
        {
            DaoFactory.CreateDao<IContactPhoneDao>().DeleteContactPhones(siteId);
        }

        public void DeleteContactWebsites(int siteId)
        {
            DaoFactory.CreateDao<IContactWebsiteDao>().DeleteContactWebsites(siteId);
        }

        public void DeleteContacts(int siteId)
        {
            DaoFactory.CreateDao<IContactDao>().DeleteContacts(siteId);
        }

        /// <summary>
        /// These parameterless deletes pass no filter to their DAOs.
        /// </summary>
        public void DeleteAddresses()
        {
            DaoFactory.CreateDao<IAddressDao>().DeleteAddresses();
        }

        public void DeleteEmails()
        {
            DaoFactory.CreateDao<IEmailDao>().DeleteEmails();
        }

        public void DeletePhones()
        {
            DaoFactory.CreateDao<IPhoneDao>().DeletePhones();
        }

        public void DeleteWebsites()
        {
            DaoFactory.CreateDao<IWebsiteDao>().DeleteWebsites();
        }

        /// <summary>
        /// For each entry, deletes the link and then the email, skipping whichever part is null, so
        /// a half-filled entry removes only what it carries. No scope is opened here.
        /// </summary>
        public void DeleteContactEmails(EmailInformationCollection emailInformationCollection)
        {
            var contactEmailDao = DaoFactory.CreateDao<IContactEmailDao>();
            var emailDao = DaoFactory.CreateDao<IEmailDao>();

            foreach (var emailInformation in emailInformationCollection)
            {
                if (emailInformation.ContactEmail != null)
                {
                    contactEmailDao.DeleteById(emailInformation.ContactEmail.Id);
                }

                if (emailInformation.Email != null)
                {
                    emailDao.DeleteById(emailInformation.Email.Id);
                }
            }
        }

        /// <summary>
        /// Deletes the address link and then the address for each entry, skipping null parts.
        /// </summary>
        public void DeleteContactAddresses(AddressInformationCollection addressInformationCollection)
        {
            var contactAddressDao = DaoFactory.CreateDao<IContactAddressDao>();
            var addressDao = DaoFactory.CreateDao<IAddressDao>();

            foreach (var addressInformation in addressInformationCollection)
            {
                if (addressInformation.ContactAddress != null)
                {
                    contactAddressDao.DeleteById(addressInformation.ContactAddress.Id);
                }

                if (addressInformation.Address != null)
                {
                    addressDao.DeleteById(addressInformation.Address.Id);
                }
            }
        }

        /// <summary>
        /// Deletes the phone link and then the phone for each entry, skipping null parts.
        /// </summary>
        public void DeleteContactPhones(PhoneInformationCollection phoneInformationCollection)
        {
            var contactPhoneDao = DaoFactory.CreateDao<IContactPhoneDao>();
            var phoneDao = DaoFactory.CreateDao<IPhoneDao>();

            foreach (var phoneInformation in phoneInformationCollection)
            {
                if (phoneInformation.ContactPhone != null)
                {
                    contactPhoneDao.DeleteById(phoneInformation.ContactPhone.Id);
                }

                if (phoneInformation.Phone != null)
                {
                    phoneDao.DeleteById(phoneInformation.Phone.Id);
                }
            }
        }

        /// <summary>
        /// Each website entry removes up to three rows: the link, the website, and then the
        /// website's url when UrlId has a value. The url id comes from the in-memory Website, not
        /// from a reload.
        /// </summary>
        public void DeleteContactWebsites(WebsiteInformationCollection websiteInformationCollection)
        {
            var contactWebsiteDao = DaoFactory.CreateDao<IContactWebsiteDao>();
            var websiteDao = DaoFactory.CreateDao<IWebsiteDao>();
            var urlDao = DaoFactory.CreateDao<IUrlDao>();

            foreach (var websiteInformation in websiteInformationCollection)
            {
                if (websiteInformation.ContactWebsite != null)
                {
                    contactWebsiteDao.DeleteById(websiteInformation.ContactWebsite.Id);
                }

                if (websiteInformation.Website != null)
                {
                    websiteDao.DeleteById(websiteInformation.Website.Id);

                    if (websiteInformation.Website.UrlId.HasValue)
                    {
                        urlDao.DeleteById(websiteInformation.Website.UrlId.Value);
                    }
                }
            }
        }

        /// <summary>
        /// A null contact is ignored; otherwise the whole entity goes to the DAO's Delete rather
        /// than DeleteById.
        /// </summary>
        public void DeleteContact(Contact contact)
        {
            if (contact != null)
            {
                DaoFactory.CreateDao<IContactDao>().Delete(contact);
            }
        }

        public Email GetEmail(int emailId)
        {
            return DaoFactory.CreateDao<IEmailDao>().GetById(emailId);
        }

        /// <summary>
        /// One scope covers both deletes. The link delete is called with the email id before the
        /// email row is deleted. If either call throws, Complete is skipped and both roll back.
        /// </summary>
        public void DeleteEmailInformation(int emailId)
        {
            var emailDao = DaoFactory.CreateDao<IEmailDao>();
            var contactEmailDao = DaoFactory.CreateDao<IContactEmailDao>();
            using (TransactionScope transactionScope = new TransactionScope())
            {
                contactEmailDao.DeleteContactEmail(emailId);
                emailDao.DeleteById(emailId);
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Builds one ContactInformation per contact of the entity. Each holds the four detail
        /// lists plus ModifiedLocations, the content locations stored for ContentType.Contact and
        /// that contact id. Each contact costs four reader queries, their per-row lookups and one
        /// location query.
        /// </summary>
        public ContactInformationCollection GetContactInformationList(ContactEntityType contactEntityType,
            int contactEntityId)
        {
            var contentLocationDao = DaoFactory.CreateDao<IContentLocationDao>();
            var contactCollection =
                DaoFactory.CreateDao<IContactDao>().GetContacts(contactEntityType, contactEntityId);
            var contactInformationCollection = new ContactInformationCollection();
            foreach (var contact in contactCollection)
            {
                ContactInformation contactInformation = new ContactInformation { Contact = contact };
                contactInformation.Addresses.AddRange(this.GetAddressInformations(contact.Id));
                contactInformation.Phones.AddRange(this.GetPhoneInformations(contact.Id));
                contactInformation.Websites.AddRange(this.GetWebsiteInformations(contact.Id));
                contactInformation.Emails.AddRange(this.GetEmailInformations(contact.Id));

                contactInformation.ModifiedLocations.AddRange(contentLocationDao.GetContentLocations(ContentType.Contact,
                    contact.Id));
                contactInformationCollection.Add(contactInformation);
            }

            return contactInformationCollection;
        }

        /// <summary>
        /// Works like GetContactInformationList, except that the contact query also filters by
        /// contactType. The DAO overload takes the type before the entity id.
        /// </summary>
        public ContactInformationCollection GetContactInformationListByContactType(ContactEntityType contactEntityType,
            int contactEntityId, ContactType contactType)
        {
            var contentLocationDao = DaoFactory.CreateDao<IContentLocationDao>();
            var contactCollection =
                DaoFactory.CreateDao<IContactDao>().GetContacts(contactEntityType, contactType, contactEntityId);
            var contactInformationCollection = new ContactInformationCollection();
            foreach (var contact in contactCollection)
            {
                ContactInformation contactInformation = new ContactInformation { Contact = contact };
                contactInformation.Addresses.AddRange(this.GetAddressInformations(contact.Id));
                contactInformation.Phones.AddRange(this.GetPhoneInformations(contact.Id));
                contactInformation.Websites.AddRange(this.GetWebsiteInformations(contact.Id));
                contactInformation.Emails.AddRange(this.GetEmailInformations(contact.Id));

                contactInformation.ModifiedLocations.AddRange(contentLocationDao.GetContentLocations(ContentType.Contact,
                    contact.Id));
                contactInformationCollection.Add(contactInformation);
            }

            return contactInformationCollection;
        }

        /// <summary>
        /// Reloads the contact's details from storage by its Id, so stored rows missing from the
        /// caller's copy are still removed. Details go first, in the order addresses, phones,
        /// emails, websites, then the contact itself; no transaction scope is opened here.
        /// </summary>
        public void DeleteContactInformation(Contact contact)
        {
            var contactInformation = this.GetContactInformation(Convert.ToInt32(contact.Id));

            this.DeleteContactAddresses(contactInformation.Addresses);
            this.DeleteContactPhones(contactInformation.Phones);
            this.DeleteContactEmails(contactInformation.Emails);
            this.DeleteContactWebsites(contactInformation.Websites);

            this.DeleteContact(contact);
        }

        /// <summary>
        /// Delegates the location-specific website lookup for a contact to the DAO.
        /// </summary>
        public Website GetWebsite(int contactId, GeoLocation location)
        {
            return DaoFactory.CreateDao<IWebsiteDao>().GetWebsite(contactId, location);
        }

        /// <summary>
        /// Returns null, not an empty object, when the vendor has no general contact for the
        /// location. Otherwise only the first contact and its addresses are filled, and phones,
        /// websites and emails are left unloaded.
        /// </summary>
        public ContactInformation GetVendorContactAddressInformation(int vendorId, GeoLocation location)
        {
            ContactInformation result = null;
            var contactCollection = DaoFactory.CreateDao<IContactDao>().GetContacts(
                ContactEntityType.Vendor,
                vendorId,
                ContactType.GeneralContact, location);

            if (contactCollection.Count > 0)
            {
                result = new ContactInformation();
                result.Contact = contactCollection[0];
                result.Addresses.AddRange(this.GetAddressInformations(contactCollection[0].Id));
            }

            return result;
        }

        #endregion
    }
}
