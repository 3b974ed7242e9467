/*
 * Keeps a node's children in a plain array that Add grows by one per call, which the typed add
 * methods of subclasses wrap; Children stays null until the first Add.
 */
namespace MelraDex.UI.Forms.Core;
public abstract class CompositeFormElement : FormElement
{
    private FormElement[] _children;
    public FormElement[] Children
    {
        get { return _children; }
        set { _children = value; }
    }
    internal void Add(FormElement element)
    {
        if (_children == null)
        {
            _children = new FormElement[] { element };
        }
        else
        {
            // Copies into a new array one slot longer, so earlier references to Children keep the
            // old contents.
            FormElement[] array = new FormElement[_children.Length + 1];
            for (int i = 0; i < _children.Length; i++)
            {
                array[i] = _children[i];
            }
            array[_children.Length] = element;
            _children = array;
        }
    }
}
