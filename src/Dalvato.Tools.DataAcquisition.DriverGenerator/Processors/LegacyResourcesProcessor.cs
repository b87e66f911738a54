/*
 * Legacy variant of the resources processor that changes only the main-sheet hook, pointing it at
 * the SHEET_4_NET_AND_COMMANDS sheet.
 */
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class LegacyResourcesProcessor: ResourcesProcessor
    {
        public LegacyResourcesProcessor() : base()
        {
        }

        #region Specializzazioni (Template Method)
        protected override string MainSheetName { get { return P0435Functions.SHEET_4_NET_AND_COMMANDS; } }
        #endregion
    }
}
