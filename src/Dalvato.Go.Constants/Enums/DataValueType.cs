using System;

namespace Dalvato.Go.Constants.Enums
{
    /// <summary>
    /// Data types enumeration
    /// </summary>
    public enum DataValueType
    {
        /// <summary>
        /// Explicit values keep stored numbers stable if the members are reordered.
        /// </summary>
        String = 0,
        Numeric = 1,
        Boolean = 2,
        Time = 3,
        Unknown = 4,
        // A boolean as the lean UI shows it.
        LeanUIBool = 5,

        // The names the descriptors' value type texts (XmlFormatting) give Numeric and Boolean.
        Float = Numeric,
        Binary = Boolean,

        // The names the business layer (030, 014) gives the same types.
        [System.Xml.Serialization.XmlIgnore] Text = String,
        [System.Xml.Serialization.XmlIgnore] STRING = String,
        [System.Xml.Serialization.XmlIgnore] Alphanumeric = String,
        [System.Xml.Serialization.XmlIgnore] Number = Numeric,
        [System.Xml.Serialization.XmlIgnore] NUMERIC = Numeric,
        [System.Xml.Serialization.XmlIgnore] Decimal = Numeric,
        [System.Xml.Serialization.XmlIgnore] Bit = Boolean,
        [System.Xml.Serialization.XmlIgnore] Bool = Boolean,
        [System.Xml.Serialization.XmlIgnore] BOOLEAN = Boolean,
        [System.Xml.Serialization.XmlIgnore] DateTime = Time,
        [System.Xml.Serialization.XmlIgnore] Datetime = Time,
        [System.Xml.Serialization.XmlIgnore] TIME = Time,
        [System.Xml.Serialization.XmlIgnore] DATETIME = Time,
        [System.Xml.Serialization.XmlIgnore] None = Unknown,
        [System.Xml.Serialization.XmlIgnore] Analog = Numeric,
        [System.Xml.Serialization.XmlIgnore] Real = Numeric,
        [System.Xml.Serialization.XmlIgnore] NumericThreshold = Numeric,
        [System.Xml.Serialization.XmlIgnore] Switch = Boolean,
        [System.Xml.Serialization.XmlIgnore] Digital = Boolean,
        [System.Xml.Serialization.XmlIgnore] Void = Unknown,
        [System.Xml.Serialization.XmlIgnore] PerformAutoDetection = Numeric,
        // A whole number, which the historical functions round by its decimal position.
        Int = 6,
        Enumeration,
        Variable
    }
}
