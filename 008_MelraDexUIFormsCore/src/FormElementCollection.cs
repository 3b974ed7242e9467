/*
 * A read-only list of form elements that only code in the same assembly can grow, through Add.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MelraDex.UI.Forms.Core;
public class FormElementCollection : ReadOnlyCollection<FormElement>
{
    public FormElementCollection():base(new List<FormElement>())
    {

    }
    internal void Add(FormElement element)
    {
        Items.Add(element);
    }
}
