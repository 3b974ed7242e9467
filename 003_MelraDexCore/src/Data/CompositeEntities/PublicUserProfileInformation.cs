/*
 * Flat, serializable set of a public user's profile fields: id, salutation, name, address,
 * country, phone, postal code, company and email.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [Serializable]
    public class PublicUserProfileInformation
    {
        public int PublicUserId
        { get; set; }

        /// <summary>
        /// Salutation and CountryId are nullable ints, so an unset value stays distinct from zero.
        /// </summary>
        public Nullable<int> Salutation
        { get; set; }

        public string FirstName
        { get; set; }

        public string LastName
        { get; set; }

        public string AddressLine1
        { get; set; }

        public string AddressLine2
        { get; set; }

        public string City
        { get; set; }

        public string State
        { get; set; }

        public Nullable<int> CountryId
        { get; set; }

        public string PhoneNumber
        { get; set; }

        public string PostalCode
        { get; set; }

        public string Company
        { get; set; }

        public string Email
        { get; set; }
    }
}
