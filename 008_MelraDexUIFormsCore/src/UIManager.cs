/*
 * Builds a new form holding one page with one empty section.
 */
namespace MelraDex.UI.Forms.Core;
public class UIManager
{
    public Form CreateNewForm()
    {
        var f = new Form();
        var p = new Page();
        var s = new Section();
        f.AddPage(p);
        p.AddSection(s);
        return f;
    }

}
