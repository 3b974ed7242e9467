/*
 * Runs a minimal SMTP server for the tests on one background thread. The thread accepts one
 * loopback connection at a time and answers its commands line by line. For each DATA it writes a
 * file named by a new GUID with a .eml extension into Folder, headed by X-Sender and one
 * X-Receiver per RCPT given since the last MAIL. Sessions are served one after another, so a
 * second client waits until the first quits or drops. Dispose stops the listener, which makes the
 * blocked accept throw so the thread returns; it waits up to five seconds for that.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MelraDex.Tests
{
    /// <summary>
    /// A local SMTP server for the tests: writes each message sent to it into a folder (its pickup folder),
    /// with the envelope as X-Sender / X-Receiver headers, as a pickup directory file has them. Mono's
    /// SmtpClient sends over the network only, whatever the config's deliveryMethod says.
    /// </summary>
    internal sealed class SmtpSink : IDisposable
    {
        private readonly TcpListener _listener;
        private readonly Thread _thread;

        public SmtpSink(int port, string folder)
        {
            Folder = folder;
            Directory.CreateDirectory(folder);
            // The listener binds only to loopback on the given port. Start throws if the port is
            // already taken.
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            _thread = new Thread(Run) { IsBackground = true };
            _thread.Start();
        }

        public string Folder { get; private set; }

        public void Dispose()
        {
            _listener.Stop();
            _thread.Join(5000);
        }

        private void Run()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception exception) when (exception is SocketException || exception is ObjectDisposedException || exception is InvalidOperationException)
                {
                    // These exceptions come from the listener being stopped by Dispose, and they
                    // end the thread.
                    return;
                }

                using (client)
                {
                    try
                    {
                        // An IOException from a client that drops mid-session is ignored, so the
                        // loop goes on to accept the next client.
                        Serve(client.GetStream());
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        private void Serve(Stream stream)
        {
            // The reader and writer are not disposed here; the using on the client in Run closes
            // the stream.
            var reader = new StreamReader(stream, Encoding.ASCII);
            var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
            string sender = null;
            var receivers = new List<string>();

            writer.WriteLine("220 localhost SMTP sink");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                // The verb is the first four characters, upper-cased, so "mail from:<…>" becomes
                // "MAIL". A line of four characters or fewer, such as "QUIT", is taken whole.
                string command = (line.Length > 4 ? line.Substring(0, 4) : line).ToUpperInvariant();
                switch (command)
                {
                    case "EHLO":
                    case "HELO":
                        writer.WriteLine("250 localhost");
                        break;
                    case "MAIL":
                        sender = Address(line);
                        // A new MAIL starts a new envelope, so receivers left from the previous
                        // message in the same session are dropped.
                        receivers.Clear();
                        writer.WriteLine("250 OK");
                        break;
                    case "RCPT":
                        receivers.Add(Address(line));
                        writer.WriteLine("250 OK");
                        break;
                    case "DATA":
                        writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        var message = new StringBuilder();
                        message.Append("X-Sender: ").Append(sender).Append("\r\n");
                        foreach (string receiver in receivers)
                        {
                            message.Append("X-Receiver: ").Append(receiver).Append("\r\n");
                        }
                        // Reads until a line holding only "." or the end of the stream. Doubled
                        // leading dots are undone, so "..x" is stored as ".x".
                        while ((line = reader.ReadLine()) != null && line != ".")
                        {
                            message.Append(line.StartsWith("..", StringComparison.Ordinal) ? line.Substring(1) : line).Append("\r\n");
                        }
                        // The file is written even when the stream ended before the closing dot.
                        File.WriteAllText(Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".eml"), message.ToString());
                        writer.WriteLine("250 OK");
                        break;
                    case "QUIT":
                        writer.WriteLine("221 Bye");
                        // Returning ends the session; the client's using in Run then closes the
                        // connection.
                        return;
                    case "RSET":
                    case "NOOP":
                        writer.WriteLine("250 OK");
                        break;
                    default:
                        writer.WriteLine("502 Command not implemented");
                        break;
                }
            }
        }

        // "MAIL FROM:<a@b.example>" -> "a@b.example"
        private static string Address(string line)
        {
            int start = line.IndexOf('<');
            int end = line.IndexOf('>', start + 1);
            return start >= 0 && end > start ? line.Substring(start + 1, end - start - 1) : line.Substring(line.IndexOf(':') + 1).Trim();
        }
    }
}
