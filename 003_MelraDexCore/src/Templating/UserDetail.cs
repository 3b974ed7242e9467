using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;

namespace MelraDex.Core.Templating
{
    /// <summary>
    /// The registered public user as a registration email template sees it: the user, the link to
    /// the profile and the password chosen at registration.
    /// </summary>
    public class UserDetail
    {
        #region Local Variables
        private PublicUser _user;
        private string _profileUrl;
        private string _password;
        #endregion

        #region Constructor
        public UserDetail(int publicUserId, string profileUrl, string password)
        {
            UserService userService = ServiceFactory.CreateService<UserService>();

            // If the lookup returns null, User is null too.
            _user = userService.GetPublicUser(publicUserId);
            _profileUrl = profileUrl;
            _password = password;
        }
        #endregion

        #region Public Properties
        public PublicUser User
        {
            get { return _user; }
        }

        public string ProfileUrl
        {
            get { return _profileUrl; }
        }

        public string Password
        {
            get { return _password; }
        }
        #endregion
    }
}
