/*
 * Parses and builds a composite address made of three URI:port pairs and a final SMS value, and
 * compares such values field by field. Serialize puts '|' between the pairs and
 * RouterConstants.ADDRESS_SEPARATOR before the SMS value. Deserialize splits on both separators,
 * hands each pair to GetUriAndPort and collects the results into seven strings. A malformed pair
 * or a thrown exception gives Empty, whose fields are all empty strings.
 */
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;
using System;

namespace Dalvato.Go.BusinessObjects
{
    public readonly struct TwinAddress
    {
        public static TwinAddress Deserialize(string compositeAddress, out string[] parts)
        {
            parts = Array.Empty<string>();

            try
            {
                // Both separators split alike, so the text must give exactly four pieces, three
                // pairs and the SMS value; a '|' inside the SMS value makes five pieces and the
                // result is Empty.
                var vectors = compositeAddress.Split('|', RouterConstants.ADDRESS_SEPARATOR);
                if (vectors.Length != 4)
                    return Empty;

                // Address and port of pair k go to slots 2k and 2k+1, and the SMS value goes to
                // slot 6.
                parts = new string[7];
                parts[6] = vectors[3];

                // j advances by two for each pair, so pairs 0, 1 and 2 fill slots 0-1, 2-3 and
                // 4-5.
                for (int i = 0, j = 0; i < vectors.Length - 1; i++, j+=2)
                {
                    var result = GetUriAndPort(vectors[i], out string uri, out int port);
                    switch (result)
                    {
                        case UriAndPortResult.Valid:
                            parts[j] = uri;
                            // The port is rewritten from the parsed int, so "0080" is stored as
                            // "80".
                            parts[j + 1] = port.ToString();
                            break;
                        case UriAndPortResult.Empty:
                            parts[j] = "";
                            parts[j + 1] = "";
                            break;
                        case UriAndPortResult.Invalid:
                            // One invalid pair discards the pairs already parsed as well.
                            parts = Array.Empty<string>();
                            return Empty;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }

                return new TwinAddress(parts[0], parts[1], parts[2], parts[3], parts[4], parts[5], parts[6]);
            }
            catch (Exception ex)
            {
                // Exceptions, such as Split on a null compositeAddress, are traced and reported as
                // Empty with no parts.
                Tracer.Trace(exception: ex, message: ($"Error deserializing: '{compositeAddress}'"));
                parts = Array.Empty<string>();
                return Empty;
            }
        }

        public static TwinAddress Deserialize(string compositeAddress)
        {
            // Null or empty input returns Empty directly, without tracing.
            return string.IsNullOrEmpty(compositeAddress) ? 
                Empty :
                Deserialize(compositeAddress, out var _);
        }

        /// <summary>
        /// Given a [URI]:[Port] string return its URI and port parts
        /// </summary>
        /// <param name="composite">Composite string to analyze</param>
        /// <param name="uri">URI part</param>
        /// <param name="port">Port part</param>
        /// <returns>Deserialize method result</returns>
        public static UriAndPortResult GetUriAndPort(string composite, out string uri, out int port)
        {
            uri = "";
            port = 0;

            var vector = composite.Split(':');
            // Text with no ':', including an empty string, is Invalid; a bare ":", which Serialize
            // writes for an empty pair, reaches the Empty case below.
            if (vector.Length < 2) //No Uri or no port defined
                return UriAndPortResult.Invalid; //Not valid input

            uri = vector[0];
            for (var i = 1; i < vector.Length - 1; i++)
            {
                uri = $"{uri}:{vector[i]}";
            }

            var portContents = vector[vector.Length - 1];

            if (string.IsNullOrEmpty(uri) && string.IsNullOrEmpty(portContents)) //No Uri and no port, empty value
                return UriAndPortResult.Empty;

            if (Uri.IsWellFormedUriString(uri, UriKind.RelativeOrAbsolute) == false) //Malformed URI
                return UriAndPortResult.Invalid;

            if (int.TryParse(portContents, out var endpointPort)) //Port input is a valid number
                port = endpointPort; //Set port from input
            else
            {
                port = new Uri(uri, UriKind.RelativeOrAbsolute).Port;
                uri = uri?.Replace($":{port}", "");
            }

            return UriAndPortResult.Valid;
        }

        public static string Serialize(TwinAddress twin)
        {
            // The output has the four-piece shape that Deserialize expects; Empty serializes to
            // three bare ":" pairs and an empty SMS value, and that text parses back to Empty.
            return string.Format(TwinSettingsFormat,
                twin.Address1, twin.Port1,
                twin.Address2, twin.Port2,
                twin.Address3, twin.Port3,
                twin.Sms);
        }

        /// <summary>
        /// default(TwinAddress) has null fields, so it is not equal to Empty, whose fields are "".
        /// </summary>
        public static TwinAddress Empty => new TwinAddress("", "", "", "", "", "", "");

        public enum UriAndPortResult
        {
            Valid,
            Empty,
            Invalid
        }

        public TwinAddress(string address1, string port1, string address2, string port2, string address3, string port3, string sms)
        {
            Address1 = address1;
            Port1 = port1;
            
            Address2 = address2;
            Port2 = port2;
            
            Address3 = address3;
            Port3 = port3;

            Sms = sms;
        } 

        public readonly string Address1;
        public readonly string Address2;
        public readonly string Address3;

        public readonly string Port1;
        public readonly string Port2;
        public readonly string Port3;

        public readonly string Sms;

        private static readonly string TwinSettingsFormat =
            "{0}:{1}|" +
            "{2}:{3}|" +
            "{4}:{5}" +
            RouterConstants.ADDRESS_SEPARATOR +
            "{6}";

        public static bool operator ==(TwinAddress a, TwinAddress b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(TwinAddress a, TwinAddress b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Compares all seven fields with value equality for strings; these are the same fields the
        /// hash code mixes.
        /// </summary>
        public bool Equals(TwinAddress other)
        {
            return Equals(other.Address1, Address1) && Equals(other.Address2, Address2) && Equals(other.Address3, Address3) && Equals(other.Port1, Port1) && Equals(other.Port2, Port2) && Equals(other.Port3, Port3) && Equals(other.Sms, Sms);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is TwinAddress a && Equals(a);
        }

        /// <summary>
        /// Multiplies by 397 and XORs each field in turn; unchecked lets the product wrap, and null
        /// fields count as 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (Address1 != null ? Address1.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Address2 != null ? Address2.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Address3 != null ? Address3.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Port1 != null ? Port1.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Port2 != null ? Port2.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Port3 != null ? Port3.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Sms != null ? Sms.GetHashCode() : 0);
                return hashCode;
            }
        }
    }

}
