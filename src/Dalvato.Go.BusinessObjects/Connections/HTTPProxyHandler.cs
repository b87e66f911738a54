/*
 * Tunnels a socket through an HTTP proxy with the CONNECT method. ConnectToSocksXProxy connects
 * the socket to ProxyEP and sends one CONNECT request for the destination IP and port.
 * ValidateServerReply then calls LookForString twice on the same stream: first for the configured
 * success line, then for the configured end-of-reply marker, so reading stops right after the
 * proxy's reply. Every failure ends as a traced false result rather than an exception.
 * Destinations given by name and UDP framing are not supported.
 */
namespace Dalvato.Go.BusinessObjects.Connections {
    using System.Net;
    using System.Net.Sockets;
    using Dalvato.Go.Trace;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.BusinessObjects.Settings.GenericSettings;

    public class HTTPProxyHandler : ESocksHandler {
        /// <summary>
        /// These are verbatim literals, so each value keeps its surrounding double-quote
        /// characters, and the second one holds backslash-r-backslash-n as literal characters
        /// rather than CR and LF.
        /// </summary>
        public const string DEFAULT_EXPECTED_REPLY_FOR_HTTP_CONNECT = @"""HTTP/1.0 200 Connection established""";
        public const string DEFAULT_END_OF_REPLY_FOR_HTTP_CONNECT = @"""\r\n\r\n""";

        #region Instance constructor

        public HTTPProxyHandler(IPEndPoint proxyEP) : base(proxyEP, null, null) {
        }

        #endregion

        #region Connection

        public override bool ConnectToSocksXProxy(Socket socket, IPEndPoint destinationEP) {
            try {
                // The socket must reach the proxy first; if it does not, nothing is sent.
                if (Socketeer.ManagedAsyncConnect(socket, ProxyEP) == false) {
                    Tracer.Trace(TraceLevel.Information.Scope(TagSocksHandler), this, "  Can't connect to proxy");

                    return false;
                }

                FastStringBuilder connectMsg = new FastStringBuilder();
                
                connectMsg.Append("CONNECT ");
                // IPv6 addresses are wrapped in brackets so their colons are not read as the port
                // separator; for port 443 the request line becomes CONNECT [address]:443 HTTP/1.0.
                connectMsg.Append(destinationEP.AddressFamily == AddressFamily.InterNetworkV6 ? "[" + destinationEP.Address.ToString() + "]" : destinationEP.Address.ToString());
                connectMsg.Append(":");
                connectMsg.Append(destinationEP.Port.ToString());
                // The empty line directly after the request line ends the request, so no headers
                // such as Host are sent.
                connectMsg.Append(" HTTP/1.0\r\n\r\n");

                byte[] connectMsgASCIIToSend = StringHelper.CutStringToASCII(connectMsg.ToString());

                if (Socketeer.ManagedAsyncSend(socket, connectMsgASCIIToSend) == false) {
                    Tracer.Trace(TraceLevel.Information.Scope(TagSocksHandler), this, "  Can't send initial request");

                    return false;
                }

                // From here on, success depends only on what the proxy answers on the same socket.
                return ValidateServerReply(socket);
            } catch (System.Exception ex) {
                Tracer.Trace(TraceLevel.Information.Scope(TagSocksHandler), this, "Error", ex);

                return false;
            }
        }

        /// <summary>
        /// Both searches append every received character to answer, so the failure log shows the
        /// raw reply up to the point where reading stopped.
        /// </summary>
        private bool ValidateServerReply(Socket sock) {
            bool connectionFailure = false;
            bool expectedProxyReplyMissing = false;
            System.Exception thrown = null;
            FastStringBuilder answer = new FastStringBuilder();

            try {
                // search for reply
                expectedProxyReplyMissing = !(LookForString(sock, GetExpectedReply(), answer));

                // search for closing  
                connectionFailure = !(LookForString(sock, GetEndOfReply(), answer));
            } catch (System.Exception ex) {
                // The exception is kept for the log and also counts as a failure.
                thrown = ex;
            }

            if (connectionFailure || expectedProxyReplyMissing || (thrown != null)) {
                FastStringBuilder logger = new FastStringBuilder();

                //error
                logger.AppendLine("HTTP Proxy failure.");
                logger.AppendLine("Missing reply  : " + expectedProxyReplyMissing.ToString());
                logger.AppendLine("Missing closure: " + connectionFailure.ToString());
                logger.AppendLine("Exception      : " + (thrown != null).ToString());
                logger.Append("Reply was :[");
                logger.Append(answer.ToString());
                logger.AppendLine("]");

                if ((thrown != null) && (thrown.Message != null)) {
                    logger.Append("Exception was:[");
                    logger.Append(thrown.Message);
                    logger.AppendLine("]");
                }

                logger.Append("Proxy IP: ");

                try {
                    // RemoteEndPoint can throw on a closed socket, and an endpoint that is not an
                    // IPEndPoint makes the cast null, so any failure here prints only Error! and
                    // the rest of the report is kept.
                    logger.AppendLine((sock.RemoteEndPoint as IPEndPoint).ToString());
                } catch {
                    logger.AppendLine("Error!");
                }

                // Logged at Error level, whereas connection and send failures are traced at
                // Information.
                Tracer.Trace(TraceLevel.Error, logger.ToString());

                return false;
            }

            return true;
        }

