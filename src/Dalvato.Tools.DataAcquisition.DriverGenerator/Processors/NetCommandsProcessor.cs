using System;
using System.Collections.Generic;

using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;

using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Configuration;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    /// <summary>
    /// Special Processor for Net Commands.
    /// </summary>
    public abstract class NetCommandsProcessor : DataModelProcessor<NetCommandSpecification>
    {
        #region Fields
        /// <summary>
        /// Contains the write specifications.
        /// </summary>
        private SerializableDictionary<string, WriteSpecification> writeCollection;
        /// <summary>
        /// Set as an out value by GetItemObject and read by PopulateCommandSequence, so
        /// GetItemObject must run first for each item.
        /// </summary>
        private bool isOverridedByCompilation;
        #endregion

        #region Constructor
        public NetCommandsProcessor(SerializableDictionary<string, WriteSpecification> writeCollection)
        {
            this.writeCollection = writeCollection;
        }
        #endregion

        #region Constants
        /// <summary>
        /// The constant RTC_RESOURCE_ID
        /// </summary>
        private static ResourceId RTC_RESOURCE_ID = new ResourceId(EResourceType.NetCommands.ToString(), null);
        #endregion

        /// <summary>
        /// Using the data model read from the compiler transform it into actual binary data.
        /// </summary>
        /// <param name="mainSheet">Is the excel sheet from which the current data model has been readed.</param>
        /// <param name="item">Is the current ITEM belonging to the itemList, from witch to read item.</param>
        /// <param name="itemId">Is the unique id of the current item of the itemlist.</param>
        /// <returns>The byteIndex</returns>
        protected override bool SpecializedBuilItem(ExcelSheet mainSheet, NetCommandSpecification item, string itemId)
        {
            bool result = true;
            // The existence condition is still read when the sequence fails, so both sets of
            // notifications are reported in one pass.
            result &= PopulateCommandSequence(mainSheet, itemId, item);
            result &= PopulateExistenceCondition(mainSheet, itemId, item);
            // Tags are added only when both the sequence and the condition were accepted.
            if (result)
            {
                result &= TagsProcessor.AddTag(mainSheet, itemId, item, this.P0435Version);

            }
            return result;
        }

        /// <summary>
        /// Using the data model read from the compiler transform it into actual binary data.
        /// </summary>
        /// <param name="mainSheet">[IN] : Is the excel sheet from which the current data model has
        /// been assembled.</param>
        /// <param name="itemId">[IN] : the unique Id of the device to retrieve</param>
        /// <param name="itemObject">[OUT] : the return Object itself</param>
        /// <returns>TRUE if the method succeed, FALSE otherwise.</returns>
        protected override bool GetItemObject(ExcelSheet mainSheet, string itemId, out NetCommandSpecification itemObject)
        {
            itemObject = new NetCommandSpecification();
            ClientTypeProcessor<NetCommandSpecification> processor = new ClientTypeProcessor<NetCommandSpecification>(mainSheet, this.P0435Version, itemId, ClientClassification.NetCommand);
            // The processor writes into the shared field, so the override choice holds only for
            // the item being read now.
            bool result = processor.Run(ref itemObject, out this.isOverridedByCompilation);
            // Notifications are copied even when the run fails, so the caller sees why.
            this.AddNotificationRange(processor.NotificationList);
            return result;
        }

        protected override bool CrossReferencesVerification(Driver driver)
        {
            // Cross-reference checking here is limited to the resource ids of the net commands.
            return FixResourceId(driver.AutoAcquisitionBody.NetCommands);
        }

        protected override string MainColumnIndex
        {
            get { return P0435Translator.GetColumns(P0435Functions.COLUMN_4_STANDARD_INDEX, this.P0435Version); }
        }

        protected override string[] CommonPropertiesMap { get { return P0435Translator.GetTable(P0435Functions.TABLE_4_CLIENT, this.P0435Version); } }

        #region Private Methods

        /// <summary>
        /// Populate the net command sequence w/ a string array extracted from a given write sequence.
        /// </summary>
        /// <param name="mainSheet">Is the excel sheet from which the current data model has been assembled.</param>
        /// <param name="currentRowKey">Is the current row of Excel sheet.</param>
        /// <param name="netCommand">Is the net command specification to be populated w/ the write sequence, once it is converted from a
        /// notation into an array.</param>
        private bool PopulateCommandSequence(ExcelSheet mainSheet, string currentRowKey, NetCommandSpecification netCommand)
        {
            string[] writeSequence = null;
            string columnName = null;
            if (this.isOverridedByCompilation && CompilerConfiguration.RTCOverrider != null)
            {
                // When compilation overrides the item and an overrider is set, the sequence comes
                // from it and the sheet cell is not read. The empty column name marks errors
                // raised from this source.
                writeSequence = CompilerConfiguration.RTCOverrider().ToArray();
                columnName = String.Empty;
            }
            else
            {
                // first, convert the string read as a whole in N parts.
                columnName = P0435Translator.GetColumns(P0435Functions.COLUMN_4_WRITE_SEQUENCE, this.P0435Version);
                // An empty cell may come back null; it is read as an empty sequence.
                object read = mainSheet.GetElement(columnName, currentRowKey);
                // Empty pieces are dropped, so doubled separators do not create blank write ids; a
                // cell made only of separators gives an empty sequence that is still accepted.
                writeSequence = Convert.ToString(read).Split(new string[] { P0435Translator.GetString(P0435Functions.STRING_4_WRITE_OPERATIONS_SEPARATOR, this.P0435Version) }, StringSplitOptions.RemoveEmptyEntries);
            }
            List<string> writeSequenceBuilder = new List<string>();

            // assuming the string is succesfully read and converted, proceeds checking if each
            // given write operation is available.
            for (int i = 0; i < writeSequence.Length; i++)
            {
                // fisrt trim the current token.
                writeSequence[i] = writeSequence[i].Trim();

                // check if there is a write specification w/ the current identifier.
                if (!this.writeCollection.ContainsKey(writeSequence[i]))
                {
                    // Reading stops at the first unknown write id, and the sequence already on the
                    // command is left as it was.
                    Error error = new Error(DriverGeneratorError.P0435_E1808_WRITE_SPECIFICATION_WITH_GIVEN_ID_NOT_FOUND, writeSequence[i]);
                    error.RowName = currentRowKey;
                    error.ColumnName = columnName;
                    error.SheetName = mainSheet.SheetName;
                    this.AddNotification(error);
                    return false;
                }

                // if the write specification is found add it to the write specification list
                writeSequenceBuilder.Add(writeSequence[i]);
            }

            // assign it to the netCommand  netcommand specification.
            netCommand.CommandsSequence = writeSequenceBuilder;
            // Each id in the sequence has been checked against the write specifications, in the
            // same order as the source; repeats are kept.
            return true;
        }

        /// <summary>
        /// Method designed to read and assign the existence conditions of the given item.
        /// </summary>
        /// <param name="netCommand">Is the given net command specification to be enhanced.</param>
        /// <param name="mainSheet">Is the document to be decompiled.</param>
        /// <param name="rowKey">Is the current row key.</param>
        /// <returns>True if the read vcnodition are well formed.</returns>
        private bool PopulateExistenceCondition(ExcelSheet mainSheet, string rowKey, NetCommandSpecification netCommand)
        {
            bool result = true;
            ECondition existenceCondition;
            ConditionProcessor processor = new ConditionProcessor(mainSheet, rowKey, CompilerConfiguration.CompilingProtocol, P0435Translator.GetTable(P0435Functions.TABLE_4_EXISTENCE, this.P0435Version));
            // The false flag is passed through to the condition processor unchanged; its meaning
            // belongs to that processor.
            result &= processor.Run(out existenceCondition, false);
            this.AddNotificationRange(processor.NotificationList);
            // The condition is assigned even when the run fails, so the command may hold a partial
            // or null condition alongside a false result.
            netCommand.ExistenceCondition = existenceCondition;
            return result;

        }
        #endregion

    }
}
