/*
 * Serializable record of one request: the IP as text plus a long IPNumeric, the user agent, a
 * FixedUrl entity and the absolute URL.
 */
namespace MelraDex.Core.Web.Dto.Spider
{
    [System.Serializable]
    public class RequestInformation
    {
        public string IP { get; set; }

        public long IPNumeric { get; set; }

        public string UserAgent { get; set; }

        public Data.Entities.FixedUrl FixedUrl { get; set; }

        public string AbsoluteUrl { get; set; }
    }
}
