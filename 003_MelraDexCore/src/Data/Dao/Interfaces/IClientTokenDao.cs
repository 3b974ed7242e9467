namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;

    #endregion

    /// <summary>
    /// Data access for API client tokens, scoped per site.
    /// </summary>
    public interface IClientTokenDao : IDao<ClientToken>
    {
        /// <summary>
        /// Gets the client tokens by site id with paging.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        ClientTokenCollection GetClientTokensBySiteIdWithPaging(
            int siteId,
            int startIndex,
            int endIndex);

        /// <summary>
        /// Authenticates the access.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="siteId">The site id.</param>
        ClientToken AuthenticateAccess(string token, int siteId);

        /// <summary>
        /// Gets the client token by token and site id.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns>ClientToken</returns>
        ClientToken GetClientTokenByTokenAndSiteId(string token, int siteId);

        /// <summary>
        /// Gets the client token by token name.
        /// </summary>
        /// <param name="tokenName">Name of the token.</param>
        ClientToken GetClientTokenByTokenName(string tokenName);
    }
}
