/*
 * One selectable option of a field: its id and the text shown for it.
 */
namespace MelraDex.Admin.Web.UI.BulkEmail
{
    public class FieldOption
    {
        public int Id { get; set; }
        public string Value { get; set; }
    }
}
