/*
 * Kinds of custom user field passed to ClearUserField; None, the first member, is the default.
 */
namespace MelraDex.BulkEmail
{
    public enum CustomFieldType
    {
        None,
        Text,
        Selection,
        MultiSelectOne,
        MultiSelectMany,
    }
}
