using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace MelraDex.Core.Helpers
{
    /// <summary>
    /// Hashes are keyed with the ProductTrackerHashKey app setting, so changing that setting makes
    /// every stored hash stop matching.
    /// </summary>
    public static class MD5HashHelper
    {
        /// <summary>
        /// Generates the hash.
        /// </summary>
        /// <param name="content">The content.</param>
        public static string GenerateHash(string content)
        {
            //If content is null, returns empty string
            if (string.IsNullOrEmpty(content))
                return string.Empty;

            //Gets salt/key
            var salt = ConfigurationManager.AppSettings["ProductTrackerHashKey"];

            //Encodes
            var bt = Encoding.UTF8.GetBytes(content + salt);
             
            //Computes Hash
            byte[] hashBytes = null;
            // The MD5 instance is disposed after each call rather than shared, since hash
            // algorithm instances are not thread-safe.
            using (MD5 md5 = MD5.Create())
            {
                hashBytes = md5.ComputeHash(bt);
            }

            //Converts hash
            return BitConverter.ToString(hashBytes).Replace("-", "");
        }

        /// <summary>
        /// Compares the hash.
        /// </summary>
        /// <param name="hash">The hash.</param>
        /// <param name="content">The content.</param>
        public static bool CompareHash(string hash, string content)
        {
            // Empty input never matches, even against the empty string GenerateHash returns for
            // it.
            if (string.IsNullOrEmpty(hash) || string.IsNullOrEmpty(content))
                return false;
            // The comparison is ordinal and case-sensitive, so a stored hash must keep the
            // uppercase hex form GenerateHash produces.
            return string.Equals(hash, GenerateHash(content));
        }
    }
}
