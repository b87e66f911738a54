/*
 * A Notification that marks itself as an error: IsError is always true and ToString text starts
 * with "ERROR: ".
 */
using System;
using System.Xml.Serialization;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
    [System.Serializable]
    public class Error : Notification
    {
        // F I E L D S
        // ===========

        private const string ERROR_DESCRIPTION = "ERROR";

        public Error()
        {
        }

        public Error(string notificationDescription)
            : base(notificationDescription)
        {
        }

        public Error(string notificationDescription, params string[] arg)
            : base(notificationDescription, arg)
        {
        }

        /// <summary>
        /// XmlIgnore keeps this fixed flag out of the XML, because it comes from the type and is
        /// not stored data.
        /// </summary>
        [XmlIgnore]
        public override bool IsError
        {
            get { return true; }
        }

        protected override string TypeDescription
        {
            get { return ERROR_DESCRIPTION; }
        }
    }
}
