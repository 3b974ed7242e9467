/*
 * A name and value pair held in any element's Settings array.
 */
namespace MelraDex.UI.Forms.Core;
public class FormElementSetting
{
    public string Name { get; set; }
    public string Value { get; set; }   
}
