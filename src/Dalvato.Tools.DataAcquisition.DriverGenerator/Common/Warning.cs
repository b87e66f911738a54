/*
 * A non-error notification: it passes its arguments to the Notification constructors unchanged,
 * reports IsError as false and labels itself "WARNING".
 */
using System;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
    public class Warning : Notification
    {
        private const String TYPE_DESCRIPTION = "WARNING";

        public Warning(String notificationDescription) : base(notificationDescription) { }
        public Warning(String notificationDescription, params String[] arg) : base(notificationDescription, arg) { }

        public override bool IsError
        {
            get { return false; }
        }
        protected override String TypeDescription
        {
            get { return TYPE_DESCRIPTION; }
        }
    }
}
