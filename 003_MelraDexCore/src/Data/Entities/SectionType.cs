/*
 * Section kinds with explicit values 0 to 10, so reordering the members leaves their numbers
 * unchanged. None is 0 and is the default.
 */
namespace MelraDex.Core.Data.Entities
{
    public enum SectionType
    {
        #region Enumeration Members

        None = 0,
        Text = 1,
        Link = 2,
        Image = 3,
        Video = 4,
        Highlighted = 5,
        FlashFile = 6,
        EmbeddedCode = 7,
        RelatedProducts = 8,
        LeadForm = 9,
        RelatedCategories = 10

        #endregion Enumeration Members
    }
}
