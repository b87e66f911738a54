using System.Collections.Generic;

namespace Dalvato.Go.Routing.Common
{
    /// <summary>
    /// One message for a router: recipients (separated as the router expects), subject, body and
    /// the files to attach.
    /// </summary>
    public class Message
    {
        public Message(int id, string recipient, string subject, string body)
        {
            Id = id;
            Recipient = recipient;
            Subject = subject;
            Body = body;
        }

        public int Id { get; }
        public string Recipient { get; }
        public string Subject { get; }
        public string Body { get; }
        public List<string> AttachmentFilesPath { get; set; }

        /// <summary>The subject on one line, for traces.</summary>
        public string OneLinerSubject => OneLiner(Subject);

        /// <summary>The body on one line, for traces.</summary>
        public string OneLinerBody => OneLiner(Body);

        /// <summary>The same message for another recipient.</summary>
        public Message CloneAndChangeRecipient(string recipient)
        {
            return new Message(Id, recipient, Subject, Body) { AttachmentFilesPath = AttachmentFilesPath };
        }

        public override string ToString()
        {
            return "Message " + Id + " to '" + Recipient + "': '" + OneLinerSubject + "' '" + OneLinerBody + "'";
        }

        private static string OneLiner(string text)
        {
            return text?.Replace("\r", " ").Replace("\n", " ");
        }
    }
}
