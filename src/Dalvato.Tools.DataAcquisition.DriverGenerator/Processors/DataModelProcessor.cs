using System;
using System.Collections.Generic;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.DataAcquisition.Common;


namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    using DriverGenerator = Dalvato.Tools.DataAcquisition.DriverGenerator;
    /// <summary>
    /// Base for processors that read one sheet row by row and register each row as a specification
    /// on the driver, keyed by the numeric row identifier.
    /// </summary>
    public abstract class DataModelProcessor<T> : DriverBuilderProcessor where T : ICompilable
    {
        #region Abstract method
        /// <summary>
        /// Costruisce il singolo elemento.
        /// </summary>
        /// <param name="mainSheet">Elenco rappresentante la tabella.</param>
        /// <param name="item"> Specifiche dell'elemento.</param>
        /// <param name="itemId">Identificativo dell'elemento.</param>
        /// <returns>True se l'elemento viene costruito correttamente.</returns>
        protected abstract bool SpecializedBuilItem(ExcelSheet mainSheet, T item, string itemId);

        /// <summary>
        /// Preleva l'elemento dalla tabella in base al suo indice. <para />
        /// Notare come sia possibile restituire l'elemento a prescindere dal valore ritornato. 
        /// In questo modo è possibile far costruire ugualmente errori successivi all'acquisizione
        /// dell'elemento, quando l'elemento ritornato non è nullo.
        /// </summary>
        /// <param name="mainSheet">Elenco rappresentante la tabella.</param>
        /// <param name="itemId">Identificativo dell'elemento.</param>
        /// <param name="itemObject">Oggetto rappresentante l'elemento contenuto negli attributi
        /// della riga stessa.</param>
        /// <returns>True se l'elemento viene acquisito correttamente.</returns>
        protected abstract bool GetItemObject(ExcelSheet mainSheet, string itemId, out T itemObject);

        /// <summary>
        /// Verifica che gli identificativi presenti nella tabella puntino a elementi effettivamente creati dai processor. <para />
        /// Alcuni identificativi, come ad esempio quelli rappresentanti un indice di dizionario, puntano a elementi che
        /// non possono essere naturalmente creati attraverso una singola tabella. In questo caso, è possibile, come suggerito dal metodo,
        /// effettuare, da parte di tali processori, una cross-reference verification, ovvero una coerenza tra i dati presenti nella tabella
        /// e quelli realmente esistenti all'interno del driver.
        /// </summary>
        /// <param name="driver">Driver in costruzione.</param>
        /// <returns>True se la coerenza viene rispettata in tutte le tabelle.</returns>
        protected abstract bool CrossReferencesVerification(Driver driver);
        #endregion
 
        #region Abstract property
        /// <summary>
        /// Restituisce il nome della tabella.
        /// </summary>
        protected abstract string MainSheetName { get; }

        /// <summary>
        /// Restituisce l'indice della colonna della tabella.
        /// </summary>
        protected abstract string MainColumnIndex { get; }

        /// <summary>
        /// Restituisce l'elenco delle colonne contenenti le caratteristiche comuni.
        /// </summary>
        protected abstract string[] CommonPropertiesMap { get; }
        #endregion
 
        #region Explicit constructor
        protected DataModelProcessor() { }
 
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
            // A processor without a sheet name, or whose sheet was not loaded, counts as
            // successful and adds nothing to the driver.
            if (this.MainSheetName == null || !sheetCollection.ContainsKey(this.MainSheetName))
            {
                return true;
            }

            ExcelSheet mainSheet;
            try
            {
                mainSheet = sheetCollection[this.MainSheetName];
                // The fast row index must be built before any row lookup; a warning is recorded
                // and execution continues, only an Error stops the run.
                Notification notification = mainSheet.BuildFastRowSearch(this.MainColumnIndex);
                if (notification != null)
                {
                    this.AddNotification(notification);
                    if (notification is Error) return false;
                }

                List<string> rowList = mainSheet.GetIndexerColumn();
                Error error = null;

                // Processing stops at the first bad identifier or duplicate, so at most one such
                // error is reported per sheet.
                foreach (string itemIndex in rowList)
                {
                    // The row identifier must parse as an unsigned decimal; for example "12"
                    // becomes 12, while a negative or non-numeric value becomes null and is
                    // reported against the index column.
                    uint? itemID = StringConversions.FromUnsignedDecimalToUInt32(itemIndex);

                    if (itemID != null)
                    {
                        T itemObject;
                       // A false result here stops the run without a sheet-level error, because
                       // the failing step has already added its own notifications.
                       if (!GenericExcelAccess(mainSheet, out itemObject, itemIndex)) return false;
                       if (itemObject == null) continue;

                        // A false return from AddSpecification is reported as a duplicate
                        // specification, naming the item's storage key.
                        if (!driver.AddSpecification(itemID.Value, itemObject))
                        {
                            error = new Error(
                                Localization.GET_DUPLICATED_SPECIFICATION_ERROR,
                                new string[] { itemObject.KeyForStorage });
                            error.RowName = itemIndex;
                            error.ColumnName = String.Empty;
                            break;
                        }
                    }
                    else
                    {
                        error = new Error(Localization.GET_INVALID_SPECIFICATION_IDENTIFIER_ERROR, new string[] { itemIndex });
                        error.RowName = itemIndex;
                        error.ColumnName = this.MainColumnIndex;
                        break;
                    }
                }

                if (error != null)
                {
                    error.SheetName = this.MainSheetName;
                    this.AddNotification(error);
                    return false;
                }

                // Cross references are checked only once every row has been added, so that they
                // can see the complete driver.
                return this.CrossReferencesVerification(driver);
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
        }
        #endregion
 
        #region Generic methods
 
        /// <summary>
        /// Controlla che l'ID delle risorse sia univoco. In caso di ambiguita',
        /// alla risorsa associato l'errore corretto.
        /// </summary>
        /// <typeparam name="K">Rappresenta le specifiche delle risorse o
        /// le specifiche dei parametri.</typeparam>
        /// <param name="dictionary">set di specifiche.</param>
        /// <returns>Return true se gli ID sono univoci, false se non lo sono.</returns>
        protected bool FixResourceId<K>(SerializableDictionary<uint, K> dictionary)
            where K: ITranslatableSpecification, ITraceableSpecification, IDataModelCommonProperties
        {
            List<K> specs = new List<K>();
            foreach (var kvp in dictionary)
            {               
                specs.Add(kvp.Value);
            }

            Error error = CommonProcessors.GenerateUnambigousTypeCodes(specs,
            CompilerConfiguration.AllowMultipleResourceID.Value);

            if (error != null)
            {
                error.SheetName = MainSheetName;
                this.AddNotification(error);
                return false;
            }
            else
            {
                return true;
            }
        }

        #endregion
 
        #region Private auxiliary methods
 
        /// <summary>
        /// Builds one item in fixed order: object creation, common properties, dictionary linking,
        /// tool compatibility, then the specialized builder. A failing step does not stop later
        /// steps, so every error for the row is collected; the result is the AND of all steps.
        /// </summary>
        private bool GenericExcelAccess(ExcelSheet sheet, out T item, string itemId)
        {
            item = default(T);
            bool result = true;

            // Esegue la creazione dell'oggetto parametro in base al tipo e alla versione.
            result &= GetItemObject(sheet, itemId, out item);
            // A null item can't be built further, so only the result of its acquisition is
            // returned; a null item with a true result adds nothing for that row.
            if (item == null)
            {
                return result;
            }

            // Accede agli attributi comuni.
            IDataModelCommonProperties commonPropertiesSink = item as IDataModelCommonProperties;
            if (commonPropertiesSink != null)
            {
                DataModelCommonPropertiesProcessor commonProperties = new DataModelCommonPropertiesProcessor(
                    sheet, itemId, commonPropertiesSink, this.CommonPropertiesMap);
                result &= commonProperties.Run();
                AddNotificationRange(commonProperties.NotificationList);
            }

            // Accede al dictionary linking.
            IDictionaryLinked linkedSink = item as IDictionaryLinked;
            // Items that ask to skip dictionary linking are not checked against the dictionary at
            // all.
            if (linkedSink != null && !linkedSink.SkipDictionaryLinking)
            {
                DictionaryLinkedProcessor linkedProcessor = new DictionaryLinkedProcessor(
                    sheet, itemId, (IDictionaryLinked)item, CommonPropertiesMap,
                    this.DictionaryProcessor, CompilerConfiguration.IgnoreMissingProgressive.Value);
                result &= linkedProcessor.Run();
                AddNotificationRange(linkedProcessor.NotificationList);
            }

            // Costruisce la compatibilita' tool remoto.
            IToolCompatible toolSink = item as IToolCompatible;
            if (toolSink != null)
            {
                Notification notification = CommonProcessors.ProcessToolCompatibility(toolSink, sheet, itemId,
                    this.P0435Version);
                if (notification != null)
                {
                    this.AddNotification(notification);
                    // Only an error notification fails the item; warnings are recorded but leave
                    // the result true.
                    result &= !notification.IsError;
                }
            }

            // Richiama il processor specializzato per la costruzione dell'elemento.
            result &= this.SpecializedBuilItem(sheet, item, itemId);

            return result;
        }

        #endregion
    }
}
