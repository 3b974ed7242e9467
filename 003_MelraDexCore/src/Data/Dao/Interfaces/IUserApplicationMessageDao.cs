using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Data Access Layer that manages records in the UserApplicationMessage table.
	/// </summary>
	public interface IUserApplicationMessageDao : IDao<UserApplicationMessage>
	{
		/// <summary>
		/// Deletes the user application messages for a given application message.
		/// </summary>
		/// <param name="applicationMessageId">The application message id.</param>
		void DeleteUserApplicationMessagesForMessage(int applicationMessageId);

		/// <summary>
		/// Deletes the user application messages for a given user.
		/// </summary>
		/// <param name="userId">The user id.</param>
		void DeleteUserApplicationMessagesForUser(int userId);

		/// <summary>
		/// Deletes all user application messages for a given site. 
		/// Called while deleting the site.
		/// This is needed since the messages does not have a relationship
		/// with the site.
		/// </summary>
		/// <param name="siteId">The site Id.</param>
		void DeleteUserApplicationMessagesForSite(int siteId);

		/// <summary>
		/// Gets user application message within a given user
		/// </summary>
		/// <param name="userId">Id of the user</param>
		/// <param name="messageId">Id of the message</param>
		/// <returns> An instance of UserApplicationMessage</returns>
		UserApplicationMessage GetUserApplicationMessage(int userId, int messageId);
	}
}
