/*
 * Base of all form nodes; XmlInclude lets XmlSerializer write and read these subclasses through
 * FormElement references.
 */
using System.Xml.Serialization;

namespace MelraDex.UI.Forms.Core;
[XmlInclude(typeof(Page))]
[XmlInclude(typeof(Form))]
[XmlInclude(typeof(Section))]
[XmlInclude(typeof(Panel))]
[XmlInclude(typeof(Field))]
public abstract class FormElement
{
    public FormElementSetting[] Settings { get; set; }
}
