/*
 * End date choices numbered 1 to 6, each carrying an EnumDisplayName label. No member is 0, so the
 * default value has no label.
 */
using MelraDex.Core.Web.UI.DisplayAttributes;

namespace MelraDex.Core.Data.Entities
{
    public enum SponsoredProductEndDate
    {
        #region Enumeration Members

        [EnumDisplayName(DisplayName = "3 Months")]
        ThreeMonth = 1,
        [EnumDisplayName(DisplayName = "6 Months")]
        SixMonth = 2,
        [EnumDisplayName(DisplayName = "9 Months")]
        NineMonth = 3,
        [EnumDisplayName(DisplayName = "1 Year")]
        OneYear = 4,
        [EnumDisplayName(DisplayName = "10 Years")]
        TenYear = 5,
        /// <summary>
        /// PickDate (6) stands apart from the fixed spans 1 to 5 as the only choice whose label
        /// names no duration.
        /// </summary>
        [EnumDisplayName(DisplayName = "Pick a Date")]
        PickDate = 6

        #endregion Enumeration Members
    }
}
