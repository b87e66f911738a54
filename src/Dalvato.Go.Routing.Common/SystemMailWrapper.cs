/*
 * Sends one Message through the SMTP server described by the router's SMTPConfiguration, by either
 * of two paths: System.Net.Mail's SmtpClient or MailKit's SmtpClient. Both paths take the same
 * static lock, build the mail from Message (sender from configuration, ';'-split recipients,
 * subject, body, attachment files), write a summary to router.Tracer and return true on success or
 * false after tracing the failure. Both judge the server certificate through
 * OnRemoteCertificateValidationCallback, which consults a global setting. The System.Net.Mail path
 * installs that callback process-wide on ServicePointManager and restores the previous one
 * afterwards, while MailKit gets it on its own client.
 */
using Dalvato.Go.Common.Helpers;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace Dalvato.Go.Routing.Common
{
    public class SystemMailWrapper
    {
        public SystemMailWrapper(Message message, SocketRouter<SMTPConfiguration> router)
        {
            Message = message;
            SocketRouter = router;
        }
        /// <summary>
        /// Returns false without contacting a server when Message, the router or a server name is
        /// missing; only the missing server name is traced. Credentials, the SSL setting and the
        /// certificate callback are applied only when DontAuthenticate is false; otherwise the
        /// client connects with none of them set.
        /// </summary>
        public bool SendMail()
        {
            // Because Synch is static, this waits for any send in progress on any instance, by
            // either path.
            lock (Synch)
            {
                if (Message == null)
                {
                    SendResult = false;
                    return false;
                }
                var router = SocketRouter;
                if (router == null)
                {
                    return SendResult = false;
                }
                var configuration = router.Configuration;
                if (string.IsNullOrEmpty(configuration?.ServerName))
                {
                    // The one-line subject and body identify the mail in the trace.
                    router.Tracer.Enqueue("Message '" + Message.OneLinerSubject + "' '" + Message.OneLinerBody + "' couldn't be sent: no provided server name.");
                    return SendResult = false;
                }
                Attachment attachment = null;
                // The global callback is captured before it is replaced so the finally block can
                // put it back; callbackReplaced makes sure it is restored only when this call
                // changed it.
                var previousCallback = ServicePointManager.ServerCertificateValidationCallback;
                var callbackReplaced = false;
                try
                {
                    var client = new System.Net.Mail.SmtpClient()
                    {
                        Host = configuration.ServerName,
                        Port = configuration.ServerPort,
                        Timeout = configuration.ServerTimeout
                    };

                    if (!configuration.DontAuthenticate)
                    {
                        var username = configuration.User;
                        var password = configuration.Password;
                        client.Credentials = new NetworkCredential(username, password);

                        try
                        {
                            // EnableSsl follows the global setting; if reading it or installing
                            // the callback throws, SSL is forced on instead and callbackReplaced
                            // stays false.
                            client.EnableSsl = Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.EnableSslWithSystemMail;
                            // To use SSL
                            ServicePointManager.
                                 ServerCertificateValidationCallback =
                                       new RemoteCertificateValidationCallback
                                       (OnRemoteCertificateValidationCallback);
                            callbackReplaced = true;
                        }
                        catch (Exception)
                        {
                            client.EnableSsl = true;
                        }

                    }

                    // using var disposes the MailMessage when the method leaves; the braces below
                    // are only a block and do not limit its lifetime.
                    using var mail = new MailMessage();
                    {
                        mail.From = new MailAddress(configuration.Sender);

                        mail.Subject = Message.Subject;
                        mail.Body = Message.Body;

                        var recipents = StringHelper.SplitWords(Message.Recipient, new char[] { ';' });
                        foreach (var recipent in recipents)
                        {
                            // Each split word is added to To as it is; MailAddressCollection.Add
                            // throws on a malformed address, which lands in the generic catch and
                            // returns false.
                            mail.To.Add(recipent);
                        }
                        if (Message.AttachmentFilesPath != null)
                        {
                            foreach (var currPath in Message.AttachmentFilesPath)
                            {
                                attachment = new Attachment(currPath);
                                mail.Attachments.Add(attachment);
                            }
                        }
                        string logMsg = $"Mail to be sent. Message (from: {mail.From}, " +
                            $"to: " + StringHelper.Listing(mail.To) + ", " +
                            $"subject: " + mail.Subject + ", " +
                            $"attachments: {mail.Attachments.Count})";
                        router.Tracer.Enqueue(logMsg);
                        // Send is synchronous and bounded by configuration.ServerTimeout, in
                        // milliseconds.
                        client.Send(mail);
                        return SendResult = true;
                    }
                }
                catch (System.Net.Mail.SmtpException ex)
                {
                    // A server reply carries an SmtpStatusCode, translated to readable text for
                    // the trace.
                    System.Net.Mail.SmtpStatusCode statusCode = ex.StatusCode;
                    string statusCodeDescription = GetSmtpStatusCodeDescription(statusCode);
                    router.Tracer.Enqueue($"SMTP error sending e-mail. Status code: {statusCode} [{statusCodeDescription}] ");
                    return false;
                }
                catch (Exception ex)
                {
                    // Everything else, such as a bad address or an unreadable attachment file, is
                    // traced by its message only.
                    router.Tracer.Enqueue($"Error sending e-mail. {ex.Message} ");
                    return false;
                }
                finally
                {
                    // Runs on every exit, including the return inside the try, so the callback set
                    // here is put back whatever the outcome.
                    attachment?.Dispose();
                    if (callbackReplaced)
                    {
                        ServicePointManager.ServerCertificateValidationCallback = previousCallback;
                    }
                }
            }
        }
        /// <summary>
        /// The mime message is built first, attachments are read from disk with retries, then the
        /// client connects with SecureSocketOptions.Auto, authenticates only when DontAuthenticate
        /// is false, sends and disconnects. Any failure along the way, connect included, ends in
        /// one of the catches, is traced with its stack and returns false.
        /// </summary>
        public bool SendMailWithMailKit()
        {
            lock (Synch)
            {
                if (Message == null || SocketRouter == null)
                {
                    return SendResult = false;
                }

                var router = SocketRouter;

                router.Tracer.Enqueue("Sending mail with MailKit");

                try
                {
                    var mailMessage = new MimeMessage();
                    // The sender address also serves as its display name, and the same holds for
                    // each recipient below.
                    mailMessage.From.Add(new MailboxAddress(router.Configuration.Sender, router.Configuration.Sender));

                    var recipents = StringHelper.SplitWords(Message.Recipient, new char[] { ';' });
                    foreach (var recipent in recipents)
                    {
                        mailMessage.To.Add(new MailboxAddress(recipent, recipent));
                    }
                    mailMessage.Subject = Message.Subject;

                    // Body becomes the plain-text part; files added to the builder become MIME
                    // parts beside it when ToMessageBody runs below.
                    BodyBuilder emailBody = new BodyBuilder { TextBody = Message.Body };
                    // Warning! System.Net.Mail create attchment UTF encoded e.g. =?UTF-8?B?WkRCSHZy...?=
                    if (Message.AttachmentFilesPath != null)
                    {
                        foreach (var attachmentPath in Message.AttachmentFilesPath)
                        {
                            TryAttach(emailBody, attachmentPath);
                        }
                    }
                    string logMsg = $"Mail to be sent. Message (from: {mailMessage.From}, " +
                            "to: " + StringHelper.Listing(mailMessage.To) + ", " +
                            $"subject: " + mailMessage.Subject + ", " +
                            $"attachments: {mailMessage.Attachments.Count()})";
                    router.Tracer.Enqueue(logMsg);
                    mailMessage.Body = emailBody.ToMessageBody();

                    var configuration = router.Configuration;

                    var server = configuration.ServerName;
                    var port = configuration.ServerPort;
                    var timeout = configuration.ServerTimeout;
                    var needAuthentication = !configuration.DontAuthenticate;
                    var username = configuration.User;
                    var password = configuration.Password;
                    // Auto lets MailKit choose implicit SSL or STARTTLS from the port and what the
                    // server offers.
                    var ssl = SecureSocketOptions.Auto;
                    // Only whether a password is set goes into the trace, never the password
                    // itself.
                    var pwd = !string.IsNullOrEmpty(password) ? "<none of your business>" : "<empty>";

                    logMsg = $"Mail to be sent. Configuration (host: {server}:{port}, " +
                             $"timeout: {timeout}, " +
                             $"needAuthentication: {needAuthentication}, " +
                             $"user/pwd: {username}/{pwd}, " +
                             $"SSL: {ssl})";
                    router.Tracer.Enqueue(logMsg);

                    // Timeout is in milliseconds; this client carries its own certificate
                    // callback, so the ServicePointManager global is left untouched on this path.
                    using var client = new MailKit.Net.Smtp.SmtpClient
                    {
                        Timeout = timeout,
                        ServerCertificateValidationCallback = new RemoteCertificateValidationCallback
                                     (OnRemoteCertificateValidationCallback),
                    };
                    client.Connect(server, port, ssl);
                    if (needAuthentication)
                    {
                        // MailKit picks an authentication mechanism the server offers for these
                        // credentials.
                        client.Authenticate(username, password);
                    }
                    
                    client.Send(mailMessage);
                    // Disconnect(true) sends QUIT before closing the connection.
                    client.Disconnect(true);
                    return SendResult = true;
                }
                catch (SmtpCommandException ex)
                {
                    // MailKit's SmtpStatusCode values are the numeric SMTP reply codes, as are
                    // those of System.Net.Mail, so the cast lets both paths share
                    // GetSmtpStatusCodeDescription.
                    System.Net.Mail.SmtpStatusCode statusCode = (System.Net.Mail.SmtpStatusCode)ex.StatusCode;
                    string statusCodeDescription = GetSmtpStatusCodeDescription(statusCode);
                    router.Tracer.Enqueue(
                        "Message: " + ex.Message + " " +
                        $"StatusCode: {statusCode} [{statusCodeDescription}] " +
                        "StackTrace: " + ex.StackTrace);
                    return false;
                }
                catch (Exception ex)
                {
                    // This also covers an attachment that still fails after the last retry in
                    // TryAttach.
                    router.Tracer.Enqueue("Message: " + ex.Message + " " + "StackTrace: " + ex.StackTrace);
                    return false;
                }
            }
        }
        private Message Message { get; }
        private bool SendResult { get; set; }
        private SocketRouter<SMTPConfiguration> SocketRouter { get; }
        /// <summary>
        /// Returns RoutingReport.NoRouted whatever the status code.
        /// </summary>
        private RoutingReport ConvertFromSmtpStatusCode(System.Net.Mail.SmtpStatusCode ssc)
        {
            return RoutingReport.NoRouted;
        }
        /// <summary>
        /// Maps known status codes to text for the trace; any other value falls back to the enum
        /// name or, for an undefined value, its number.
        /// </summary>
        private string GetSmtpStatusCodeDescription(System.Net.Mail.SmtpStatusCode ssc)
        {
            switch (ssc)
            {
                case System.Net.Mail.SmtpStatusCode.SystemStatus: return "A system status or system Help reply.";
                case System.Net.Mail.SmtpStatusCode.HelpMessage: return "A Help message was returned by the service.";
                case System.Net.Mail.SmtpStatusCode.ServiceReady: return "The SMTP service is ready.";
                case System.Net.Mail.SmtpStatusCode.ServiceClosingTransmissionChannel: return "The SMTP service is closing the transmission channel.";
                case System.Net.Mail.SmtpStatusCode.Ok: return "The email was successfully sent to the SMTP service.";
                case System.Net.Mail.SmtpStatusCode.UserNotLocalWillForward: return "The user mailbox is not located on the receiving server; the server forwards the e-mail.";
                case System.Net.Mail.SmtpStatusCode.CannotVerifyUserWillAttemptDelivery: return "The specified user is not local, but the receiving SMTP service accepted the message and attempted to deliver it. This status code is defined in RFC 1123, which is available at http://www.ietf.org.";
                case System.Net.Mail.SmtpStatusCode.GeneralFailure: return "The transaction could not occur. You receive this error when the specified SMTP host (Ip and Port) cannot be found.";
                case System.Net.Mail.SmtpStatusCode.StartMailInput: return "The SMTP service is ready to receive the e-mail content.";
                case System.Net.Mail.SmtpStatusCode.ServiceNotAvailable: return "The SMTP service is not available; the server is closing the transmission channel.";
                case System.Net.Mail.SmtpStatusCode.MailboxBusy: return "The destination mailbox is in use.";
                case System.Net.Mail.SmtpStatusCode.LocalErrorInProcessing: return "The SMTP service cannot complete the request. This error can occur if the client's IP address cannot be resolved (that is, a reverse lookup failed). You can also receive this error if the client domain has been identified as an open relay or source for unsolicited e-mail (spam). For details, see RFC 2505, which is available at http://www.ietf.org.";
                case System.Net.Mail.SmtpStatusCode.InsufficientStorage: return "The SMTP service does not have sufficient storage to complete the request.";
                case System.Net.Mail.SmtpStatusCode.ClientNotPermitted: return "The client was not authenticated or is not allowed to send mail using the specified SMTP host.";
                case System.Net.Mail.SmtpStatusCode.CommandUnrecognized: return "The SMTP service does not recognize the specified command.";
                case System.Net.Mail.SmtpStatusCode.SyntaxError: return "The syntax used to specify a command or parameter is incorrect.";
                case System.Net.Mail.SmtpStatusCode.CommandNotImplemented: return "The SMTP service does not implement the specified command.";
                case System.Net.Mail.SmtpStatusCode.BadCommandSequence: return "The commands were sent in the incorrect sequence.";
                case System.Net.Mail.SmtpStatusCode.MustIssueStartTlsFirst: return "The SMTP server is configured to accept only TLS connections, and the SMTP client is attempting to connect by using a non-TLS connection. The solution is for the user to set EnableSsl=true on the SMTP Client. (Otherwise check your credentials).";
                case System.Net.Mail.SmtpStatusCode.CommandParameterNotImplemented: return "The SMTP service does not implement the specified command parameter.";
                case System.Net.Mail.SmtpStatusCode.MailboxUnavailable: return "The destination mailbox was not found or could not be accessed.";
                case System.Net.Mail.SmtpStatusCode.UserNotLocalTryAlternatePath: return "The user mailbox is not located on the receiving server. You should resend using the supplied address information.";
                case System.Net.Mail.SmtpStatusCode.ExceededStorageAllocation: return "The message is too large to be stored in the destination mailbox.";
                case System.Net.Mail.SmtpStatusCode.MailboxNameNotAllowed: return "The syntax used to specify the destination mailbox is incorrect.";
                case System.Net.Mail.SmtpStatusCode.TransactionFailed: return "The transaction failed.";
                default: return ssc.ToString();
            }
        }
        private event SystemMailWrapperResult MailSendComplete;
        private void OnMailSendComplete()
        {
            MailSendComplete?.Invoke(this);
        }
        /// <summary>
        /// Traces the policy errors and the global accept flag, then accepts when there are no
        /// errors or when AcceptInvalidCertificateWhenSslWithSystemMail is true.
        /// </summary>
        private bool OnRemoteCertificateValidationCallback(object sender, X509Certificate x509Certificate, X509Chain x509Chain, SslPolicyErrors sslPolicyErrors)
        {
            var logMsg = $"About the server certificate: " +
                         $"[SslPolicyErrors: {sslPolicyErrors}] " +
                         $"[Accept Invalid Certificate: {Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.AcceptInvalidCertificateWhenSslWithSystemMail.Value}]";
            SocketRouter.Tracer.Enqueue(logMsg);
            return sslPolicyErrors == SslPolicyErrors.None || Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.AcceptInvalidCertificateWhenSslWithSystemMail;
        }
        private void SendCompletedCallback(object sender, AsyncCompletedEventArgs e)
        {
            string token = (string)e.UserState;
            if (e.Cancelled)
            {
                Console.WriteLine("[{0}] Send canceled.", token);
                SendResult = false;
            }
            if (e.Error != null)
            {
                Console.WriteLine("[{0}] {1}", token, e.Error.ToString());
                SendResult = false;
            }
            else
            {
                Console.WriteLine("Message sent.");
                SendResult = true;
            }
        }
        /// <summary>
        /// Tries up to five times, one second apart, to add the file to the body; each failure is
        /// traced with its retry number, and the fifth is rethrown with its original stack so
        /// SendMailWithMailKit's catch traces it and returns false. Example: two failures then
        /// success give two trace lines, about two seconds of delay, then the attachment.
        /// </summary>
        private void TryAttach(BodyBuilder emailBody, string attachmentPath)
        {
            const int maxTries = 5;
            var remainingTries = maxTries;
            while (true)
            {
                try
                {
                    emailBody.Attachments.Add(attachmentPath);
                    break;
                }
                catch (Exception ex)
                {
                    --remainingTries;
                    SocketRouter.Tracer.Enqueue($"Error while trying to attach file '{attachmentPath}' via MailKit: {ex}. Retry #{maxTries - remainingTries}/5.");

                    if (remainingTries <= 0)
                    {
                        throw;
                    }
                    Thread.Sleep(TimeSpan.FromSeconds(1));
                }
            }
        }
        /// <summary>
        /// Static, so a single lock covers every instance and both send methods.
        /// </summary>
        private static readonly object Synch = new object();
    }
}
