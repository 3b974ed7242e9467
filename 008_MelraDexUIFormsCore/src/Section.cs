/*
 * A section whose children are the panels appended through AddPanel.
 */
namespace MelraDex.UI.Forms.Core;
public class Section : CompositeFormElement
{
    public void AddPanel(Panel panel)
    {
        Add(panel);
    }
}
