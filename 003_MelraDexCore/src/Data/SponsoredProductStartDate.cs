using MelraDex.Core.Web.UI.DisplayAttributes;

namespace MelraDex.Core.Data
{
    /// <summary>
    /// Display names for sponsored product start date time.
    /// </summary>
    public enum SponsoredProductStartDate
    {
        /// <summary>
        /// The numbers start at 1, so a value of 0 matches none of these options.
        /// </summary>
        [EnumDisplayName(DisplayName = "Now")]
        Now = 1,

        [EnumDisplayName(DisplayName = "Tomorrow")]
        Tomorrow = 2,

        [EnumDisplayName(DisplayName = "Pick a Date")]
        PickDate = 3
    }
}
