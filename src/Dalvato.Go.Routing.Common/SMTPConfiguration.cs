using System;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Common.UIData;

namespace Dalvato.Go.Routing.Common
{
    /// <summary>
    /// The e-mail router's settings: the server (ServerConfiguration), the account, the sender, the
    /// client id given in EHLO/HELO and the media to send through. The labels are the ones the
    /// generic settings link to (BusinessActionTypes.EmailLinks).
    /// </summary>
    public class SMTPConfiguration : ServerConfiguration, IMediaPrioritized
    {
        public string User { get; set; }
        public string Password { get; set; }
        public bool DontAuthenticate { get; set; }
        public string Sender { get; set; }
        public string ClientId { get; set; }
        public bool AllowStartTLS { get; set; }
        public MediumCompatibility[] MediaPriority { get; } = new MediumCompatibility[SIZE_OF_MEDIUM_PRIORITY];

        /// <summary>When set, the EHLO lines and AUTH methods servers offer are collected here.</summary>
        public SMTPScanModeData ScanModeData { get; set; }

        protected override UIDataItem[] GenerateSeedMap()
        {
            UIDataItem[] server = base.GenerateSeedMap();
            UIDataItem[] account = new UIDataItem[]
            {
                new UIDataItem(this, NODE_USER,          "User",               UIDataFunctionPool.ValidateASCIIText,           (d, v) => ((SMTPConfiguration)d).User = (string)v,              "",    UIType.TextBox, null),
                new UIDataItem(this, NODE_PASSWORD,      "Password",           UIDataFunctionPool.ValidateASCIIText,           (d, v) => ((SMTPConfiguration)d).Password = (string)v,          "",    UIType.TextBox, null),
                new UIDataItem(this, NODE_NO_AUTH,       "Don't Authenticate", UIDataFunctionPool.ValidateBoolean,             (d, v) => ((SMTPConfiguration)d).DontAuthenticate = (bool)v,    "false", UIType.TextBox, null),
                new UIDataItem(this, NODE_SENDER,        "Sender",             UIDataFunctionPool.ValidateSingleEmailAddress,  (d, v) => ((SMTPConfiguration)d).Sender = (string)v,            "",    UIType.TextBox, null),
                new UIDataItem(this, NODE_CLIENT_ID,     "Client Id",          UIDataFunctionPool.ValidateASCIIText,           (d, v) => ((SMTPConfiguration)d).ClientId = (string)v,          "",    UIType.TextBox, null),
                new UIDataItem(this, NODE_STARTTLS,      "Allow STARTTLS",     UIDataFunctionPool.ValidateBoolean,             (d, v) => ((SMTPConfiguration)d).AllowStartTLS = (bool)v,       "false", UIType.TextBox, null),
                new UIDataItem(this, PRIMARY_MEDIUM,     "Primary Medium",     ValidateSocketMediaCompatibility,               SetPrimaryMedium,                                               MediumCompatibility.NativeEthernet.ToString(), UIType.TextBox, null),
                new UIDataItem(this, SECONDARY_MEDIUM,   "Secondary Medium",   ValidateSocketMediaCompatibility,               SetSecondaryMedium,                                             MediumCompatibility.None.ToString(), UIType.TextBox, null),
            };

            UIDataItem[] all = new UIDataItem[server.Length + 1];
            Array.Copy(server, all, server.Length);
            all[server.Length] = new UIDataItem(this, NODE_ACCOUNT_BLOCK, "Account data", null, null, null, UIType.Block, account);
            return all;
        }

        private const string NODE_ACCOUNT_BLOCK = "account";
        private const string NODE_USER = "user";
        private const string NODE_PASSWORD = "password";
        private const string NODE_NO_AUTH = "noauthentication";
        private const string NODE_SENDER = "sender";
        private const string NODE_CLIENT_ID = "clientid";
        private const string NODE_STARTTLS = "allowstarttls";
    }

    /// <summary>What servers answer to EHLO, kept per server name.</summary>
    public class SMTPScanModeData
    {
        private readonly StatDictionary<string, string> Ehlo = new StatDictionary<string, string>();
        private readonly StatDictionary<string, string> Auth = new StatDictionary<string, string>();

        public void AddEhlo(string serverName, string line)
        {
            Ehlo.AddItem(serverName, line);
        }

        public void AddAuth(string serverName, string method)
        {
            Auth.AddItem(serverName, method);
        }
    }
}
