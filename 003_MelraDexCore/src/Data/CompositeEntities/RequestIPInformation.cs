/*
 * Tracks one IP address with a count and a dictionary of per-URL request records keyed by string.
 * The dictionary is created with the object and has only a getter.
 */
using System.Collections.Generic;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class RequestIPInformation
    {
        private Dictionary<string, RequestFixedUrlInformation> _fixedUrlInfo = new Dictionary<string, RequestFixedUrlInformation>();

        public string IPAddress { get; set; }
        public int Count { get; set; }
        public Dictionary<string, RequestFixedUrlInformation> FixedUrlInfo { get { return _fixedUrlInfo; } }
    }
}
