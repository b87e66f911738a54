using System;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.Common.UIData;
using Dalvato.Go.Constants;
using Dalvato.Go.Routing.Common;

namespace Dalvato.Go.Routing.Email
{
    /// <summary>
    /// The e-mail router that the router loader finds in Dalvato.Go.Routing.Email.dll: it sends a
    /// message to one or more addresses (separated by ';') through an SMTP server, over the media
    /// its configuration gives ("Primary Medium", "Secondary Medium").
    /// </summary>
    public class EmailRouter : SocketRouter<SMTPConfiguration>
    {
        private static readonly Guid GUID = new Guid("5B0E6B0C-1F7D-4C39-9E0B-2A6C3F1D8E41");

        public EmailRouter() : this(new SMTPConfiguration())
        { }

        public EmailRouter(SMTPConfiguration configuration) : base(configuration)
        { }

        public override Guid Id => GUID;
        public override short NameKey => (short)DictionaryConstants.EMAIL.Key;
        public override EnumeratedRouteType RouteType => EnumeratedRouteType.Email;

        public override MediumCompatibility[] ConnectionCompatibility => Configuration.MediaPriority;

        public override bool ValidateAddresses(string recipients)
        {
            object addresses;
            return recipients != null && !UIDataFunctionPool.ValidateEmailAddresses(recipients, out addresses).IsError;
        }

        public override bool ValidateMessageBody(string message)
        {
            return true;
        }

        /// <summary>
        /// Sends the message synchronously with the configuration the setter gives, on a router of
        /// its own, so this router's configuration stays as it is.
        /// </summary>
        public override bool SendTestWithConfig(Message message, Func<UIData, bool> configurationSetter, params IConnection[] connections)
        {
            using (var testRouter = new EmailRouter())
            {
                if (!configurationSetter(testRouter.ConfigurationData))
                    return false;
                return testRouter.Send(message, connections, true);
            }
        }

        protected override RouterManager[] RouterManagersInitialization => new RouterManager[] { new EmailRouterManager(this) };
    }
}
