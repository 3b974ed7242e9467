using System.Collections.ObjectModel;

namespace MelraDex.Messaging {

    /// <summary>
    /// Represents a collection of Messages.
    /// </summary>
    public class MessageCollection : Collection<Message> { }
}
