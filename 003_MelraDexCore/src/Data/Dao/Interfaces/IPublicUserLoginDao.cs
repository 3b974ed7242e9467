using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on PublicUserLogin types within the data access layer
	/// </summary>
	public interface IPublicUserLoginDao : IDao<PublicUserLogin>
	{
		/// <summary>
		/// The lookup is scoped to one site by e-mail.
		/// </summary>
		PublicUserLogin GetPublicUserLoginByEmailSiteId(string email, int siteId);
		
		/// <summary>
		/// Looks up the same login by user id instead of e-mail, scoped to one site.
		/// </summary>
		PublicUserLogin GetPublicUserLoginByUserIdSiteId(int userId, int siteId);

		/// <summary>
		/// Deletes every login of a site.
		/// </summary>
		void DeletePublicUserLogins(int siteId);

		/// <summary>
		/// Takes only the public user id, with no site.
		/// </summary>
		PublicUserLogin GetPublicUserLoginByPublicUserId(int publicUserId);

		/// <summary>
		/// No site is given, so the lookup is by e-mail alone.
		/// </summary>
		PublicUserLogin GetPublicUserLoginByEmail(string email);

        /// <summary>
        /// Sort column, sort order and search text are passed through as plain strings.
        /// </summary>
        PublicUserLoginCollection GetPublicUserLogins(int siteId, int startIndex, int endIndex, string sortBy, string sortOrder, string search);

		/// <summary>
		/// This will remove all the PublicUserLogins for one publicUser
		/// </summary>
		/// <param name="publicUserId"></param>
		void DeletePublicUserLoginByPublicUserId(int publicUserId);
	}
}
