/*
 * Newtonsoft.Json converter that lets long and long? values travel as JSON strings. On read it
 * parses the string into an Int64, and on write it emits the value's ToString text. Null passes
 * through in both directions. A shared Singleton instance can be added to serializer settings.
 */
using System;
using Newtonsoft.Json;

namespace MelraDex.Core.Data.Dto.Sync
{
    public class ParseStringConverter : JsonConverter
    {
        public override bool CanConvert(Type t) => t == typeof(long) || t == typeof(long?);

        public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;
            var value = serializer.Deserialize<string>(reader);
            long l;
            // Text such as "42" yields 42L, while "4.2", "abc" or an empty string fails TryParse
            // and throws rather than returning a default.
            if (Int64.TryParse(value, out l))
            {
                return l;
            }
            throw new Exception("Cannot unmarshal type long");
        }

        public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
        {
            if (untypedValue == null)
            {
                serializer.Serialize(writer, null);
                return;
            }
            var value = untypedValue;
            serializer.Serialize(writer, value.ToString());
            return;
        }

        public static readonly ParseStringConverter Singleton = new ParseStringConverter();
    }
}
