using App.DriverExport;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    /// <summary>
    /// Defines a chunk of code able to hold errors and notifications in a variable that can be shared onto logging facilities.
    /// </summary>
    public abstract class Processor
    {
        private List<Notification> notificationList;

        protected Processor()
        {
            notificationList = new List<Notification>();
        }

        /// <summary>
        /// Returns the error list of this processor. Do not modify.
        /// </summary>
        public List<Notification> NotificationList
        {
            get { return notificationList; }
        }

        protected void AddNotification(Notification notification)
        {
            this.notificationList.Add(notification);
        }

        protected void AddNotificationRange(List<Notification> notificationRange)
        {
            this.notificationList.AddRange(notificationRange);
        }


        /// <summary>
        /// Generates a condition out from a condition string extracted from a column.
        /// Signature: (@PAR_1 = 0 && @PAR_2 != 4) || @PAR_3 >= 5
        /// </summary>
        /// <returns>The parsed condition, or null if none could be parsed.</returns>
        protected ECondition GetCondition(ExcelSheet mainSheet, string itemId, string columnId, bool notifyErrors)
        {
            /* There's no translation to perform on the condition column, no version-dependant data in there. */
            string conditionExpr = mainSheet.GetElement(columnId, itemId);

            /* And now go to the very core of the problem; parse the condition */
            ECondition cond;

            // Only the out value is checked, so the boolean result of the parse is not used.
            RpnConditionParser.TryParseCondition(conditionExpr, out cond);
            // A null result is returned with or without a notification, so callers that pass false
            // must handle null themselves.
            if (cond == null && notifyErrors)
            {
                var error = new Error(StringTable.ReadString(4522), conditionExpr);
                error.SheetName = mainSheet.SheetName;
                error.ColumnName = columnId;
                error.RowName = itemId;
                this.AddNotification(error);
            }

            return cond;
        }
    }
}
