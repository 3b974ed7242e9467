using System;
using System.Configuration;
using System.Globalization;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Defines configuration variables for core configuration settings.
    /// </summary>
    public static class Configuration
    {
        /// <summary>
        /// backing field for property LorbetixSiteId
        /// </summary>
        private static int? _bcsiteId;
        /// <summary>
        /// backing field for property LorbetixMigratedDate
        /// </summary>
        private static DateTime? _bcmigratedDate;

        /// <summary>
        /// The site id of the Lorbetix Site Group.
        /// </summary>
        public static int LorbetixSiteId
        {
            // Read once and cached for the process lifetime; a missing or non-numeric "BC" setting
            // yields 0, and changes to the config need a restart to take effect.
            get
            {
                if (!_bcsiteId.HasValue)
                {
                    int siteid;
                    if (!int.TryParse(ConfigurationManager.AppSettings["BC"], out siteid))
                    {
                        siteid = 0;
                    }
                    _bcsiteId = siteid;
                }
                return _bcsiteId.Value;
            }
        }

        /// <summary>
        /// The BcMigratedDate operational constant.
        /// </summary>
        public static DateTime LorbetixMigratedDate
        {
            get
            {
                // The setting must match "yyyy/MM/dd:HH:mm" exactly, e.g. "2015/03/01:14:30";
                // otherwise the fallback date is cached. Parsing uses the invariant culture, so the
                // slash and colon separators are matched literally.
                if (!_bcmigratedDate.HasValue)
                {
                    DateTime mdate;
                    if (
                        !DateTime.TryParseExact(
                            ConfigurationManager.AppSettings["BcMigratedDate"],
                            "yyyy/MM/dd:HH:mm",
                            CultureInfo.InvariantCulture,
                            DateTimeStyles.None,
                            out mdate))
                    {
                        // This date is very important, it's used by Media's GetMediaInfoTask, if it fails to load correctly, the task will
                        // attempt to update all of media that pre-exists there. To be secure over correctness, I'm returning a date well 
                        // before records would exist in media prior to migration. 
                        mdate = new DateTime(1900, 1, 1);
                    }

                    _bcmigratedDate = mdate;
                }

                return _bcmigratedDate.Value;
            }
        }

        /// <summary>
        /// The delimiter used in display excel regarding product multi value fields, such as Specifications
        /// </summary>
        internal static string ExcelMultiValueDelimiter
        {
            get
            {
                // Defaults to "|" only when the key is absent; an empty value is returned as is.
                return ConfigurationManager.AppSettings["MultiValueDelimiter"] ?? "|";
            }
        }

        /// <summary>
        /// AppConfig Brightcove Account Id
        /// </summary>
        public static string BrightcoveAccountId
        {
            get
            {
                // Returns a placeholder text when the key is absent, so callers receive a non-null
                // string rather than a usable account id.
                return ConfigurationManager.AppSettings["BrightcoveAccountId"] ?? "YOUR_BRIGHTCOVE_ACCOUNT_ID";
            }
        }
    }
}
