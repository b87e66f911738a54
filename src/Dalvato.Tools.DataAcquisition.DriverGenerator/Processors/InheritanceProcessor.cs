using System;
using System.Collections.Generic;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    /// <summary>
    /// Processor per la gestione della compatibilita'. Allinea il driver appena
    /// costruita con l'ultima driver presente.
    /// </summary>
    public class InheritanceProcessor : DriverBuilderProcessor
    {
        #region Explicit constructor
        public InheritanceProcessor() : base() { }
        #endregion

        #region Overridden processor methods
        /// <summary>
        /// Metodo invocato per avviare l'esecuzione del processor.
        /// </summary>
        /// <param name="sheetCollection">Tabelle registrate nel generatore.</param>
        /// <param name="driver">Driver attualmente in costruzione.</param>
        /// <returns>True nel caso in cui l'esecuzione vada a buon fine.</returns>
        public override bool Run(ref Dictionary<string, ExcelSheet> sheetCollection, ref Driver driver)
        {
            String driverPath = null;

            // Inheritance is off unless configured; then the previous driver is read from
            // <AutoDriverDirectory>\<OriginalFilename>.gst, loading only its anagraphics.
            if (this.CompilerConfiguration.InheritOldDriverID)
            {
                driverPath = this.CompilerConfiguration.AutoDriverDirectory + "\\" + driver.Anagraphics.OriginalFilename + ".gst";
            }
            else
            {
                return true;
            }

            Driver oldDriver = new Driver();
            if (!oldDriver.LoadBinaryDriverParts(
                driverPath, Go.DataAcquisition.Engine.Drivers.DriverParts.Anagraphics))
            {
                Error error = new Error(Localization.GET_LOAD_DRIVER_ERROR, new string[] { driverPath });
                this.AddNotification(error);
                return false;
            }

            if (driver.Anagraphics != null)
            {
                // Keeps the old generation GUID and network protocol, and makes the compiler use
                // the old protocol.
                driver.Anagraphics.GenerationGuid = oldDriver.Anagraphics.GenerationGuid;
                driver.Anagraphics.NetworkProtocol = oldDriver.Anagraphics.NetworkProtocol;
                this.CompilerConfiguration.CompilingProtocol = oldDriver.Anagraphics.NetworkProtocol;
            }

			if (oldDriver.Anagraphics.ConfigurationCore != null)
			{
				// Settings stored in the old driver overwrite the current compiler configuration.
				Common.CompilerConfiguration.InheritFromCore(oldDriver.Anagraphics.ConfigurationCore, this.CompilerConfiguration);
			}

            return true;
        }
        #endregion
    }
}
