using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using System.Collections.Generic;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on PublicUserNickname types within the data access layer
	/// </summary>
	public interface IPublicUserNicknameDao : IDao<PublicUserNickname>
	{
		/// <summary>
		/// Looks up a nickname by user id; the overload below looks it up by the nickname text.
		/// </summary>
		PublicUserNickname GetPublicUserNickname(int publicUserId);

		/// <summary>
		/// Reverse lookup from the nickname text.
		/// </summary>
		PublicUserNickname GetPublicUserNickname(string nickname);

		/// <summary>
		/// Deletes the nicknames of a whole site.
		/// </summary>
		void DeletePublicUserNicknames(int siteId);

		/// <summary>
		/// Limited to the nicknames of one public user.
		/// </summary>
		void DeletePublicUserNicknamesByPublicUserId(int publicUserId);

        /// <summary>
        /// The ids go in as one comma delimited string, and the result holds a single nickname per
        /// int key.
        /// </summary>
        Dictionary<int,PublicUserNickname> GetPublicUserNicknames(string publicUserIds);
	}
}
