// Stand-in for createsend_dotnet (Campaign Monitor's client; the service is hosted and can't be had):
// how a caller proves who it is, written from this project's calls. See README, "stubs/".
namespace createsend_dotnet
{
    /// <summary>
    /// Credentials handed to every service object.
    /// </summary>
    public abstract class AuthenticationDetails
    {
    }

    /// <summary>
    /// Credentials given as an account's API key. The in-process service knows one account: the
    /// one whose key is the config file's appSettings "api_key" (see <see cref="CreatesendStore"/>).
    /// </summary>
    public class ApiKeyAuthenticationDetails : AuthenticationDetails
    {
        public ApiKeyAuthenticationDetails(string apiKey)
        {
            ApiKey = apiKey;
        }

        public string ApiKey { get; set; }
    }
}
