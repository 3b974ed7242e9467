/*
 * A form page whose children are the sections appended through AddSection.
 */
namespace MelraDex.UI.Forms.Core;
public class Page : CompositeFormElement
{
    public void AddSection(Section section)
    {
        Add(section);
    }
    public string Title { get; set; }
    public string CssClass { get; set; }
    public string ErrorMessage { get; set; }
}
