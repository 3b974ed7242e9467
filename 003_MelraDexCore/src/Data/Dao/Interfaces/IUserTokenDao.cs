using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data Access Layer for user tokens.
    /// </summary>
    public interface IUserTokenDao : IDao<UserToken>
    {
        /// <summary>
        /// Gets token for a user.
        /// </summary>
        /// <param name="userId">The userId.</param>
        /// <returns>The token.</returns>
        UserToken GetAuthTokenForUserByUserId(int userId);
    }
}
