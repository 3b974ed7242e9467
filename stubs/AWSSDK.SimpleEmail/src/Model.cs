// Stand-in for AWSSDK.SimpleEmail (Amazon SES, a hosted service that can't be had): the send
// request and response, written from this project's calls. See README, "stubs/".
using System.Collections.Generic;

namespace Amazon.SimpleEmail.Model
{
    /// <summary>
    /// A message to send: sender, recipients and content.
    /// </summary>
    public class SendEmailRequest
    {
        /// <summary>
        /// The sender, as "address" or "Display Name &lt;address&gt;".
        /// </summary>
        public string Source { get; set; }

        public Destination Destination { get; set; }

        public Message Message { get; set; }
    }

    /// <summary>
    /// The recipients of a message.
    /// </summary>
    public class Destination
    {
        public Destination()
        {
            ToAddresses = new List<string>();
        }

        public List<string> ToAddresses { get; set; }
    }

    /// <summary>
    /// Subject and body of a message.
    /// </summary>
    public class Message
    {
        public Content Subject { get; set; }

        public Body Body { get; set; }
    }

    /// <summary>
    /// The body of a message.
    /// </summary>
    public class Body
    {
        public Content Html { get; set; }
    }

    /// <summary>
    /// A piece of text and its character set (e.g. "UTF-8"; none means UTF-8).
    /// </summary>
    public class Content
    {
        public Content()
        {
        }

        public Content(string data)
        {
            Data = data;
        }

        public string Charset { get; set; }

        public string Data { get; set; }
    }

    /// <summary>
    /// The answer to a send: the id given to the message (also in its Message-ID header).
    /// </summary>
    public class SendEmailResponse
    {
        public string MessageId { get; set; }
    }
}
