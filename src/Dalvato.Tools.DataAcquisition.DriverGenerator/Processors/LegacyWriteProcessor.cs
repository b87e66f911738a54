/*
 * Legacy variant of the write processor: it takes SHEET_5_WRITE as its main sheet, turns off
 * enhanced commands, and never looks items up in the sheet.
 */
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Translators;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class LegacyWriteProcessor: WriteProcessor
    {
        public LegacyWriteProcessor(): base()
        {
        }

        #region Specializzazioni (Template Method)
        /// <summary>
        /// Ignores the sheet and item id: every item gets a new empty WriteSpecification, and the
        /// lookup always reports success.
        /// </summary>
        protected override bool GetItemObject(ExcelSheet mainSheet, string itemId, out WriteSpecification itemObject)
        {
            itemObject = new WriteSpecification();
            return true;
        }
        protected override string MainSheetName { get { return P0435Functions.SHEET_5_WRITE; } }
        protected override bool EnhancedCommandsAllowed { get { return false; } }
        #endregion
    }
}
