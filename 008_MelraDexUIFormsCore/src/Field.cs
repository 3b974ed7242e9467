/*
 * Describes one form input and its validation settings, and writes a few of them into a short JSON
 * object built by string formatting.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.UI.Forms.Core;
public class Field : FormElement
{
    public FieldType FieldType { get; set; }
    public int Id { get; set; }
    public string FieldText { get; set; }
    public string CssClass { get; set; }
    public string FieldTitle { get; set; }
    public int Columns { get; set; }
    public string MaxLength { get; set; }
    public bool IsRequired { get; set; }
    public string RequiredErrorMessage { get; set; }
    public string RegularExpression { get; set; }
    public string RegularExpressionMessage { get; set; }
    public int ContentTypeId { get; set; }
    public string Name { get; set; }
    public string PlaceHolder { get; set; }


    public string ToJson(bool isDynamic)
    {
        // Doubles each backslash so the pattern stays intact inside a JSON string, e.g. \d+
        // becomes \\d+; a null pattern prints as "".
        var regEx = this.RegularExpression?.Replace("\\", "\\\\");

        // Booleans are lowercased to match JSON literals, and the field type goes out as its
        // integer value.
        return string.Format("{{\"Id\":{0},\"FeildType\":{1},\"IsRequired\":{2},\"RegularExpression\":\"{3}\",\"IsDynamic\":{4}}}", this.Id, (int)this.FieldType, this.IsRequired.ToString().ToLower(), regEx, isDynamic.ToString().ToLower());
    }
}
