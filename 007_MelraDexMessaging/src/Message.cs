using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace MelraDex.Messaging {

    /// <summary>
    /// Represents a Message.
    /// </summary>
    [System.Serializable]
    public class Message {

        /// <summary>
        /// Gets or sets the timestamp.
        /// </summary>
        /// <value>The timestamp.</value>
        public System.DateTime Timestamp { get; set; }

        /// <summary>
        /// Gets or sets the payload.
        /// </summary>
        /// <value>The payload.</value>
        public object Payload { get; set; }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Message.</returns>
        public static Message GetMessage(byte[] value) {
            Message result = null;
            // MemoryStream throws ArgumentNullException when value is null. If the bytes hold an
            // object other than a Message, the result is null.
            using (var stream = new MemoryStream(value)) {
                var formatter = new BinaryFormatter();
                stream.Seek(0, SeekOrigin.Begin);
                result = formatter.Deserialize(stream) as Message;
            }
            return result;
        }

        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <returns>System.Byte[].</returns>
        public byte[] GetBytes() {
            byte[] result = null;
            using (var stream = new MemoryStream()) {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, this);
                // Serialize leaves the position at the end, so without this Read copies nothing.
                stream.Seek(0, SeekOrigin.Begin);
                result = new byte[stream.Length];
                stream.Read(result, 0, result.Length);
            }
            return result;
        }
    }
}
