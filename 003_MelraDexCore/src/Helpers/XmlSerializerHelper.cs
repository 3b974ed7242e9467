/*
 * Converts an instance of T to XML and back with XmlSerializer, through either a MemoryStream or a
 * string. Each call builds a new serializer for typeof(T).
 */
using System.IO;
using System.Xml.Serialization;
using System.Globalization;

namespace MelraDex.Core.Helpers
{
    public class XmlSerializerHelper<T>
    {
        public MemoryStream SerializeToXml(T serializableCollection)
        {
            XmlSerializer xmlSerialaizer = new XmlSerializer(typeof(T));

            MemoryStream stream = new MemoryStream();
            xmlSerialaizer.Serialize(stream, serializableCollection);
            // The returned stream is positioned after the written XML, so set Position to 0 before
            // reading it back, for example with DeserializeFromXml. The caller owns the stream and
            // must dispose it.
            return stream;
        }

        public T DeserializeFromXml(MemoryStream stream)
        {
            XmlSerializer xmlSerialaizer = new XmlSerializer(typeof(T));
            return (T)xmlSerialaizer.Deserialize(stream);
        }

        public string Serialize(T serializableCollection)
        {
            XmlSerializer xmlSerialaizer = new XmlSerializer(typeof(T));
            StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture);
            xmlSerialaizer.Serialize(stringWriter, serializableCollection);
            return stringWriter.ToString();
        }

        public T Deserialize(string value)
        {
            XmlSerializer xmlSerialaizer = new XmlSerializer(typeof(T));
            StringReader reader = new StringReader(value);
            return (T)xmlSerialaizer.Deserialize(reader);
        }
    }
}
