/*
 * Pairs a Vendor with its ContactInformation and offers text getters for display. Each getter
 * returns String.Empty when the object it reads is unset, and otherwise passes through that
 * object's value.
 */
using System;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// Composite object associating the core.Vendor entity with
	/// its associated contact information.
	///</summary>
	[Serializable]
	public class VendorInformation
	{
		#region Properties

		/// <summary>
		/// Gets or sets the core.Vendor entity property.
		///</summary>
		public Vendor Vendor { get; set; }
        public ContactInformation ContactInformation { get; set; }
        #endregion

		#region Constructors

		public VendorInformation()
		{
		}

		#endregion
        #region Methods
        /// <summary>
        /// Returns Vendor.Name unchanged when a vendor is set.
        /// </summary>
        public string GetVendorName()
        {
            if (Vendor != null)
                return Vendor.Name;
            return String.Empty;
        }
        /// <summary>
        /// Formatting of the e-mail text is left to ContactInformation.GetContactEmails; the
        /// address and phone getters below follow the same pattern.
        /// </summary>
        public string GetVendorEmails()
        {
            if (ContactInformation != null)
                return ContactInformation.GetContactEmails();
            return String.Empty;
        }

        public string GetVendorAddresses()
        {
            if (ContactInformation != null)
                return ContactInformation.GetContactAddresses();
            return String.Empty;
        }

        public string GetVendorPhoneNumbers()
        {
            if (ContactInformation != null)
                return ContactInformation.GetContactPhones();
            return String.Empty;
        }
        #endregion
    }
}
