using System;

namespace MelraDex.Core.Helpers
{
    public static class DateTimeHelper
    {
        /// <summary>
        /// Excel report wants everything in MM/dd/yyyy HH:mm:ss format
        /// Due to invalid reports, we're forcing report to show in this format
        /// </summary>
        /// <value>The excel report date time format.</value>
        public const string ExcelReportDateTimeFormat = "MM/dd/yyyy HH:mm:ss";

        /// <summary>
        /// Converts from unix timestamp.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        public static DateTime ConvertFromUnixTimestamp(double timestamp)
        {
            // The result has an unspecified Kind; 86400 seconds gives January 2, 1970, 00:00.
            var origin = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return origin.AddSeconds(timestamp);
        }
    }
}
