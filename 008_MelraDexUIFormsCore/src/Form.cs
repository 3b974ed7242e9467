/*
 * Root of a form tree that holds pages and converts the whole tree to and from XML text with
 * XmlSerializer. Its properties, and those of its children, are what gets written.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace MelraDex.UI.Forms.Core;
[Serializable]
public class Form : CompositeFormElement
{
    public void AddPage(Page page)
    {
        Add(page);
    }
    public string CssClass { get; set; }
    public string Title { get; set; }
    public string ErrorMessage { get; set; }
    public string Serialize()
    {
        XmlSerializer xsSubmit = new XmlSerializer(typeof(Form));
        var memoryStream = new MemoryStream();
        // A UTF8Encoding made this way writes no byte-order mark, so the returned string starts
        // with the XML declaration.
        XmlTextWriter writer = new XmlTextWriter(memoryStream, new UTF8Encoding());

        xsSubmit.Serialize(writer, this);
        // Reads back the same stream the writer filled, and ToArray copies every byte whatever the
        // position.
        memoryStream = (MemoryStream)writer.BaseStream;
        string xml = Encoding.UTF8.GetString(memoryStream.ToArray());

        memoryStream.Dispose();
        writer.Close();

        return xml;
    }
    public static Form Deserialize(string xml)
    {
        XmlSerializer xsSubmit = new XmlSerializer(typeof(Form));
        var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(xml));

        var form = xsSubmit.Deserialize(memoryStream);

        memoryStream.Dispose();

        return form as Form;
    }
}
