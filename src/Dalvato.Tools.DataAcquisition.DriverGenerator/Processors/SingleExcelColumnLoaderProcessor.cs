using System.Collections.Generic;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Go.DataAcquisition.Engine.Drivers.RVD;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    /// <summary>
    /// Classe di base per il Processor che estrapola il contenuto di 1 e 1 solo foglio excel
    /// specifico delle variabili del driver o dei parametri delle configurazioni e lo carica nel relativo BuildObject.
    /// Si differenzia dagli AssignRVDProcessor in quanto questi ultimi estrapolano le informazioni di più colonne
    /// da più fogli Excel e le caricano in unico RVD object.
    /// </summary>

    public abstract class SingleExcelColumnLoaderProcessor : DriverBuilderProcessor
    {
        #region Inner variables

        private string filename;

        #endregion

        #region Processor members

        /// <summary>
        /// Nome del foglio Excel che il processor andrà a processare
        /// </summary>
        protected abstract string SheetName { get; }

        #endregion

        #region Public methods

        /// <summary>
        /// Costruttore base
        /// </summary>
        public SingleExcelColumnLoaderProcessor(string filename)
        {
            this.filename = filename;
        }

        #endregion

        #region Processor class members

        /// <summary>
        /// Metodo di esecuzione principale del processor, viene chiamato dalla pipeline delle operazioni
        /// </summary>
        
        public override bool Run(ref Dictionary<string, ExcelSheet> sheetCollection, ref Go.DataAcquisition.Engine.Drivers.Driver driver)
        {
            bool succeess = true;

            ExcelSheet sheet;
            // With &=, one false result keeps the overall outcome false.
            succeess &= InitializeRVDList(filename, out sheet);
            // Sheet is null after a failed open; skipping it avoids reading SheetName from null.
            if (sheet != null)
            {
                // Dictionary.Add throws if a sheet with the same name is already in the
                // collection, so each sheet name may be loaded only once per pipeline.
                sheetCollection.Add(sheet.SheetName, sheet);
            }

            return succeess;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Metodo di caricamento del sheet Excel specifico da processare
        /// </summary>
        
        private bool InitializeRVDList(string inputFilePath, out ExcelSheet sheet)
        {
            bool success = true;

            // Apro il foglio excel
            ExcelRW excelRW = new ExcelRW(inputFilePath);
            // Sheet is an out parameter, so it must be set before any return; it stays null when
            // the file cannot be opened.
            sheet = null;
            try
            {
                excelRW.Open();
            }
            catch
            {
                // Close runs even when Open fails, so the ExcelRW is released before the error is
                // reported.
                excelRW.Close();

                Error errore = new Error("(PAR4200) Impossibile aprire il file excel {0} tramite l'applicazione Excel.", new string[] { inputFilePath });
                AddNotification(errore);
                return false;
            }

            // Carico il layer specifico
            sheet = excelRW.GetSheet(SheetName);

            // The workbook is closed here, but callers keep using the returned sheet afterwards.
            excelRW.Close();

            // Always true here; the only failure path returns false earlier.
            return success;
        }
        
        #endregion
    }
}
