/*
 * Legacy variant of the net-and-commands processor. It keeps all base processing and only
 * overrides the main-sheet hook to use SHEET_4_NET_AND_COMMANDS, passing the shared
 * write-specification collection to the base.
 */
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using System;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Translators;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class LegacyNetCommandsProcessor : NetCommandsProcessor
    {
        public LegacyNetCommandsProcessor(SerializableDictionary<String, WriteSpecification> writeCollection) : base(writeCollection)
        {
        }

        #region Specializzazioni (Template Method)
        /// <summary>
        /// Same sheet as LegacyResourcesProcessor, so both legacy processors read one sheet.
        /// </summary>
        protected override string MainSheetName { get { return P0435Functions.SHEET_4_NET_AND_COMMANDS; } }
        #endregion
    }
}
