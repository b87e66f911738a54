using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dalvato.Go.Routing.Common
{
    /// <summary>
    /// The lines sent after DATA: headers, then the text in UTF-8 and base 64 and, when the message
    /// has files to attach, each file as a base-64 part of a multipart message.
    /// </summary>
    internal static class MailMessageProcessor
    {
        private const int LINE_LENGTH = 76;
        private const string BOUNDARY_PREFIX = "----=_Part_";

        public static List<string> GetMessageChunks(Message message, SMTPConfiguration configuration, SMTPSession session)
        {
            var lines = new List<string>
            {
                "From: <" + configuration.Sender + ">",
                "To: " + string.Join(", ", session.Recipients.ConvertAll(r => "<" + r + ">")),
                "Subject: " + EncodeHeader(message.Subject ?? string.Empty),
                "Date: " + DateTime.UtcNow.ToString("r"),
                "MIME-Version: 1.0",
            };

            bool withAttachments = message.AttachmentFilesPath != null && message.AttachmentFilesPath.Count > 0;
            string boundary = BOUNDARY_PREFIX + Guid.NewGuid().ToString("N");
            if (withAttachments)
            {
                lines.Add("Content-Type: multipart/mixed; boundary=\"" + boundary + "\"");
                lines.Add(string.Empty);
                lines.Add("--" + boundary);
            }

            lines.Add("Content-Type: text/plain; charset=utf-8");
            lines.Add("Content-Transfer-Encoding: base64");
            lines.Add(string.Empty);
            lines.AddRange(UTF8Codec.ToUTF8AndB64(message.Body ?? string.Empty, LINE_LENGTH));

            if (withAttachments)
            {
                foreach (string path in message.AttachmentFilesPath)
                {
                    lines.Add("--" + boundary);
                    lines.Add("Content-Type: application/octet-stream; name=\"" + Path.GetFileName(path) + "\"");
                    lines.Add("Content-Transfer-Encoding: base64");
                    lines.Add("Content-Disposition: attachment; filename=\"" + Path.GetFileName(path) + "\"");
                    lines.Add(string.Empty);
                    string encoded = Convert.ToBase64String(File.ReadAllBytes(path));
                    for (int i = 0; i < encoded.Length; i += LINE_LENGTH)
                        lines.Add(encoded.Substring(i, Math.Min(LINE_LENGTH, encoded.Length - i)));
                }
                lines.Add("--" + boundary + "--");
            }

            return lines;
        }

        /// <summary>Non-ASCII header text as an RFC 2047 encoded word.</summary>
        private static string EncodeHeader(string text)
        {
            foreach (char c in text)
                if (c >= 0x80)
                    return "=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(text)) + "?=";
            return text;
        }
    }
}
