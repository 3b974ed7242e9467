/*
 * Groups the fields appended by AddField, with layout options such as column count, alignment and
 * collapsibility.
 */
namespace MelraDex.UI.Forms.Core;
public class Panel : CompositeFormElement
{
    public void AddField(Field field)
    {
        Add(field);
    }
    public string CssClass { get; set; }
    public string Align { get; set; }
    public int Columns { get; set; }
    public bool Collapsible { get; set; }
    public bool LoggedIn { get; set; }

}
