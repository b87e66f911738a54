/*
 * Plain data classes map alarm actions to and from XML for XmlSerializer. ActionBase holds the id,
 * enabled flag, name and kind, each as an attribute. Each subclass adds the attributes for one
 * kind of action. All seven classes declare the same root element name "action", so the element
 * name alone does not show which class an element maps to; only the type attribute carries the
 * kind.
 */
using Dalvato.Go.Business.Actions;
using System.Collections.Generic;

namespace Dalvato.Go.Business.Alarms.DataModel
{
    /// <summary>
    /// AnonymousType = true makes XmlSerializer emit no named schema type for the class, so the
    /// shape is fixed by the attributes and the root element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute("action", Namespace = "", IsNullable = false)]
    public class ActionBase
    {
        [System.Xml.Serialization.XmlAttributeAttribute("id")]
        public string Id { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("isEnabled")]
        public bool IsEnabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// By default XmlSerializer writes an enum as its member name, so renaming an
        /// EnumeratedActionType member changes the stored text.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("type")]
        public EnumeratedActionType Type { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute("action", Namespace = "", IsNullable = false)]
    public class ActionCommandCouple : ActionBase
    {
        /// <summary>
        /// The active and inactive commands are referenced by id strings only; nothing in this
        /// class checks that they exist.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("commandIdOnActive")]
        public string CommandIdOnActive { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("commandIdOnInactive")]
        public string CommandIdOnInactive { get; set; }

        /// <summary>
        /// Each list is written as a wrapper element with one child element per string, kept in
        /// list order, so argument position is preserved through a round trip.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute("commandOnActiveArguments")]
        [System.Xml.Serialization.XmlArrayItemAttribute("commandOnActiveArgument")]
        public List<string> CommandOnActiveArguments { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute("commandOnInactiveArguments")]
        [System.Xml.Serialization.XmlArrayItemAttribute("commandOnInactiveArgument")]
        public List<string> CommandOnInactiveArguments { get; set; }

        /// <summary>
        /// Coordinates stay a single unparsed string attribute; any format is up to the code that
        /// reads it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("coordinates")]
        public string Coordinates { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute("action", Namespace = "", IsNullable = false)]
    public class ActionEmail : ActionBase
    {
        [System.Xml.Serialization.XmlAttributeAttribute("emailAddress")]
        public string EmailAddress { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute("action", Namespace = "", IsNullable = false)]
    public class ActionSmsViaModem : ActionBase
    {
        /// <summary>
        /// This is a public field, not a property, but XmlSerializer still writes it as the
        /// phoneNumber attribute.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("phoneNumber")]
        public string PhoneNumber;
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute("action", Namespace = "", IsNullable = false)]
    public class ActionSwitchRelays : ActionBase
    {
        /// <summary>
        /// Each relay flag is written as "true" or "false"; the two relays are independent.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("relay1")]
        public bool Relay1 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("relay2")]
        public bool Relay2 { get; set; }
    }

    /// <summary>
    /// A phone call to the stored number (the sending action's settings).
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute("action", Namespace = "", IsNullable = false)]
    public class ActionPhoneCall : ActionBase
    {
        /// <summary>
        /// This uses the same attribute name, phoneNumber, as the SMS action, so both kinds share
        /// one attribute in the XML.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("phoneNumber")]
        public string PhoneNumber { get; set; }
    }

    /// <summary>
    /// A Twin sending action: its three addresses and ports and its SMS number, one attribute each.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute("action", Namespace = "", IsNullable = false)]
    public class ActionTwin : ActionBase
    {
        /// <summary>
        /// Addresses and ports stay strings here, so the model does no port-range or address
        /// validation.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("address1")]
        public string Address1 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("address2")]
        public string Address2 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("address3")]
        public string Address3 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("port1")]
        public string Port1 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("port2")]
        public string Port2 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("port3")]
        public string Port3 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("sms")]
        public string Sms { get; set; }
    }
}
