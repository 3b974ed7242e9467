/*
 * Exposes the EmailProvider app setting, read again on every access and null when the key is
 * absent.
 */
using System.Configuration;

namespace MelraDex.Core.EmailClients
{
    public static class EmailProviderConfiguration
    {
        internal static string EmailProvider
        {
            get
            {
                return ConfigurationManager.AppSettings["EmailProvider"];
            }
        }
    }
}
