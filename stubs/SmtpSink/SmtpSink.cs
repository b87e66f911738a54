// Stand-in for an outside SMTP server, for tests: a small SMTP server on 127.0.0.1 (RFC 5321
// commands EHLO, HELO, AUTH PLAIN/LOGIN, MAIL, RCPT, DATA, QUIT) that keeps every
// message it accepts. Recipients listed in RefusedRecipients are refused with 550; when User is
// set, AUTH is offered and checked against User and Password.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SmtpSink
{
    public class ReceivedMail
    {
        public string From { get; set; }
        public List<string> Recipients { get; } = new List<string>();
        public string Data { get; set; }
    }

    public sealed class SmtpSink : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly List<ReceivedMail> _mails = new List<ReceivedMail>();

        public SmtpSink()
        {
            _listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;
        public HashSet<string> RefusedRecipients { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public string User { get; set; }
        public string Password { get; set; }
        public bool Authenticated { get; private set; }

        public List<ReceivedMail> Mails { get { lock (_mails) return _mails.ToList(); } }

        public void Dispose() => _listener.Stop();

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { } // listener stopped
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 localhost SmtpSink ready");
                ReceivedMail mail = null;
                string line;
                try
                {
                    while ((line = reader.ReadLine()) != null)
                    {
                        string verb = line.Split(' ')[0].ToUpperInvariant();
                        string argument = line.Length > verb.Length ? line.Substring(verb.Length).Trim() : "";
                        switch (verb)
                        {
                            case "EHLO":
                                writer.Write(User != null ? "250-localhost\r\n250-8BITMIME\r\n250 AUTH PLAIN LOGIN\r\n" : "250-localhost\r\n250 8BITMIME\r\n");
                                break;
                            case "HELO":
                                writer.WriteLine("250 OK");
                                break;
                            case "AUTH":
                                writer.WriteLine(Authenticate(argument, reader, writer) ? "235 Authentication succeeded" : "535 Authentication failed");
                                break;
                            case "MAIL":
                                mail = new ReceivedMail { From = Address(argument) };
                                writer.WriteLine("250 OK");
                                break;
                            case "RCPT":
                                string recipient = Address(argument);
                                if (mail == null) { writer.WriteLine("503 Bad sequence of commands"); break; }
                                if (RefusedRecipients.Contains(recipient)) { writer.WriteLine("550 No such user"); break; }
                                mail.Recipients.Add(recipient);
                                writer.WriteLine("250 OK");
                                break;
                            case "DATA":
                                if (mail == null || mail.Recipients.Count == 0) { writer.WriteLine("503 Bad sequence of commands"); break; }
                                writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                                var data = new StringBuilder();
                                while ((line = reader.ReadLine()) != null && line != ".")
                                    data.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                                mail.Data = data.ToString();
                                lock (_mails) _mails.Add(mail);
                                mail = null;
                                writer.WriteLine("250 OK queued");
                                break;
                            case "QUIT":
                                writer.WriteLine("221 Bye");
                                return;
                            default:
                                writer.WriteLine("502 Command not implemented");
                                break;
                        }
                    }
                }
                catch (IOException) { } // client went away
            }
        }

        private bool Authenticate(string argument, StreamReader reader, StreamWriter writer)
        {
            string[] parts = argument.Split(' ');
            string mechanism = parts[0].ToUpperInvariant();
            string user, password;
            if (mechanism == "PLAIN")
            {
                string response = parts.Length > 1 ? parts[1] : Challenge("", reader, writer);
                string[] fields = Decode(response).Split('\0');
                if (fields.Length != 3) return false;
                user = fields[1];
                password = fields[2];
            }
            else if (mechanism == "LOGIN")
            {
                user = Decode(Challenge("VXNlcm5hbWU6", reader, writer));
                password = Decode(Challenge("UGFzc3dvcmQ6", reader, writer));
            }
            else
                return false;
            return Authenticated = User != null && user == User && password == Password;
        }

        private static string Challenge(string challenge, StreamReader reader, StreamWriter writer)
        {
            writer.WriteLine("334 " + challenge);
            return reader.ReadLine() ?? "";
        }

        private static string Decode(string base64)
        {
            try { return Encoding.UTF8.GetString(Convert.FromBase64String(base64)); }
            catch (FormatException) { return ""; }
        }

        private static string Address(string argument)
        {
            int start = argument.IndexOf('<'), end = argument.IndexOf('>');
            return start >= 0 && end > start ? argument.Substring(start + 1, end - start - 1) : argument.Substring(argument.IndexOf(':') + 1).Trim();
        }
    }
}