        /// <summary>
        /// Keeps a window that always starts at a possible first character of the target and
        /// requests only the bytes needed to fill it, so nothing after a match is consumed. Example
        /// with target ABC: reading 3 bytes gives xAB, which has no match; A is at index 1, so x is
        /// dropped, AB remains, and only 1 more byte is requested; receiving C makes ABC and
        /// returns true.
        /// </summary>
        private bool LookForString(Socket sock, string replyToFind, FastStringBuilder logger) {
            string structAnswer = string.Empty;

            int bytesOfMessage = replyToFind.Length;

            while (bytesOfMessage > 0) {
                byte[] getBytes = new byte[bytesOfMessage];

                // Receive blocks until at least one byte arrives and may return fewer bytes than
                // requested, so only receivedBytes of the buffer are converted.
                int receivedBytes = sock.Receive(getBytes);

                // Zero bytes means the peer closed before the target was seen.
                if (receivedBytes == 0) {
                    return false;
                } else {
                    string retrieved = StringHelper.FillStringFromASCII(getBytes, receivedBytes);
                    structAnswer += retrieved;
                    logger.Append(retrieved);

                    if (structAnswer.Contains(replyToFind)) {
                        return true;
                    }

                    // Characters before the first occurrence of the target's first character
                    // cannot start a match, so that many are dropped. If that character is absent,
                    // the whole window is dropped: for target ABC and window xyz, all 3 characters
                    // are discarded and 3 are read again.
                    bytesOfMessage = structAnswer.IndexOf(StringHelper.Left(replyToFind, 1));

                    if (bytesOfMessage == -1) {
                        bytesOfMessage = structAnswer.Length;
                    }

                    // A full buffer that starts with the first character still drops one byte, so the
                    // loop always moves forward.
                    if (bytesOfMessage == 0 && structAnswer.Length >= replyToFind.Length) {
                        bytesOfMessage = 1;
                    }

                    if (structAnswer.Length < bytesOfMessage) {
                        return false;
                    }

                    structAnswer = structAnswer.Remove(0, bytesOfMessage);
                    // This is always at least 1 here, so the loop keeps reading until a match or a
                    // close.
                    bytesOfMessage = replyToFind.Length - structAnswer.Length;
                }
            }

            // Reached only when the target is empty, which counts as found without reading.
            return true;
        }

        private string GetExpectedReply() {
            return GetHTTPExpectations(GenericSettings.HttpProxyConnectExpectedReply, "Bad HTTP proxy configuration, default reply is expected");
        }

        private string GetEndOfReply() {
            return GetHTTPExpectations(GenericSettings.HttpProxyConnectEndOfReply, "Bad HTTP proxy configuration, default end of reply is used");
        }

        /// <summary>
        /// The setting's text is converted with StringHelper.FromCodeToMemory. A null result is
        /// traced with customLog and replaced by the setting's Default, passed through the same
        /// conversion.
        /// </summary>
        private string GetHTTPExpectations(GenericSetting<string> setting, string customLog) {
            string ret = StringHelper.FromCodeToMemory((string)setting);

            if (ret == null) {
                Tracer.Trace(TraceLevel.Error, customLog);

                ret = StringHelper.FromCodeToMemory(setting.Default);
            }

            return ret;
        }
        #endregion

        public override bool ConnectToSocksXProxy(Socket socket, string destinationDomain, int destinationport) {
            // Only IP destinations are handled, so a name is rejected without touching the socket.
            return false;
        }

        public override byte[] PrepareSocks5UDPDatagrams(IPEndPoint destination, byte[] data, ushort fragmentNumber) {
            // UDP datagrams are not framed by this handler.
            return null;
        }
    }
}
