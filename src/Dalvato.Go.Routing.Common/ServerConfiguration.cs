/*
 * Holds a server's name, port and timeout and describes them to the UI as one block of three text
 * boxes. Each UI item pairs a static validator, which turns the entered text into a boxed value,
 * with a setter that writes that value to the instance. A non-zero index adds a suffix to the
 * labels and the block node, so configurations with different indexes get distinct ones.
 */
using System;
using Dalvato.Go.Common.UIData;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Routing.Common
    {
    public class ServerConfiguration : RouterData
        {
        #region Ctors
        public ServerConfiguration()
            : this (0)
            {
            }

        public ServerConfiguration(int index)
            {
            this._index = index;
            }
        #endregion

        #region IEmailRouterData implementation
        public string ServerName
            {
            get { return this._serverName; }
            set { this._serverName = value; }
            }

        public int ServerPort
            {
            get { return this._serverPort; }
            set { this._serverPort = value; }
            }

        public int ServerTimeout
            {
            get { return this._serverTimeout; }
            set { this._serverTimeout = value; }
            }
        #endregion

        #region RouterData implementation
        protected override UIDataItem[] GenerateSeedMap()
            {
            String text = String.Empty;
            // Example: index 2 gives labels such as "Server port_2" and block node "server_2";
            // index 0 gives no suffix.
            if (this._index != 0)
                text = String.Format("_{0}", this._index);

            UIDataItem[] serverStuff = new UIDataItem[3]
                {
                new UIDataItem(this, NODE_SERVER_NAME,    "Server" + text,         Dalvato.Go.Common.UIData.UIDataFunctionPool.ValidateASCIIText, SetServer,         SERVER_NAME_DEFAULT, UIType.TextBox, null),
                new UIDataItem(this, NODE_SERVER_PORT,    "Server port" + text,    ValidatePortNumber,    SetPortNumber,   SERVER_PORT_DEFAULT, UIType.TextBox, null),
                new UIDataItem(this, NODE_SERVER_TIMEOUT, "Server timeout" + text, ValidateTimeout,       SetTimeout,      SERVER_TIMEOUT,      UIType.TextBox, null),
                };

            return new UIDataItem[] 
                {
                new UIDataItem(
                                        this, NODE_SERVER_BLOCK + text,             // block node
                                        "Server data" + text,                      // block visual text
                                        null,                   // no function for block
                                        null,                         // no function for block
                                        null,                       // no default value for block
                                        UIType.Block,           // you know this one
                                        serverStuff             // the three items just prepared
                 ),
                };
            }
        #endregion

         #region RouterData Methods
        /// <summary>
        /// 65535, the largest port number, used as the inclusive upper bound in IsPortNumber.
        /// </summary>
        private const uint PORT_HIGH_BOUNDARY = (uint)UInt16.MaxValue;

        private const String NODE_SERVER_NAME    = "server";
        private const String NODE_SERVER_PORT    = "port";
        private const String NODE_SERVER_TIMEOUT = "timeout";
        private const String NODE_SERVER_BLOCK   = "server";

        private const String SERVER_NAME_DEFAULT = "smtp.libero.it";
        private const String SERVER_PORT_DEFAULT = "25";
        private const String SERVER_TIMEOUT      = "5000";

        private static void SetServer(IUIable routerData, Object serverNameAsObj)
            {
            (routerData as ServerConfiguration).ServerName = (String)serverNameAsObj;
            }

        /// <summary>
        /// Accepts any text that parses as a UInt32, with no range check, and boxes it as uint for
        /// SetTimeout.
        /// </summary>
        private static ErrorCode ValidateTimeout(String timeoutAsString, out object timeoutAsObj)
            {
            timeoutAsObj = null;
            uint? realPort = StringConversions.ToUInt32(timeoutAsString);
            if (!realPort.HasValue)
                {
                // è un valore non valido per timeout
                return UIDataFunctionPool.ReturnError("APP90000"); //[String has incorrect format (String cannot be defined as ]
                }

            timeoutAsObj = realPort;
            return UIDataFunctionPool.ReturnNoErrors();
            }

        /// <summary>
        /// The value arrives boxed as uint, so it is unboxed as uint before converting to int;
        /// unboxing it directly to int would throw InvalidCastException.
        /// </summary>
        private static void SetTimeout(IUIable routerData, Object timeoutAsObj)
            {
            (routerData as ServerConfiguration).ServerTimeout = (int)(uint)timeoutAsObj;
            }

        /// <summary>
        /// Example: "25" passes as 25, "70000" parses but exceeds 65535 and is rejected, and
        /// non-numeric text fails the parse; on error portNumberAsObj stays null.
        /// </summary>
        private static ErrorCode ValidatePortNumber(String portNumber, out object portNumberAsObj)
            {
            portNumberAsObj = null;
            uint? realPort = StringConversions.ToUInt32(portNumber);
            if (!realPort.HasValue || !IsPortNumber(realPort.Value))
                {
                // è un valore non valido per porta port
                return UIDataFunctionPool.ReturnError("APP90000"); //[String has incorrect format (String cannot be defined as ]
                }

            portNumberAsObj = realPort;
            return UIDataFunctionPool.ReturnNoErrors();
            }

        /// <summary>
        /// Same unboxing rule as SetTimeout: the validator boxes a uint, so it is unboxed as uint
        /// before the int conversion.
        /// </summary>
        private static void SetPortNumber(IUIable routerData, Object portAsObj)
            {
            (routerData as ServerConfiguration).ServerPort = (int)(uint)portAsObj;
            }

        private static bool IsPortNumber(uint port)
            {
            return port <= PORT_HIGH_BOUNDARY;
            }
        #endregion

        #region Private and Protected statements
        String _serverName;
        int    _serverPort;
        int    _serverTimeout;
        int    _index;
        #endregion
        }
    }
