/*
 * Row states numbered implicitly, None 0 through Ignore 8, so inserting a member renumbers every
 * later one.
 */
namespace MelraDex.Core.Data.Entities
{
    public enum RowStatus
    {
        #region	Enumeration Members

        None = 0,
        Insert,
        Modify,
        Delete,
        Exception,
        Saved,
        Deleted,
        Disabled,
        Ignore

        #endregion	Enumeration Members
    }
}
