using System;
using System.Collections.Generic;
using System.Web;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Text.RegularExpressions;

namespace MelraDex.Core.Helpers
{
    public static class IPAddressHelper
    {
        /// <summary>
        /// Matches a dotted quad with each part from 0 to 255. Leading zeros such as "01" are
        /// rejected, and the anchors reject surrounding text.
        /// </summary>
        public const string IPRegex = @"^(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\.){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])$";

        public const string UnknownIpAddressText = "unknown";

        private const string CloudFlareIpHeader = "CF-Connecting-IP";

        /// <summary>
        /// given a request object obtain the IP address of the their machine
        /// which is typically not the server IP address
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static string GetRequestIP(HttpRequest request)
        {
            // This takes care of CloudFlare as it adds headers to the request..
            var visitorIpAddress = request.Headers[CloudFlareIpHeader];
            // got here in dev without using CloudFlare
            if( string.IsNullOrEmpty( visitorIpAddress ) || visitorIpAddress.ToLower( ) == UnknownIpAddressText )
            {
                // X-Forwarded-For is read only when CF-Connecting-IP is missing or "unknown" in
                // any letter case. REMOTE_ADDR is the last fallback.
                visitorIpAddress = request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            }           
            //no proxy found, so grab the IP address from the server variables
            if ( string.IsNullOrEmpty( visitorIpAddress ) || visitorIpAddress.ToLower( ) == UnknownIpAddressText )
            {
                visitorIpAddress = request.ServerVariables["REMOTE_ADDR"];
            }
         
            // The chosen value may be a comma-separated proxy list, so it is narrowed to a single
            // public address.
            return GetPublicIpAddress( visitorIpAddress );
        }

        public static long IPAddressToNumber(string ipAddress)
        {
            long ip = 0;
            if (string.IsNullOrWhiteSpace(ipAddress) == false)
            {
                string[] ipBytes;
                long byte1 = 0;
                long byte2 = 0;
                long byte3 = 0;
                long byte4 = 0;

                ipBytes = ipAddress.Split(".".ToCharArray());
                if (ipBytes.Length == 4)
                {
                    // byte1 holds the last part, which is the lowest-order one, and byte4 holds
                    // the first.
                    if(long.TryParse(ipBytes[3], out byte1) && long.TryParse(ipBytes[2], out byte2) &&
                       long.TryParse(ipBytes[1], out byte3) && long.TryParse(ipBytes[0], out byte4))
                    {
                        ip = byte1 + byte2 * 256 + byte3 * 65536 + byte4 * 16777216;
                    }
                }
            }
            return ip;
        }

        public static bool IsValidIPAddress(string ipAddress)
        {
            // A null ipAddress makes Regex.IsMatch throw ArgumentNullException.
            return Regex.IsMatch(ipAddress, IPRegex);
        }

        /// <summary>
        /// Checks the whether ip address provided is within a private network
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        public static bool IsPrivateIpAddress(string ipAddress)
        {
            var result = false;
            // Validate IP address
            IPAddress ip;
            // Only IPv4 is checked, so IPv6 addresses always return false. The parts are read from
            // ip.ToString() rather than from the raw input, because TryParse accepts shortened
            // forms and ToString always yields four decimal parts for Int32.Parse.
            if (IPAddress.TryParse(ipAddress, out ip) && ip.AddressFamily == AddressFamily.InterNetwork)
            {
                // IP Address is "probably" IPV4
                string[] ipParts = ip.ToString().Split(new string[]{"."}, StringSplitOptions.RemoveEmptyEntries);

                int[] addressBytes = new int[] { Int32.Parse(ipParts[0]), Int32.Parse(ipParts[1]), Int32.Parse(ipParts[2]), Int32.Parse(ipParts[3]) };

                if (ip.ToString() == "127.0.0.1" ||
                    addressBytes[0] == 10 ||
                    (addressBytes[0] == 192 && addressBytes[1] == 168) ||
                    (addressBytes[0] == 172 && ((addressBytes[1] >= 16 && (addressBytes[1] <= 31)))))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Given a list of IP address separated by commas..
        /// the method returns the last ip address that is not private
        /// otherwise returns the full list.
        /// </summary>
        /// <param name="ipAddresses"></param>
        /// <returns></returns>
        public static string GetPublicIpAddress(string ipAddresses)
        {
            string publicIpAddress = string.Empty;
            List<string> ipList = ipAddresses.Split(new char[] { ',' }).Select(ipAdd => ipAdd.Trim()).ToList();
            ipList.Reverse();
            foreach (string ip in ipList)
            {
                var isPrivate = IsPrivateIpAddress(ip);
                if (!isPrivate)
                {
                    publicIpAddress = ip;
                    break;
                }
            }

            // When every entry is private, the whole original string is returned unchanged, commas
            // included.
            if (string.IsNullOrEmpty(publicIpAddress))
            {
                publicIpAddress = ipAddresses;
            }

            return publicIpAddress;

        }

    }
}
