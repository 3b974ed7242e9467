using System;
using System.Collections.Generic;
using System.Linq;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// The IContactService interface.
    /// </summary>
    public interface IContactService
    {
        #region Public Methods

        #region Save or Delete Methods

        #region SaveContactInformation Method

        /// <summary>
        /// The SaveContactInformation method saves contact and its addresses, websites, phones and emails.
        /// </summary>
        /// <remarks>Acceptable statuses for contact.RecordStatus are Normal, Pending and Pending Resubmitted.</remarks>
        void SaveContactInformation(ContactInformation contactInformation);

        #endregion

        #region SaveContact Method

        /// <summary>
        /// The SaveContact method saves contact and its addresses, websites, phones and emails.
        /// </summary>
        /// <remarks>Acceptable statuses for contact.RecordStatus are Normal, Pending and Pending Resubmitted.</remarks>
        void SaveContact(Contact contact);

        #endregion

        #region SaveAddress Method

        /// <summary>
        /// The SaveAddress method updates the specified address details in the database.
        /// </summary>
        /// <remarks>It updates only For site and user addresses only.</remarks>
        void SaveAddress(Address address);

        #endregion

        #region SaveContactAddress Method

        /// <summary>
        /// The SaveContactAddress method updates the contact address details in the database.
        /// </summary>
        void SaveContactAddress(ContactAddress contactAddress);

        #endregion

        #region SaveWebsite Method

        /// <summary>
        /// The SaveWebsite method updates the specified website details in the database.
        /// </summary>
        void SaveWebsite(Website website);

        #endregion

        #region SaveContactWebsite Method

        /// <summary>
        /// The SaveContactWebsite method updates the contact website details in the database.
        /// </summary>
        void SaveContactWebsite(ContactWebsite contactWebsite);

        #endregion

        #region SavePhone Method

        /// <summary>
        /// The SavePhone method updates the phone details in the database.
        /// </summary>
        void SavePhone(Phone phone);

        #endregion

        #region SaveContactPhone Method

        /// <summary>
        /// The SaveContactPhone method updates the contact phone details in the database.
        /// </summary>
        void SaveContactPhone(ContactPhone contactPhone);

        #endregion

        #region SaveEmail Method

        /// <summary>
        /// The SaveEmail method updates the specified email details in the database.
        /// </summary>
        void SaveEmail(Email email);

        #endregion

        #region SaveContactEmail Method

        /// <summary>
        /// The SaveContactEmail method updates the contact email details in the database.
        /// </summary>
        void SaveContactEmail(ContactEmail contactEmail);

        /// <summary>
        /// The SaveContactEmail method updates the contact email details in the database.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method is an overload method that takes in two parameters: EmailInformation.
        /// The email information contains a flag indicating whether the contact email should
        /// be inserted or updated. This methods accepts a datatype of EmailInformation that
        /// is intended for posting of email information from the client to the server.
        /// </para>
        /// </remarks>
        void SaveContactEmail(EmailInformation emailInfo);

        #endregion

        #endregion

        #region Get Methods

        #region GetContactInformation Method
        /// <summary>
        /// The GetContactInformation method takes in two parameters: ContactEntityType and ContactEntityId.
        /// Using these parameters a query is performed to find the contact id related to the 
        /// contact entity and site. One all the related addresses, saved_contact, emails, phones,
        /// and related contact entity data are returned.
        /// </summary>
        /// <param name="contactEntityType">ContactEntityType that is to be matched. ContactEntityType = Site.</param>
        /// <param name="contactEntityId">ContactEntityId that is to be matched.</param>
        /// <returns>ContactInformation</returns>
        ContactInformation GetContactInformation(ContactEntityType contactEntityType, int contactEntityId);

        #endregion

        #region GetContactId Method

        /// <summary>
        /// The GetContactId method returns the contact id that is related to a contact entity.
        /// </summary>
        /// <param name="contactEntityType">ContactEntityType that is to be matched. ContactEntityType = Site.</param>
        /// <param name="contactEntityId">ContactEntityId that is to be matched.</param>
        /// <returns>Contact Id.</returns>
        int GetContactId(ContactEntityType contactEntityType, int contactEntityId);

        #endregion

        #region GetContact Method

        /// <summary>
        /// The GetContact method returns the Contact that corresponds to the specified contact id.
        /// </summary>
        /// <param name="contactId">ContactId that is to be matched.</param>
        /// <returns>Contact.</returns>
        /// <remarks>The returned contact is never null.</remarks>
        Contact GetContact(int contactId);

        #endregion

        #region GetContactInformation Method

        /// <summary>
        /// The GetContactInformation method retrieves the information of the contact corresponding to the contactId.
        /// </summary>
        /// <param name="contactId">The unique id of the contact.</param>
        /// <returns>ContactInformation.</returns>
        ContactInformation GetContactInformation(int contactId);

        /// <summary>
        /// The GetContactInformation method retrieves the contact information for the asp_net_user id.
        /// </summary>
        /// <param name="aspNetUserId">The user id of the asp_net_user table.</param>
        /// <returns>ContactInformation</returns>
        ContactInformation GetContactInformation(Guid aspNetUserId);

        #endregion

        #region GetAddress Method
        
        /// <summary>
        /// The GetAddress method retrieves details of the address that corresponds to the specified address id.        
        /// </summary>
        Address GetAddress(int addressId);

        #endregion

        #region GetWebsite Method

        /// <summary>
        /// The GetWebsite method retrieves the Website that corresponds to the specified websiteId.
        /// </summary>
        /// <param name="websiteId">WebSite Id that is to be matched.</param>
        /// <returns>Website.</returns>
        Website GetWebsite(int websiteId);

        #endregion

        #region GetPhone Method

        /// <summary>
        /// The GetPhone method retrieves the Phone that corresponds to the phone id.
        /// </summary>
        /// <param name="phoneId">Phone Id that is to be matched.</param>
        /// <returns>Phone.</returns>
        Phone GetPhone(int phoneId);

        #endregion

        #region GetEmail Method

        /// <summary>
        /// The GetEmail method retrieves the Email that corresponds to the email id.
        /// </summary>
        /// <param name="emailId">Email Id that is to be matched.</param>
        /// <returns>Email.</returns>
        Email GetEmail(int emailId);

        #endregion

        #region Get Entity Collection Methods

        #region GetAddressCollection Method

        /// <summary>
        /// The GetAddressCollection method returns the collection of active addresses of the contact specified by contactId.
        /// </summary>
        /// <param name="contactId">Contact Id that is to be matched.</param>
        /// <returns>AddressCollection.</returns>
        /// <remarks>It never returns null collection. SearchExpressions, SortExpressions and PageInformation
        /// are not used.</remarks>
        AddressCollection GetAddressCollection(int contactId);

        #endregion

        #region GetEmailCollection Method

        /// <summary>
        /// The GetEmailCollection method returns the collection of active emails of the contact specified by contactId.
        /// </summary>
        /// <param name="contactId">Contact Id that is to be matched.</param>
        /// <returns>EmailCollection.</returns>
        /// <remarks>It never returns null collection. SearchExpressions, SortExpressions and PageInformation
        /// are not used.</remarks>
        EmailCollection GetEmailCollection(int contactId);

        #endregion

        #region GetEmailCollection Method

        /// <summary>
        /// The GetEmailCollection method takes in two parameters: ContactEntityType and ContactEntityId.
        /// Using these parameters a query is performed to find the contact id related to the 
        /// contact entity and site. Once all the related emails are returned.
        /// </summary>
        /// <param name="contactEntityType">ContactEntityType that is to be matched. ContactEntityType = Site.</param>
        /// <param name="contactEntityId">ContactEntityId that is to be matched.</param>
        /// <returns>Email Collection</returns>
        EmailCollection GetEmailCollection(ContactEntityType contactEntityType, int contactEntityId);
        #endregion

        #region GetPhoneCollection Method

        /// <summary>
        /// The GetPhoneCollection method returns the collection of active phones of the contact specified by contactId.
        /// </summary>
        /// <param name="contactId">Contact Id that is to be matched.</param>
        /// <returns>PhoneCollection.</returns>
        /// <remarks>It never returns null collection. SearchExpressions, SortExpressions and PageInformation
        /// are not used.</remarks>
        PhoneCollection GetPhoneCollection(int contactId);

        #endregion

        #region GetSiteAdminEmailAddresses Method


        /// <summary>
        /// The GetSiteAdminEmailAddresses method.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns>EmailCollection</returns>
        EmailCollection GetSiteAdminEmails(int siteId);

        #endregion

        #region GetAdminEmails Method

        /// <summary>
        /// Returns the site's administrator addresses as plain strings, unlike GetSiteAdminEmails,
        /// which returns Email entities for the same site id.
        /// </summary>
        List<string> GetAdminEmails(int siteId);

        #endregion

        #region GetUserEmails Method


        /// <summary>
        /// The GetUserEmails method is to get the Emails with the passed in user's ids
        /// </summary>
        /// <param name="userIdList">The user ids.</param>
        /// <returns>EmailCollection</returns>
        EmailCollection GetUserEmails(string userIdList);

        #endregion

        #region GetWebsiteCollection Method

        /// <summary>
        /// The GetWebsiteCollection method returns the collection of active websites of the contact specified by contactId.
        /// </summary>
        /// <param name="contactId">Contact Id that is to be matched.</param>
        /// <returns>WebsiteCollection.</returns>
        /// <remarks>It never returns null collection. SearchExpressions, SortExpressions and PageInformation
        /// are not used.</remarks>
        WebsiteCollection GetWebsiteCollection(int contactId);

        #endregion

        #endregion

        #endregion

        #region Delete Methods

        #region DeleteContact Method
        /// <summary>
        /// Takes the whole Contact entity rather than an id, so the caller must already hold the
        /// contact it wants removed.
        /// </summary>
        void DeleteContact(Contact contact);
        #endregion

        #region DeleteAddresses Method

        /// <summary>
        /// The DeleteAddresses method permanently removes addresses of all users from the database.
        /// </summary>
        void DeleteAddresses();

        #endregion

        #region DeleteEmails Method

        /// <summary>
        /// The DeleteEmails method permanently removes email addresses of all users from the database.
        /// </summary>
        void DeleteEmails();

        #endregion

        #region DeletePhones Method

        /// <summary>
        /// The DeletePhones method permanently removes phones of all users from the database.
        /// </summary>
        void DeletePhones();

        #endregion

        #region DeleteWebsites Method

        /// <summary>
        /// The DeleteWebsites method permanently removes websites of all users from the database.
        /// </summary>
        void DeleteWebsites();

        #endregion

        #region DeleteContactAddress Method

        /// <summary>
        /// The DeleteContactAddress method permanently removes address by customizing home page from the database.
        /// </summary>
        void DeleteContactAddresses(int siteId);

        #endregion

        #region DeleteContactEmail Method

        /// <summary>
        /// The DeleteContactEmail method permanently removes email by customizing home page from the database.
        /// </summary>
        void DeleteContactEmail(int emailId);

        #endregion

        #region DeleteContactPhone Method

        /// <summary>
        /// The DeleteContactPhone method permanently removes phone by customizing home page from the database.
        /// </summary>
        void DeleteContactPhones(int siteId);

        /// <summary>
        /// Removes one phone link, identified by both the owning contact and the contact-phone id.
        /// It differs from DeleteContactPhones(int), which works on a whole site.
        /// </summary>
        void DeleteContactPhone(int contactId, int contactPhoneId);

        #endregion

        #region DeleteContactWebsite Method

        /// <summary>
        /// The DeleteContactWebsite method permanently removes website by customizing home page from the database.
        /// </summary>
        void DeleteContactWebsites(int siteId);

        #endregion

        #region DeleteContactWebsite Method
        /// <summary>
        /// This overload is driven by a collection of website information items rather than a site
        /// id. An empty collection gives it nothing to act on.
        /// </summary>
        void DeleteContactWebsites(WebsiteInformationCollection websiteInformationCollection);
        #endregion

        #region DeleteContactPhone Method
        /// <summary>
        /// This overload is driven by a collection of phone information items rather than a site
        /// id.
        /// </summary>
        void DeleteContactPhones(PhoneInformationCollection phoneInformationCollection);
        #endregion

        #region DeleteEmailInformation Method
        /// <summary>
        /// Keyed by email id, as are DeleteEmail and DeleteContactEmail. Choose between the three
        /// by the name of the entity each one removes.
        /// </summary>
        void DeleteEmailInformation(int emailId);
        #endregion

        #region DeleteEmail Method
        /// <summary>
        /// Keyed by the email id itself, not by a contact or site.
        /// </summary>
        void DeleteEmail(int emailId);
        #endregion

        #region DeleteContactEmails Method
        /// <summary>
        /// This overload is driven by a collection of email information items. The next overload
        /// takes a site id instead.
        /// </summary>
        void DeleteContactEmails(EmailInformationCollection emailInformationCollection);

        /// <summary>
        /// Site-wide counterpart of the collection overload above: it takes only a site id.
        /// </summary>
        void DeleteContactEmails(int siteId);
        #endregion

        #region DeleteContactAddress Method
        /// <summary>
        /// This overload is driven by a collection of address information items rather than a site
        /// id.
        /// </summary>
        void DeleteContactAddresses(AddressInformationCollection addressInformationCollection);
        #endregion

        #region DeleteContact Method
        /// <summary>
        /// Removes contacts by site id. It differs from DeleteContact, which takes a single Contact
        /// entity.
        /// </summary>
        void DeleteContacts(int siteId);
        #endregion

        #endregion

        #region Saved AdminEmail

        #region GetContactInformationList Method

        /// <summary>
        /// The GetContactInformationList method takes in two parameters: ContactEntityType and ContactEntityId.
        /// Using these parameters a query is performed to find all contacts related to the 
        /// contact entity and site. One all the related addresses, emails, phones,
        /// and related contact entity data are returned.
        /// </summary>
        /// <param name="contactEntityType">ContactEntityType that is to be matched. ContactEntityType = Site.</param>
        /// <param name="contactEntityId">ContactEntityId that is to be matched.</param>
        /// <returns>ContactInformation</returns>
        ContactInformationCollection GetContactInformationList(ContactEntityType contactEntityType, int contactEntityId);
        #endregion

        #region DeleteContactInformation Method
        /// <summary>
        /// Takes the Contact entity. The name places it beside GetContactInformationList, which
        /// loads a contact together with its addresses, emails and phones.
        /// </summary>
        void DeleteContactInformation(Contact contact);
        #endregion

        #endregion

        #region Contact MVC conversion

        /// <summary>
        /// Returns a collection, because one contact entity can have several contacts. The
        /// GeoLocation argument is passed through with the entity type and id.
        /// </summary>
        ContactInformationCollection GetVendorContactInformation(ContactEntityType contactEntityType, int contactEntityId, GeoLocation location);

        /// <summary>
        /// Unlike GetWebsite(int websiteId), this overload is keyed by contact id plus a
        /// GeoLocation. Do not swap the two integer arguments.
        /// </summary>
        Website GetWebsite(int contactId, GeoLocation location);

        /// <summary>
        /// Keyed by vendor id rather than contact id. It returns one ContactInformation for the
        /// given location.
        /// </summary>
        ContactInformation GetVendorContactAddressInformation(int vendorId, GeoLocation location);
        #endregion

        #endregion
    }
}
