using System.Web;
using System.Collections.Generic;

namespace MelraDex.Core.Helpers
{
    /// <summary>
    /// Class containing special keyword text.
    /// </summary>
    public sealed class SpecialTextHelper
    {
        /// <summary>
        /// List text which represents other
        /// </summary>
        public const string ListControlOtherText = "other";

        /// <summary>
        /// US ISO Code
        /// </summary>
        public const string USIsoCode = "US";

        /// <summary>
        /// Text for content pane
        /// </summary>
        public const string ContentPane = "contentPane";

        /// <summary>
        /// Text used when user agent is empty
        /// </summary>
        public const string EmptyUserAgent = "[empty]";
    }
}
