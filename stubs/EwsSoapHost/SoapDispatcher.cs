using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace EwsSoapHost
{
    /// <summary>
    /// Stand-in for the WCF dispatcher of an XmlSerializer service contract. Mono's WCF hands unwrapped
    /// XmlSerializer message contracts to the service with a null body, and every IDataExchange
    /// operation has that shape, so this does the dispatch instead: it picks the operation whose
    /// OperationContract Action is the request's SOAP action, reads the body element into the request
    /// message's body member with XmlSerializer, calls the service, and writes the reply's body member
    /// back the same way. A FaultException becomes a soap:Fault (SOAP 1.1 or 1.2, as the request came).
    /// </summary>
    public class SoapDispatcher
    {
        private const string Soap11 = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string Soap12 = "http://www.w3.org/2003/05/soap-envelope";
        private const string Addressing = "http://www.w3.org/2005/08/addressing";

        private readonly object service;
        private readonly Dictionary<string, MethodInfo> operations = new Dictionary<string, MethodInfo>();

        public SoapDispatcher(Type contract, object service)
        {
            this.service = service;
            foreach (var method in contract.GetMethods())
            {
                var operation = method.GetCustomAttribute<OperationContractAttribute>();
                if (operation?.Action != null)
                {
                    operations[operation.Action] = method;
                }
            }
        }

        /// <summary>
        /// The action comes from the SOAPAction header (SOAP 1.1), the content type's action
        /// parameter (SOAP 1.2) or the WS-Addressing Action header, in that order.
        /// </summary>
        public byte[] Dispatch(string soapAction, string contentType, Stream requestBody, out int status, out string replyContentType)
        {
            var envelope = new XmlDocument();
            envelope.Load(requestBody);
            var soapNs = envelope.DocumentElement?.NamespaceURI == Soap12 ? Soap12 : Soap11;
            replyContentType = soapNs == Soap12 ? "application/soap+xml; charset=utf-8" : "text/xml; charset=utf-8";
            var ns = new XmlNamespaceManager(envelope.NameTable);
            ns.AddNamespace("s", soapNs);
            ns.AddNamespace("a", Addressing);

            var action = Unquote(soapAction)
                         ?? Unquote(ContentTypeAction(contentType))
                         ?? envelope.SelectSingleNode("/s:Envelope/s:Header/a:Action", ns)?.InnerText.Trim();
            if (action == null || !operations.TryGetValue(action, out var method))
            {
                status = 500;
                return Fault(soapNs, new FaultException(new FaultReason($"The message with Action '{action}' cannot be processed at the receiver."),
                    new FaultCode("Sender", new FaultCode("ActionNotSupported", "http://schemas.microsoft.com/ws/2005/05/addressing/none"))));
            }

            var request = Activator.CreateInstance(method.GetParameters()[0].ParameterType);
            var requestMember = BodyMember(request.GetType());
            var bodyElement = envelope.SelectSingleNode("/s:Envelope/s:Body", ns)?.ChildNodes.OfType<XmlElement>().FirstOrDefault();
            if (bodyElement != null && bodyElement.LocalName == requestMember.Name)
            {
                requestMember.SetValue(request, Serializer(requestMember).Deserialize(new XmlNodeReader(bodyElement)));
            }

            object reply;
            try
            {
                reply = method.Invoke(service, new[] { request });
            }
            catch (TargetInvocationException e) when (e.InnerException is FaultException fault)
            {
                status = 500;
                return Fault(soapNs, fault);
            }
            catch (TargetInvocationException)
            {
                // What WCF answers for an exception that is no FaultException, when exception details are off.
                status = 500;
                return Fault(soapNs, new FaultException(new FaultReason("The server was unable to process the request due to an internal error."),
                    new FaultCode("Receiver", new FaultCode("InternalServiceFault", "http://schemas.microsoft.com/net/2005/12/windowscommunicationfoundation/dispatcher"))));
            }

            status = 200;
            var replyMember = BodyMember(reply.GetType());
            return Envelope(soapNs, writer => Serializer(replyMember).Serialize(writer, replyMember.GetValue(reply)));
        }

        private static FieldInfo BodyMember(Type message)
        {
            return message.GetFields().First(f => f.GetCustomAttribute<MessageBodyMemberAttribute>() != null);
        }

        // Serializers built with a root of their own are not cached by the framework, so they are kept
        // here, one per body member.
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<FieldInfo, XmlSerializer> Serializers =
            new System.Collections.Concurrent.ConcurrentDictionary<FieldInfo, XmlSerializer>();

        private static XmlSerializer Serializer(FieldInfo member)
        {
            return Serializers.GetOrAdd(member, m =>
            {
                var attribute = m.GetCustomAttribute<MessageBodyMemberAttribute>();
                return new XmlSerializer(m.FieldType, new XmlRootAttribute(attribute.Name ?? m.Name) { Namespace = attribute.Namespace });
            });
        }

        private static byte[] Fault(string soapNs, FaultException fault)
        {
            return Envelope(soapNs, writer =>
            {
                writer.WriteStartElement("s", "Fault", soapNs);
                if (soapNs == Soap12)
                {
                    writer.WriteStartElement("s", "Code", soapNs);
                    WriteCode(writer, soapNs, fault.Code);
                    writer.WriteEndElement();
                    writer.WriteStartElement("s", "Reason", soapNs);
                    writer.WriteStartElement("s", "Text", soapNs);
                    writer.WriteAttributeString("xml", "lang", null, "en-US");
                    writer.WriteString(fault.Message);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                else
                {
                    // SOAP 1.1 has no subcodes: as WCF does, the first subcode stands for the code.
                    var code = fault.Code.SubCode ?? fault.Code;
                    writer.WriteStartElement("faultcode");
                    if (!code.IsSenderFault && !code.IsReceiverFault && !string.IsNullOrEmpty(code.Namespace))
                    {
                        writer.WriteAttributeString("xmlns", "a", null, code.Namespace);
                    }
                    writer.WriteQualifiedName(code.IsSenderFault ? "Client" : code.IsReceiverFault ? "Server" : code.Name,
                        code.IsSenderFault || code.IsReceiverFault ? soapNs : code.Namespace);
                    writer.WriteEndElement();
                    writer.WriteElementString("faultstring", fault.Message);
                }
                writer.WriteEndElement();
            });
        }

        private static void WriteCode(XmlWriter writer, string soapNs, FaultCode code)
        {
            writer.WriteStartElement("s", "Value", soapNs);
            var predefined = code.IsSenderFault || code.IsReceiverFault;
            var codeNs = predefined ? soapNs : code.Namespace;
            if (!predefined && !string.IsNullOrEmpty(codeNs))
            {
                writer.WriteAttributeString("xmlns", "a", null, codeNs);
            }
            writer.WriteQualifiedName(code.IsSenderFault ? "Sender" : code.IsReceiverFault ? "Receiver" : code.Name, codeNs);
            writer.WriteEndElement();
            if (code.SubCode != null)
            {
                writer.WriteStartElement("s", "Subcode", soapNs);
                WriteCode(writer, soapNs, code.SubCode);
                writer.WriteEndElement();
            }
        }

        private static byte[] Envelope(string soapNs, Action<XmlWriter> writeBody)
        {
            var output = new MemoryStream();
            using (var writer = XmlWriter.Create(output, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartElement("s", "Envelope", soapNs);
                writer.WriteStartElement("s", "Body", soapNs);
                writeBody(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return output.ToArray();
        }

        private static string ContentTypeAction(string contentType)
        {
            var part = contentType?.Split(';').Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("action=", StringComparison.OrdinalIgnoreCase));
            return part?.Substring("action=".Length);
        }

        private static string Unquote(string text)
        {
            text = text?.Trim().Trim('"');
            return string.IsNullOrEmpty(text) ? null : text;
        }
    }
}
