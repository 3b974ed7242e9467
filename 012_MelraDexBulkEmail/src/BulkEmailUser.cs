using System;
using System.Collections.Specialized;

namespace MelraDex.BulkEmail
{
    /// <summary>
	/// Represents a contacts email subscription
	/// </summary>
    public class BulkEmailUser
    {
        /// <summary>
        /// The collections are created once and exposed without setters, so callers fill them in
        /// place and neither is ever null.
        /// </summary>
        private NameValueCollection _additionalParameters = new NameValueCollection();
        private InterestGroupCollection _interests = new InterestGroupCollection();

		/// <summary>
		/// The contacts email address
		/// </summary>
        public string Email { get; set; }

		/// <summary>
		/// The contacts full name
		/// </summary>
        public string Name { get; set; }

		/// <summary>
		/// The unique public user id for the contact. This also represents the venue public id field
		/// </summary>
        public int? PublicUserId { get; set; }

		/// <summary>
		/// Key used for unsubscribing
		/// </summary>
        public string HMACKey { get; set; }

		/// <summary>
		/// The email type the contact is subscribed to. Used for subscribing to any filtered lists
		/// </summary>
        public String EmailType { get; set; }

        /// <summary>
		/// Holds arbitrary parameters that can be used to perform campaign substitutions
        /// </summary>
        public NameValueCollection AdditionalParameters { get { return _additionalParameters; } }
        /// <summary>
        /// Interest groups the contact belongs to; they are filled in place like
        /// AdditionalParameters.
        /// </summary>
        public InterestGroupCollection Interests { get { return _interests; } }
    }

    /// <summary>
    /// A batch of subscriptions passed to ListBatchSubscribe.
    /// </summary>
    public class BulkEmailUserCollection : System.Collections.ObjectModel.Collection<BulkEmailUser>
    {
        public BulkEmailUserCollection()
        {
        }
    }
}
