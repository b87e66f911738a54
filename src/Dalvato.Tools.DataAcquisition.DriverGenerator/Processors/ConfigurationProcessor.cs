namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    using System;
    using System.Collections.Generic;
    using System.IO.Ports;

    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.BusinessObjects.Settings;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.DataAcquisition.Engine.Drivers;
    using Dalvato.Go.DataAcquisition.Engine.Proxies;
    using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;

    using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
    using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;

    using Error = Common.Error;

    /// <summary>
    /// Processor del foglio "Anagraphics"
    /// </summary>
    public class ConfigurationProcessor : DriverBuilderProcessor
    {
        private int[] indexes;
        
        public ConfigurationProcessor()
        {
            
        }
        #region Structure and version dependent constants
        const int HardofarestReadingTimeoutColumnOf316 = 1;
        const int HardofarestReadingTimeoutRowOf316 = 20;
        const int RxBufferColumnOf316 = 1;
        const int RxBufferRowOf316 = 21;
        const int TxBufferColumnOf316 = 1;
        const int TxBufferRowOf316 = 22;
        const int PromptsTimeoutColumnOf41 = 1;
        const int PromptsTimeoutRowOf41 = 4;
        const int RxBufferColumnOf41 = 1;
        const int RxBufferRowOf41 = 5;
        const int TxBufferColumnOf41 = 1;
        const int TxBufferRowOf41 = 6;

        /// <summary>
        /// Indici delle celle (al contempo colonne e righe) in cui sono contenute le proprietà 
        /// del driver (la sequenza di indici fa riferimento a v 3.16)
        /// </summary>
        private static int[] v316CellsIndexes
            = new int[] {
                HardofarestReadingTimeoutColumnOf316, HardofarestReadingTimeoutRowOf316,
                RxBufferColumnOf316, RxBufferRowOf316,
                TxBufferColumnOf316, TxBufferRowOf316
            };

        /// <summary>
        /// Indici delle celle (al contempo colonne e righe) in cui sono contenute le proprietà 
        /// del driver (la sequenza di indici fa riferimento a v 4.1)
        /// </summary>
        private static int[] v41CellsIndexes
            = new int[] {
                PromptsTimeoutColumnOf41, PromptsTimeoutRowOf41,
                RxBufferColumnOf41, RxBufferRowOf41,
                TxBufferColumnOf41, TxBufferRowOf41
            };
        #endregion
        #region Proprietà
        /// <summary>
        /// This processor reports no need for an anagraphics check.
        /// </summary>
        protected override bool CheckAnagraphics
        {
            get { return false;  }
        }

        #endregion


        #region Run
        /// <summary>
        /// Esegue il processing delle informazioni contenute nel "foglio".
        /// </summary>
        /// <param name="sheetCollection">Elenco dei sheets disponibili nel *.XLSM</param>
        /// <param name="driver">Oggetto rappresentativo del driver prodotto</param>
        /// <returns>True in caso di buona lavorazione, false in caso di errore.</returns>
        public 
        override 
        Boolean Run(ref Dictionary<String, ExcelSheet> sheetCollection, ref Driver driver)
        {
            // Default and Unrecognized have no cell layout and no sheet name, so no sheet lookup
            // is attempted for them.
            if (P0435Version == P0435Version.Default || P0435Version == P0435Version.Unrecognized)
                return false;

            Boolean correctParsingOccourred = true;

            // The indexer throws KeyNotFoundException if the workbook lacks the sheet name
            // returned for this version.
            ExcelSheet anagraphicalSheet = sheetCollection[P0435Translator.GetSheet(P0435Functions.TIMEOUT_AND_BUFFER, P0435Version)];


            // CheckAvailableVersion must run before ProcessDriverTimeoutAndBufers, because it is
            // what assigns indexes. With &= every step still runs even after a failure, so the
            // later steps can see indexes still null.
            correctParsingOccourred &= CheckAvailableVersion();
            correctParsingOccourred &= ProcessDriverTimeoutAndBufers(anagraphicalSheet, driver);
            correctParsingOccourred &= ProcessCustomDriverLimits(anagraphicalSheet, driver);

            return correctParsingOccourred;
        }
        # endregion

        private Boolean CheckAvailableVersion()
        {
            // Only these two versions have a cell layout. Any other value leaves indexes
            // unassigned and makes Run return false.
            switch (P0435Version)
            {
                case P0435Version.V3_16:
                    indexes = v316CellsIndexes;
                    return true;
                case P0435Version.V4_1:
                    indexes = v41CellsIndexes;
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Recupera lle informazioni relative al buffer e ai timeout
        /// </summary>
        /// <param name="sheet">Foglio di lavoro "Anagraphical" contenente le informazioni.</param>
        /// <param name="driver">Driver prodotto.</param>
        /// <returns>True in casodi buona lavorazione, False in caso di errore.</returns>
        private Boolean ProcessDriverTimeoutAndBufers(ExcelSheet sheet, Driver driver)
        {
            // raccolta degli id associati alle proprietà
            Nullable<UInt32>[] propertyValues = new Nullable<UInt32>[indexes.Length / 2];

            // boolean di processo
            Boolean correctParsingOccourred = true;
            Int32 propertyNameIndex = 0;

            // Each pass consumes two entries (column, then row), so i is the property slot and
            // propertyNameIndex advances by two. With six indexes this gives three slots: 0 =
            // timeout, 1 = Rx buffer, 2 = Tx buffer. The loop assumes an even-length indexes
            // array.
            for (Int32 i = -1; 
                propertyNameIndex < indexes.Length; )
            {
                // contatore usato per incrementare in ordine l'array dei codici
                i++;
                // raccolta indici colonna e riga
                Int32 col = indexes[propertyNameIndex++],
                      row = indexes[propertyNameIndex++];

                // recupero traduzione codice e controllo validità        
                String propertyValue = sheet.GetElement(col, row);

                // Only an empty string counts as missing. A null returned by GetElement falls
                // through to the conversion and is reported as BAD_FORMAT instead.
                if (propertyValue == String.Empty)
                {
                    Error error = new Error(I18Strings.FIELD_IS_MANDATORY);
                    error.SheetName = sheet.SheetName;
                    error.ColumnName = col.ToString();
                    error.RowName = row.ToString();
                    AddNotification(error);
                    correctParsingOccourred = false;
                }
                else
                {

                    // recupero codice associato alla proprietà
                    Nullable<UInt32> propertyId = StringConversions.FromUnsignedDecimalToUInt32(propertyValue);

                    // controllo validità del valore
                    if (!propertyId.HasValue || propertyId.Value == 0)
                    {
                        // Zero is rejected like a non-numeric value, so timeout and both buffer
                        // sizes must be at least 1.
                        Error error = new Error(I18Strings.BAD_FORMAT, propertyValue);
                        error.SheetName = sheet.SheetName;
                        error.ColumnName = col.ToString();
                        error.RowName = row.ToString();
                        AddNotification(error);
                        correctParsingOccourred = false;
                    }
                    else
                        propertyValues[i] = propertyId;
                }
            }
            // assegno le proprietà al driver
            driver.Anagraphics.BasicTimeout = propertyValues[0];
            // A property that failed validation stays null in propertyValues, and that null is
            // still written to the driver.
            driver.Anagraphics.RxBufferSize = propertyValues[1];
            driver.Anagraphics.TxBufferSize = propertyValues[2];
            return correctParsingOccourred;
        }

        /// <summary>
        /// Recupera le infomazioni sui limiti custom del driver.
        /// </summary>
        /// <param name="sheet">Foglio di lavoro "Anagraphical" contenente le informazioni.</param>
        /// <param name="driver">Driver prodotto.</param>
        /// <returns>True in casodi buona lavorazione, False in caso di errore.</returns>
        private Boolean ProcessCustomDriverLimits(ExcelSheet sheet, Driver driver)
        {
            // lista di processori di limiti
            Pair<String, CustomLimitProcessor>[] limitsProcessors =
                new Pair<string, CustomLimitProcessor>[]
                {
                    new Pair<String, CustomLimitProcessor>(I18Strings.ADDRESSES, SolveLowAndHighAddressLimits),
                    new Pair<String, CustomLimitProcessor>(I18Strings.BAUDRATE, SolveMagicTransferBaudrateLimits),
                    new Pair<String, CustomLimitProcessor>(I18Strings.PARITY, SolveProtocolParityLimits),
                    new Pair<String, CustomLimitProcessor>(I18Strings.PROTOCOL, SolveProtocolLimits),
                    new Pair<String, CustomLimitProcessor>(I18Strings.SUFFIX_NAME, SolveDriverSuffixLimits)
                };

            // ciclo di analisi dei limiti
            // @since PROGRAMMA0435 v4.1
            for (int yDim = 0; yDim < sheet.YDim; yDim++)
            {
                //estrazione del limit type (colonna 0)
                String currentLimitType = sheet.GetElement(0, yDim);

                // ricerca di un limitdef
                // @since PROGRAMMA0435 v4.1
                foreach (Pair<String, CustomLimitProcessor> limitProcessor in limitsProcessors)
                {
                    //trovato un limitdef valido
                    if (limitProcessor.FirstItem.Equals(currentLimitType))
                    {
                        // accesso alla colonna di processing
                        String possibleLimitValue = sheet.GetElement(1, yDim);

                        // se il campo è vuoto il limitDef non è stato specificato
                        // @since PROGRAMMA0435 v4.1
                        if (String.IsNullOrEmpty(possibleLimitValue))
                            break;

                        // Limitations is created lazily, only when at least one recognised limit
                        // row has a non-empty value. A sheet without limits leaves it null.
                        if (driver.Anagraphics.Limitations == null)
                        {
                            driver.Anagraphics.Limitations = new Limitations();
                        }

                        // chiama il processor associato al limitdef
                        if (!limitProcessor.SecondItem(possibleLimitValue, driver.Anagraphics.Limitations))
                        {
                            // segnalazione di errore e interruzione
                            Error error = new Error(I18Strings.INVALID_LIMIT_FOUND, possibleLimitValue);
                            // Limit errors carry the limit type as the row name instead of a row
                            // number. No column is set.
                            error.RowName = currentLimitType;
                            error.SheetName = sheet.SheetName;
                            AddNotification(error);
                            // The first invalid limit stops the whole scan. Later rows are not
                            // applied and no further errors are reported.
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        #region Limitation Processors
        /// <summary>
        /// Processa i limiti in termini di indirizzi.
        /// </summary>
        /// <param name="limitValue">Valore del limite associato.</param>
        /// <param name="limitations">Oggetto sul quale calare i limiti associati</param>
        /// <returns>True in caso di buona processazione. False in caso di errore.</returns>
        private bool SolveLowAndHighAddressLimits(String limitValue, Limitations limitations)
        {
            List<UInt32> lowAddess = new List<UInt32>(),
                         highAddress = new List<UInt32>();
            // Items are comma-separated, and each is either a single address or a "low-high"
            // range. For example, "5,10-20" yields low = [5, 10] and high = [5, 20].
            String[] addressSet = limitValue.Split(new Char[] { ',' });

            // esamina tutti gli indirizzi
            foreach (String address in addressSet)
            {
                Nullable<UInt32> addressValue = StringConversions.FromUnsignedDecimalToUInt32(address);
                // se non ha trovato un singolo indirizzo vede se ne ha trovati 2, minimo e massimo
                if (!addressValue.HasValue)
                {
                    // divide il possibile intervallo di indirizzi
                    String[] addressRange = address.Split(new Char[] { '-' });
                    Nullable<UInt32> addressRangeStart = null,
                                     addressRangeStop = null;
                    // Anything other than exactly one '-' (for example "1-2-3") leaves both ends
                    // null and fails the whole limit.
                    if (addressRange.Length == 2)
                    {
                        addressRangeStart = StringConversions.FromUnsignedDecimalToUInt32(
                            addressRange[0]);
                        addressRangeStop = StringConversions.FromUnsignedDecimalToUInt32(
                            addressRange[1]);
                    }

                    // se non è stata trovato un arange valido
                    // interrompe l'attività
                    if (addressRangeStart == null ||
                        addressRangeStop == null ||
                        addressRangeStart.Value > addressRangeStop.Value)
                        return false;

                    // salva l'intervallo trovato
                    lowAddess.Add(addressRangeStart.Value);
                    // lowAddess and highAddress are filled in step, so index k of each array
                    // describes the same range.
                    highAddress.Add(addressRangeStop.Value);
                }
                else
                {
                    // salava l'indirizzo singolo trovato
                    lowAddess.Add(addressValue.Value);
                    // A single address is stored as a degenerate range with low equal to high.
                    highAddress.Add(addressValue.Value);
                }
            }

            // se ha trovato almeno un indirizzo o un intervallo riempie le strutture
            // di limitations
            if (lowAddess.Count > 0)
            {
                // The arrays replace any bounds set earlier, so a second ADDRESSES row overrides
                // the first instead of merging with it.
                limitations.LowAddressBound = lowAddess.ToArray();
                limitations.HighAddressBound = highAddress.ToArray();
            }

            // Returns true even when no address was collected. The existing bounds are then left
            // as they were.
            return true;
        }

        /// <summary>
        /// Processa i limiti in termini di baudrate.
        /// </summary>
        /// <param name="limitValue">Valore del limite associato.</param>
        /// <param name="limitations">Oggetto sul quale calare i limiti associati</param>
        /// <returns>True in caso di buona processazione. False in caso di errore.</returns>
        private Boolean SolveMagicTransferBaudrateLimits(String limitValue, Limitations limitations)
        {
            Nullable<Int32> baudRate = StringConversions.ToInt32(limitValue);
            // The baud rate must parse as Int32 and also pass the transfer command's own check.
            // Otherwise the limit is invalid and nothing is changed.
            if (baudRate.HasValue && 
                MicronetTransferCommandArgs.CheckBaudRate(baudRate.Value))
            {
                // Settings created here start at 9600 Even 8 One, so a baud-rate limit alone keeps
                // Even parity.
                FullSerialPortSettings serialPortSettings = GetOrCreateDefaultSerialPortSettings(limitations);
                serialPortSettings.BaudRate = baudRate.Value;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Processa i limiti in termini di parità.
        /// </summary>
        /// <param name="limitValue">Valore del limite associato.</param>
        /// <param name="limitations">Oggetto sul quale calare i limiti associati</param>
        /// <returns>True in caso di buona processazione. False in caso di errore.</returns>
        private Boolean SolveProtocolParityLimits(String limitValue, Limitations limitations)
        {
            Pair<String, Parity>[] validParities =
            new Pair<String, Parity>[]
                {
                    new Pair<String, Parity>("Even", Parity.Even),
                    new Pair<String, Parity>("Odd", Parity.Odd),
                    new Pair<String, Parity>("None", Parity.None)
                };

            foreach (Pair<String, Parity> pair in validParities)
            {
                // The match is ordinal and case-sensitive, so "even" or "EVEN" makes the limit
                // invalid.
                if (pair.FirstItem.Equals(limitValue))
                {
                    FullSerialPortSettings serialPortSettings = GetOrCreateDefaultSerialPortSettings(limitations);
                    serialPortSettings.Parity = pair.SecondItem;

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Processa i limiti in termini di protocollo.
        /// </summary>
        /// <param name="limitValue">Valore del limite associato.</param>
        /// <param name="limitations">Oggetto sul quale calare i limiti associati</param>
        /// <returns>True in caso di buona processazione. False in caso di errore.</returns>
        private Boolean SolveProtocolLimits(String limitValue, Limitations limitations)
        {
            Pair<String, NetworkProtocol>[] validProtocols =
            new Pair<String, NetworkProtocol>[]
                {
                    new Pair<String, NetworkProtocol>("Ascii", NetworkProtocol.NetworkAscii),
                    new Pair<String, NetworkProtocol>("Binary", NetworkProtocol.NetworkBinary)
                };

            foreach (Pair<String, NetworkProtocol> pair in validProtocols)
            {
                // The protocol is written to CompilerConfiguration, not to limitations, so this
                // limit does not cause Limitations fields to be filled.
                if (pair.FirstItem.Equals(limitValue))
                {
                    CompilerConfiguration.CompilingProtocol = pair.SecondItem;

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Processa i limiti in termini di suffix.
        /// </summary>
        /// <param name="limitValue">Valore del limite associato.</param>
        /// <param name="limitations">Oggetto sul quale calare i limiti associati</param>
        /// <returns>True in caso di buona processazione. False in caso di errore.</returns>
        private Boolean SolveDriverSuffixLimits(String limitValue, Limitations limitations)
        {
            // The chopped result is used only for a null check. The original limitValue is what
            // becomes the forced name.
            if (StringHelper.ConditionalChop(limitValue, String.Empty, "\r") == null)
                return false;

            // The suffix limit sets a compiler-wide forced name rather than anything on
            // limitations.
            CompilerConfiguration.ForceDriverName = limitValue;
            return true;
        }

        /// <summary>
        /// Recupera l'oggetto di serializzazione della struttura seriale.
        /// </summary>
        /// <param name="limitations">Limitazioni sul driver.</param>
        /// <returns>L'oggetto di serializzazione.</returns>
        private FullSerialPortSettings GetOrCreateDefaultSerialPortSettings(Limitations limitations)
        {
            // The serial settings are created on first use and then shared by the baud-rate and
            // parity limits. The order of those two rows therefore doesn't matter; each one
            // changes only its own field.
            if (limitations.SerialPortSettingsProxy == null)
            {
                FullSerialPortSettings fss = new FullSerialPortSettings(9600,
                    Parity.Even, 8, StopBits.One);
                SerialPortSettingsProxy serialPortSettings = new FullSerialPortSettingsProxy(fss);
                limitations.SerialPortSettingsProxy = serialPortSettings;
            }

            // The cast returns null if a proxy already holds settings of another type, and the
            // callers would then fail when assigning to it.
            return limitations.SerialPortSettingsProxy.SerialPortSettings as FullSerialPortSettings;
        }
        #endregion
    }


}
