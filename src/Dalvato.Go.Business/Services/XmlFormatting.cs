namespace Dalvato.Go.Business.Services
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.Constants.Enums.Legacy;
    using Dalvato.Go.Trace;

    /// <summary>
    /// Utility class for XML formatting.
    /// </summary>
    internal static class XmlFormatting
    {
        /// <summary>
        /// Gets the type of a resource given its string representation.
        /// </summary>
        /// <param name="text">The string representation of the resource type.</param>
        /// <returns>The <c>ResourceType</c> associated with the string representation.</returns>
        public static ResourceType GetResourceType(string text)
        {
            // Matching ignores case and surrounding whitespace, so " Analog " maps to Analog; any
            // unrecognised text yields Unknown rather than throwing. A null text throws before the
            // switch.
            switch (text.ToLowerInvariant().Trim())
            {
                // These names are the inverse of ResourceTypeMap, but AnalogFloat and
                // DigitalBitmask are written as "analog" and "digital", so reading them back gives
                // Analog and Digital, not the original subtype.
                case "alarm":
                    return ResourceType.Alarm;

                case "analog":
                    return ResourceType.Analog;

                case "digital":
                    return ResourceType.Digital;

                case "status":
                    return ResourceType.Status;

                default:
                    return ResourceType.Unknown;
            }
        }

        /// <summary>
        /// Writes an attribute name/attribute value to an XML writer.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="writer">The XML writer.</param>
        /// <param name="localName">The attribute name.</param>
        /// <param name="value">The attribute value.</param>
        public static void WriteAttributeValue<T>(this XmlWriter writer, string localName, T value)
        {
            // The attribute is opened before the try so that the fallback value lands inside the
            // same attribute and the end call always closes it.
            writer.WriteStartAttribute(localName);
                try
                {
                    // WriteValue formats natively typed values such as DateTime, int and bool in
                    // XML form; other types throw InvalidCastException.
                    writer.WriteValue(value);
                }
                catch (InvalidCastException)
                {
                    Tracer.Trace(TraceLevel.InfoDetail, typeof(XmlFormatting), "WriteAttibuteValue<T>(this XmlWriter, String, T)", new object[] { writer, localName, value }, string.Format("The type '{0}' coulnd't be cast to a native XML type; the value.ToString() representation has been used instead.", typeof(T)));
                    // Fallback for types with no XML mapping, so one unusual value does not abort
                    // the whole response. A null value of a reference type throws here.
                    writer.WriteValue(value.ToString());
                }
            writer.WriteEndAttribute();
        }

        /// <summary>
        /// Map between DataValueType enum value and textual rapresentations.
        /// </summary>
        public static readonly Map<DataValueType, string> DataValueTypeMap = new Map<DataValueType, string>(DataValueType.Float,
                                                                                                             string.Empty,
                                                                                                             DataValueType.Binary,
                                                                                                             "boolean",
                                                                                                             DataValueType.Float,
                                                                                                             "numeric",
                                                                                                             DataValueType.String,
                                                                                                             "string",
                                                                                                             DataValueType.Time,
                                                                                                             "time");

        /// <summary>
        /// Map between ResourceType enum value and textual rapresentations.
        /// </summary>
        public static readonly Dictionary<ResourceType, string> ResourceTypeMap = new Dictionary<ResourceType, string>
        {
            { ResourceType.Alarm,         "alarm"   },
            { ResourceType.Analog,        "analog"  },
            { ResourceType.AnalogFloat,   "analog"  },
            { ResourceType.Digital,       "digital" },
            { ResourceType.DigitalBitmask,"digital" },
            { ResourceType.Status,        "status"  }
        };
    }
}
