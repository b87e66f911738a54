using System.Collections.Generic;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    /// <summary>
    /// Processor di tipo iteratore, che esegue una funzionalita' specifica su ogni identity
    /// code riportato dalle anagrafiche, una alla volta. Tale processor ha, per sua natura,
    /// visibilita' sulle colonne e gli id degli identity code. E' pertanto possibile, ad
    /// esempio, far apportare modifiche sulle specifiche dei dati dalla tabella Excel
    /// (es. Networking) per ogni identity code specifico separatamente.
    /// </summary>
    public abstract class IdentityCodeIteratorProcessor : DriverBuilderProcessor
    {
        #region Abstract property
        /// <summary>
        /// Ritorna il nome della tabella all'iperprocessor.
        /// </summary>
        protected abstract string SheetName { get; }

        /// <summary>
        /// Ritorna la colonna di indice della tabella all'iperprocessor.
        /// </summary>
        protected abstract string IndexColumn { get; }
        #endregion

        #region Abstract method
        /// <summary>
        /// Esegue il processor per una sola modello code.
        /// </summary>
        /// <param name="modelCode">Modello code su cui viene eseguito il processore.</param>
        /// <param name="sheet">Tabella di riferimento per il processor.</param>
        /// <param name="driver">Driver attualmente in costruzione.</param>
        /// <returns>True nel caso in cui l'esecuzione vada a buon fine.</returns>
        protected abstract bool RunSingleIdentityCode(IdentityCode modelCode, ExcelSheet sheet,
            Driver driver);
        #endregion
  
        #region Explicit constructor
        /// <summary>
        /// Runs one step per identity code of the anagraphics against a shared sheet; a missing
        /// sheet counts as success.
        /// </summary>
        protected IdentityCodeIteratorProcessor() : base() { }
  
        #endregion
  
        #region Overridden processor methods
        /// <summary>
        /// Avvia l'esecuzione dell'iperprocessor.
        /// </summary>
        /// <param name="sheetCollection">Tabelle registrate nel generatore.</param>
        /// <param name="driver">Driver attualmente in costruzione.</param>
        /// <returns>True nel caso in cui l'esecuzione vada a buon fine.</returns>
        public override bool Run(ref Dictionary<string, ExcelSheet> sheetCollection, ref Driver driver)
        {
            if (!sheetCollection.ContainsKey(this.SheetName))
            {
                return true;
            }

            ExcelSheet sheet = sheetCollection[this.SheetName];
            // The notification from the fast row index is not checked, so an index problem only
            // shows up later as lookup exceptions.
            Notification notification = sheet.BuildFastRowSearch(this.IndexColumn);
            
            try
            {
                foreach (IdentityCode modelCode in driver.Anagraphics.AnagraphicLookup.Keys)
                {
                    // The first identity code that fails stops the loop; later codes are not
                    // processed.
                    if (!this.RunSingleIdentityCode(modelCode, sheet, driver))
                    {
                        return false;
                    }
                }
            }
            catch (ColumnNotFoundException exc)
            {
                Error error = new Error(Localization.GET_COLUMN_NOT_FOUND_ERROR);
                error.SheetName = exc.SheetName;
                error.ColumnName = exc.ColumnName;
                this.AddNotification(error);
                return false;
            }
            catch (ItemNotFoundException exc)
            {
                Error error = new Error(Localization.GET_ITEM_NOT_FOUND_ERROR);
                error.SheetName = exc.SheetName;
                error.ColumnName = exc.ColumnName;
                error.RowName = exc.RowName;
                this.AddNotification(error);
                return false;
            }

            return true;
        }
        #endregion
    }
}
