using Conversion;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.FieldBusManagement;
using Dalvato.Go.DataAcquisition.Engine.Operations;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using Dalvato.Go.DataAcquisition.Engine.Requests;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Engine;

[Serializable]
[ArchiveType(33002)]
public abstract class Device : DeviceCore, IDaDevice
{
    #region Costanti Private

    /// <summary>
    ///     Buffer di default
    /// </summary>
    private const uint DEFAULT_RX_BUFFER_SIZE = 16;

    /// <summary>
    ///     Buffer di default
    /// </summary>
    private const uint DEFAULT_TX_BUFFER_SIZE = 16;

    /// <summary>
    ///     seme usato per generare la rappresentazione testuale del dispositivo.
    /// </summary>
    private const string TO_STRING_SEED = "{0} @ {1} R:{2}";

    /// <summary>
    ///     indirizzo non noto di rete.
    /// </summary>
    private const string UNKNOWN_ADDRESS = "Unknown address";

    /// <summary>
    ///     dispositivo sconosciuto.
    /// </summary>
    private const string UNKNOWN_DEVICE = "Unknown device";

    #endregion Costanti Private

    #region Variabili Private

    /// <summary>
    ///     valuta il gestore dell'handler.
    /// </summary>
    private RVDEngine _activeRvdHandler;

    /// <summary>
    ///     rappresenta il conteggio dei fallimenti di comunicazione.
    /// </summary>
    private int _communicationFailsCounter;

    /// <summary>
    ///     driver.
    /// </summary>
    private Driver _driver;

    /// <summary>
    ///     controlla l'area di lavoro globale.
    /// </summary>
    private Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.EWorkspace _globalWorkspace;

    /// <summary>
    ///     Gestore risorse
    /// </summary>
    private ResourcesHandler _resourcesHandler;

    /// <summary>
    ///     gestisce l'evento di risorse aggiornate.
    /// </summary>
    private EventHandler resourceValuesUpdated;

    #endregion Variabili Private

    #region Proprietà Protette

    /// <summary>
    ///     Acquisizione No Link
    /// </summary>
    protected NoLinkEngine NoLinkEngine { get; private set; }

    /// <summary>
    ///     rappresenta il modello dati dell'errore di non conformità dello strumento.
    /// </summary>
    /// <value>modello dati dell'errore di non conformità dello strumento</value>
    protected ResourceDataModel InstrumentMismatchAlarmModel { get; set; }

    /// <summary>
    ///     ottiene o imposta la collezione dei comandi di rete.
    /// </summary>
    protected DataModelCollection NetworkCommandsCollection { get; set; }

    #endregion Proprietà Protette

    #region Costruttori

    /// <summary>
    ///     Inizializza la classe
    /// </summary>
    protected Device(NetworkInterface networkInterface, bool wasThereCommunication)
    {
        Initialize(networkInterface, wasThereCommunication);
    }

    #endregion Costruttori

    #region Eventi Pubblici

    /// <summary>
    ///     si occupa dell'evento di aggiornamento dei valori delle risorse.
    /// </summary>
    public event EventHandler ResourceValuesUpdated
    {
        add
        {
            // Lock-free subscription: the combined delegate is published only if the field still
            // holds the snapshot that was read. Otherwise the loop retries, so concurrent add and
            // remove calls never lose a handler.
            EventHandler old;
            EventHandler current;
            do
            {
                old = resourceValuesUpdated;
                current = (EventHandler)Delegate.Combine(old, value);
            } while (Interlocked.CompareExchange(ref resourceValuesUpdated, current, old) != old);
        }

        remove
        {
            // This is the same compare-and-swap retry as in add. Removing a handler that was never
            // added leaves the list unchanged.
            EventHandler old;
            EventHandler current;
            do
            {
                old = resourceValuesUpdated;
                current = (EventHandler)Delegate.Remove(old, value);
            } while (Interlocked.CompareExchange(ref resourceValuesUpdated, current, old) != old);
        }
    }

    #endregion Eventi Pubblici

    #region Metodi Pubblici

    /// <summary>
    ///     fornisce una rappresentazione di stringa di questo oggetto.
    /// </summary>
    /// <returns>
    ///     Una stringa che rappresenta l'attuale oggetto.
    /// </returns>
    public override string ToString()
    {
        var name = UNKNOWN_DEVICE;
        var address = UNKNOWN_ADDRESS;
        var counter = 0;

        // Each part falls back independently: a missing name, address or collection gives a
        // placeholder or 0 instead of throwing.
        if (Name != null)
        {
            name = Name;
        }

        if (NetworkCoordinates != null)
        {
            address = NetworkCoordinates.ToString();
        }

        if (ResourceCollection != null)
        {
            counter = ResourceCollection.Count;
        }

        return string.Format(TO_STRING_SEED, name, address, counter);
    }

    #endregion Metodi Pubblici

    #region Metodi Protetti

    /// <summary>
    ///     aggiorna il noLink a seconda di
    /// </summary>
    /// <param name="resourceDataValues">i valori delle risorse</param>
    /// <param name="isMismatched">indica se è disallineato</param>
    /// <param name="isPartiallyMismatched">indica se è parzialmente disallineato</param>
    /// <param name="source">indica la sorgente di esecuzione</param>
    internal void UpdateNoLink(ResourceDataValueList resourceDataValues, bool isMismatched, bool isPartiallyMismatched, NoLinkSource source)
    {
        NoLinkEngine.Update(resourceDataValues, isMismatched, isPartiallyMismatched, source);
    }

    #endregion Metodi Protetti

    #region Metodi Interni

    /// <summary>
    ///     restituisce un handler per le operazioni di lettura delle risorse per utenti con un dato livello di visibilità.
    /// </summary>
    /// <param name="userLevel">
    ///     i singoli id di memoria delle risorse con un livello di visibilità della risorsa inferiore o uguale a quella definita
    ///     vengono selezionati dal dispositivo e incapsulati all'interno dei valori di risposta dell'handler.
    /// </param>
    /// <returns>un nuovo handler.</returns>
    IDeviceReadResourcesOperationHandler IDaDevice.GetReadResourcesOperationHandler(int userLevel)
    {
        return new ReadResourcesOperationHandler(userLevel, this);
    }

    /// <summary>
    ///     restituisce un handler di parametri operativi bloccati in base ai livelli specificati di visibilità dell'utente.
    /// </summary>
    /// <param name="parametersReadingLevel">parametro operativo livello di lettura</param>
    /// <param name="parametersWritingLevel">livello di scrittura dei parametri operativi</param>
    /// <param name="opId">identificazione operazione</param>
    /// <returns>un nuovo handler</returns>
    public IParameterOperationHandler GetParameterOperationHandler(int parametersReadingLevel, int parametersWritingLevel, int opId)
    {
        return new ParameterOperationHandler(parametersReadingLevel, parametersWritingLevel, opId, this);
    }

    /// <summary>
    ///     restituisce il numero di Parameters che attualmente leggiamo tramite il Driver con il livello passato come argomento
    /// </summary>
    /// <param name="level">il livello di accesso che vogliamo interrorgare</param>
    /// <returns>
    ///     0 se non ci sono parametri
    /// </returns>
    public int HowManyParameters(int level)
    {
        // When a visibility summary exists, it answers directly. Otherwise a throwaway handler
        // with the same read and write level is built just to count its data models.
        if (ParametersVisibilitySummary != null)
        {
            return ParametersVisibilitySummary.HowManyParameters(level);
        }

        var opHandler = new ParameterOperationHandler(level, level, 0, this);
        var paramDataModels = opHandler.DataModels;
        if (paramDataModels != null)
        {
            return paramDataModels.Count;
        }

        return 0;
    }

    /// <summary>
    ///     restituisce un gestore dell'operazione di sorveglianza remota.
    /// </summary>
    /// <returns>un nuovo handler.</returns>
    IRVDHandler IDaDevice.GetRVDOperationHandler()
    {
        // Only one RVD handler is kept per device. Requesting a new one stops the previous handler
        // before it is replaced.
        if (_activeRvdHandler != null)
        {
            _activeRvdHandler.Stop();
        }

        _activeRvdHandler = new RVDEngine(this, RvdLayoutInstance);
        return _activeRvdHandler;
    }

    /// <summary>
    ///     ottiene l'elenco delle risorse.
    /// </summary>
    public IList<IDaResource> Resources
    {
        get
        {
            List<IDaResource> resources = new List<IDaResource>();

            if (ResourceCollection != null)
            {
                // Only models with visible user visibility are exposed, and each must implement
                // IDaResource or the cast throws.
                DataModelList visibleDataModels = ResourceCollection.ToList(UserVisibility.Visible);
                for (int i = 0; i < visibleDataModels.Count; i++)
                {
                    resources.Add((IDaResource)visibleDataModels[i]);
                }
            }

            return resources;
        }
    }

    /// <summary>
    ///     ottiene l'elenco dei comandi di rete.
    /// </summary>
    /// <value>elenco dei comandi di rete</value>
    public IList<IDaNetworkCommand> NetworkCommands
    {
        get
        {
            IList<IDaNetworkCommand> networkCommands = new List<IDaNetworkCommand>();

            if (NetworkCommandsCollection != null)
            {
                // As with Resources, this returns a new list on every call containing only the
                // visible commands.
                DataModelList visibleNetworkCommands = NetworkCommandsCollection.ToList(UserVisibility.Visible);
                for (int i = 0; i < visibleNetworkCommands.Count; i++)
                {
                    networkCommands.Add((IDaNetworkCommand)visibleNetworkCommands[i]);
                }
            }

            return networkCommands;
        }
    }

    /// <summary>
    ///     ottiene l'interfaccia di rete principale
    /// </summary>
    /// <value>interfaccia di rete principale</value>
    IDaNetworkInterface IDaDevice.ParentNetworkInterface => ParentNetworkInterface;

    /// <summary>
    ///     ottiene il tipo di informazioni del driver.
    /// </summary>
    [XmlIgnore]
    public DriverInfo DriverInfo => _driver?.DriverInfo ?? 0;

    /// <summary>
    /// Recupera il codice numerico della versione hardware del dispositivo.
    /// </summary>
    /// <value>Codice numerico della versione hardware del dispositivo.</value>
    /// <remarks>Se il valore è null, questo non può essere indentificato con certezza attraverso codici numerici.</remarks>
    [XmlIgnore]
    public uint? MaskNumber => ReturnIdentityCode(IdentityCodeClass.AsFamilyCode);

    /// <summary>
    /// Recupera il codice numerico della versione software del dispositivo.
    /// </summary>
    /// <value>Codice numerico della versione software del dispositivo.</value>
    /// <remarks>Se il valore è null, questo non possono essere indentificati con certezza attraverso codici numerici.</remarks>
    [XmlIgnore]
    public uint? RevisionNumber => ReturnIdentityCode(IdentityCodeClass.AsRevisionCode);

    /// <summary>
    /// Recupera il numero maschera dell'anagrafica.
    /// </summary>
    /// <value>Numero maschera dell'anagrafica.</value>
    public uint? SurrogateMask => MaskNumber ?? Driver?.Anagraphics?.MaskNumber;

    /// <summary>
    /// Recupera il sostituto calcolato del numero Poly.
    /// </summary>
    /// <value>Il sostituto calcolato del numero Poly.</value>
    public uint? SurrogatePoly => (PolycarbonateNumber ?? ModelNumber);

    /// <summary>
    /// Recupera il codice numerico PolyCarbonate del dispositivo.
    /// </summary>
    /// <value>I codice numerico PolyCarbonate del dispositivo.</value>
    /// <remarks>Se il valore è null, questo non possono essere indentificati con certezza attraverso codici numerici.</remarks>
    [XmlIgnore]
    public uint? PolycarbonateNumber => ReturnIdentityCode(IdentityCodeClass.AsPolyCode);

    /// <summary>
    /// Recupera il codice Model numerico del dispositivo.
    /// </summary>
    /// <value>Il codice numero Model del dispositivo.</value>
    /// <remarks>Se il valore è null, questo non possono essere indentificati con certezza attraverso codici numerici.</remarks>
    [XmlIgnore]
    public uint? ModelNumber => ReturnIdentityCode(IdentityCodeClass.AsModelCode);

    /// <summary>
    /// Ottiene un valore che indica se il dispositivo supporta funzionalità basate su RVD.
    /// </summary>
    [XmlIgnore]
    bool IDaDevice.HasRVD => RvdLayoutInstance != null;

    /// <summary>
    /// Crea una richiesta di verifica di integrità.
    /// </summary>
    /// <returns>Una richiesta di verifica di integrità.</returns>
    internal abstract VerifyIntegrityRequestCore CreateVerifyIntegrityRequest();

    /// <summary>
    ///     ottiene o imposta la collezione di risorse che deve soddisfare il dispositivo.
    /// </summary>
    internal DataModelCollection ResourceCollection { get; set; }

    /// <summary>
    ///     ottiene o imposta un valore che indica se gli indirizzi delle risorse devono essere ricalcolati.
    /// </summary>
    internal bool NeedsResourcesAddressesRefresh { get; set; }

    /// <summary>
    ///     ottiene o imposta il layout sessione RVD.
    /// </summary>
    protected RVDLayout RvdLayoutInstance { get; set; }

    /// <summary>
    ///     trasmette messaggio
    /// </summary>
    /// <param name="tx">messaggio</param>
    internal void SendDamRequest(DamRequest tx)
    {
        ParentNetworkInterface.SendDamRequest(tx);
    }

    /// <summary>
    ///     avvia subito una richiesta singola
    /// </summary>
    internal void AddInstantRequest(DamRequest request)
    {
        ParentNetworkInterface.AddInstantRequest(request);
    }

    /// <summary>
    ///     ottiene il driver.
    /// </summary>
    /// <returns>driver</returns>
    protected override Driver GetDriver()
    {
        return Driver;
    }

    /// <summary>
    ///     prova ad ottenere i dati specificati.
    /// </summary>
    /// <param name="urlLevel">leggi il livello di visibilità</param>
    /// <param name="eelLevel">scrivi il livello di visibilità</param>
    /// <param name="parameters">il modello dati risultante per i parametri</param>
    /// <param name="changePasswordExpression">il risultato dell'espressione di cambio password</param>
    /// <param name="restorePasswordExpression">il risultato dell'espressione di ripristino password</param>
    /// <param name="groups">i gruppi</param>
    /// <returns>True in caso di successo</returns>
    internal bool TryGetParameters(int urlLevel, int eelLevel, out DataModelCollection parameters, out EProgram changePasswordExpression, out EProgram restorePasswordExpression, out string[] groups)
    {
        parameters = new DataModelCollection();
        changePasswordExpression = null;
        restorePasswordExpression = null;
        groups = null;

        if (Driver == null)
        {
            return false;
        }

        // The parameters body is loaded on demand. If loading fails, the method returns false,
        // leaving parameters as an empty collection and the other outputs null.
        if (!Driver.IsParametersBodyLoaded)
        {
            if (!Driver.LoadBinaryDriverParts(Dalvato.Go.DataAcquisition.Engine.Drivers.DriverParts.ParametersBody))
            {
                return false;
            }
        }

        parameters = Driver.GetParameters(this, urlLevel, eelLevel);
        changePasswordExpression = Driver.ParametersBody.PreWriteProgram;
        restorePasswordExpression = Driver.ParametersBody.PostWriteProgram;
        groups = Driver.ParametersBody.Groups;
        return true;
    }

    /// <summary>
    ///     ottiene il messaggio di acquisizione automatica
    /// </summary>
    /// <returns>messaggio</returns>
    internal DamRequest CreateAcquisitionRequest()
    {
        // When the driver declares a pre-acquisition loop program, the two-step request is used.
        // Without a driver or without a program, a plain resource read is used.
        EProgram program = Driver?.AutoAcquisitionBody?.PreAcquisitionLoopProgram;
        if (program == null)
        {
            return new ReadResourcesRequest(this);
        }

        return new TwoStepsReadResourceRequest(this, Driver.AutoAcquisitionBody.PreAcquisitionLoopProgram);
    }

    /// <summary>
    ///     accoda la notifica di aggiornamento dei valori delle risorse.
    /// </summary>
    internal void QueueResourceValuesUpdated()
    {
        // Nothing is queued when there are no subscribers. The notification runs through an
        // Activity with a 30-second time span rather than being raised on the caller's thread.
        if (resourceValuesUpdated != null)
        {
            new Activity(string.Format(EmbeddedStringTable.ReadString(2898), ParentNetworkInterface.Id, NetworkCoordinates), NotifyVarialesUpdatedHelper, TimeSpan.FromSeconds(30), false).Execute();
        }
    }

    #endregion Metodi Interni

    #region Metodi Privati

    /// <summary>
    ///     Inizializzazione del device
    /// </summary>
    /// <param name="networkInterface">interfaccia di rete</param>
    /// <param name="wasThereCommunication">se c'è stata comunicazione</param>
    private void Initialize(NetworkInterface networkInterface, bool wasThereCommunication)
    {
        ParentNetworkInterface = networkInterface;
        // The NoLink engine is created here, so the link-state properties that delegate to it are
        // usable immediately after construction.
        NoLinkEngine = new NoLinkEngine(this, wasThereCommunication);
        Timeout = null;
        RetryCount = null;
        DetectionInfo = DetectionInfo.NotAvailable;
        ResourceCollection = new DataModelCollection();
        _resourcesHandler = null;
        // The refresh flag starts true, so the first access to ResourcesHandler builds the handler
        // from the new empty collection.
        NeedsResourcesAddressesRefresh = true;
    }

    /// <summary>
    ///     helper per generare il messaggio di notifica.
    /// </summary>
    private void NotifyVarialesUpdatedHelper()
    {
        // The field is read again at invocation time, so subscribers removed after queuing are not
        // called. If none remain, the invocation is skipped.
        resourceValuesUpdated?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    ///     Assicura che non ci sia un superamento del buffer impostato dall'utente
    /// </summary>
    /// <param name="original">buffer originale</param>
    /// <returns>buffer convertito</returns>
    private static uint EnsureBufferDoesNotExceedTheUserDefinedBuffer(uint original)
    {
        // The cap applies only when a positive upper bound is configured. A null or non-positive
        // setting leaves the buffer as it is. For example, a driver value of 64 with a bound of 32
        // gives 32.
        return GenericSettings.DeviceBufferUpperBound > 0
            ? Utilities.NoMoreThan(original, (uint)GenericSettings.DeviceBufferUpperBound.Value)
            : original;
    }

    /// <summary>
    ///     aggiorna l'associazione dello strumento
    /// </summary>
    /// <param name="networkCoordinates">rete</param>
    /// <param name="driver">driver</param>
    /// <param name="identityCodeCollection">collezione dei codici</param>
    internal void AttachDriver(NetworkCoordinates networkCoordinates, Driver driver, IdentityCodeCollection identityCodeCollection)
    {
        NetworkCoordinates = networkCoordinates;
        // Driver is assigned through its property, so DriverGuid is updated as well. The
        // anagraphic record is then resolved from the new identity codes.
        Driver = driver;
        IdentityCodeCollection = identityCodeCollection;
        AnagraphicRecord anagraphicRecord = Driver.GetAnagraphicRecord(identityCodeCollection);
        AnagraphicRecord = anagraphicRecord;
        // An existing Timeout is overwritten only when the anagraphics declare a basic timeout;
        // otherwise the previous value is kept.
        if (driver.Anagraphics.BasicTimeout != null)
        {
            Timeout = driver.Anagraphics.BasicTimeout;
        }

        IsEnabled = true;
    }

    /// <summary>
    ///     otteniene il risultato dello strumento non abbinato.
    /// </summary>
    /// <param name="detectionMemoryMap">mappa della memoria</param>
    /// <returns>result</returns>
    /// <remarks>Non è thread safe, chiamare da un thread separato</remarks>
    internal InstrumentMismatchResult CheckInstrumentMismatch(Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryMap detectionMemoryMap)
    {
        GlobalWorkspace.MemoryMap = DetectionMemoryMap;
        // The result of extracting the reference set is ignored. Only a failed extraction from the
        // freshly detected map turns into NoLink.
        Driver.ExtractResources(out DataModelCollection referenceResources, GlobalWorkspace);
        GlobalWorkspace.MemoryMap = detectionMemoryMap;
        if (!Driver.ExtractResources(out DataModelCollection compareResources, GlobalWorkspace))
        {
            return InstrumentMismatchResult.NoLink;
        }

        InstrumentMismatchResult result = InstrumentMismatchResult.Successful;

        // A count mismatch fails at once. With equal counts, every reference key must be present
        // in the comparison set and its model must be Equals to the expected one. The first
        // difference stops the loop with Failed.
        if (referenceResources.Count == compareResources.Count)
        {
            foreach (var item in referenceResources)
            {
                ResourceDataModel expectedDataModel = (ResourceDataModel)item.Value;
                if (!compareResources.ContainsKey(item.Key))
                {
                    result = InstrumentMismatchResult.Failed;
                    break;
                }

                if (!((ResourceDataModel)compareResources[item.Key]).Equals(expectedDataModel))
                {
                    result = InstrumentMismatchResult.Failed;
                    break;
                }
            }
        }
        else
        {
            result = InstrumentMismatchResult.Failed;
        }

        return result;
    }

    #endregion Metodi Privati

    #region Proprietà Interne

    /// <summary>
    ///     ottiene o imposta il driver.
    /// </summary>
    /// <value>driver</value>
    internal Driver Driver
    {
        get
        {
            return _driver;
        }

        set
        {
            _driver = value;
            // Clearing the driver resets DriverGuid to Guid.Empty.
            DriverGuid = (value?.Anagraphics.GenerationGuid) ?? Guid.Empty;
        }
    }

    /// <summary>
    ///     ottiene le temporizzazioni di accesso al bus di campo.
    /// </summary>
    /// <value>
    ///     Le temporizzazioni di accesso al bus di campo.
    /// </value>
    internal FieldBusAccessTimings FieldBusAccessTimings
    {
        get
        {
            uint retryCount = ParentNetworkInterface.GlobalRetryCount;
            uint timeout = ParentNetworkInterface.GlobalTimeout;
            if (RetryCount != null)
            {
                retryCount = RetryCount.Value;
            }

            // The device timeout can only lengthen the interface timeout, never shorten it. With a
            // global timeout of 500 and a device timeout of 300, the result stays 500; with a
            // device timeout of 800, it becomes 800. RetryCount, by contrast, replaces the global
            // value whenever it is set, even if it is lower.
            if (Timeout != null && timeout < Timeout.Value)
            {
                timeout = Timeout.Value;
            }

            return new FieldBusAccessTimings(new TimeOut(timeout), retryCount);
        }
    }

    /// <summary>
    ///     ottiene l'area di lavoro globale.
    /// </summary>
    internal EWorkspace GlobalWorkspace
    {
        get
        {
            // The workspace is created lazily on first use and then reused. Both the mismatch
            // check and driver expressions share this single instance.
            _globalWorkspace ??= new EWorkspace(this);

            return _globalWorkspace;
        }
    }

    /// <summary>
    ///     ottiene il numero di accessi ad un dispositivo richiesti in lettura dal dispositivo durante la lettura dei parametri
    ///     aziendali (celle di controllo e visualizzatori)
    /// </summary>
    /// <value>
    ///     del numero di accessi necessari ad un dispositivo
    /// </value>
    internal uint NumberOfFieldAccessesNeededInAutoAcquisition
    {
        get
        {
            #region Impostazione Driver per Rx e Tx
            MemoryAddressCollection packedRequestAddresses = ResourcesHandler.MemoryAddresses;
            MemoryAddressList packedAddresses;

            // If reading the contiguous-only flag, or packing with it, throws, the addresses are
            // packed again without the contiguous constraint. The returned count can therefore
            // differ from what a contiguous-only driver would need.
            try
            {
                bool readingContiguousOnly = Driver?.Anagraphics?.ConfigurationCore?.ReadingContiguousOnly ?? false;
                packedAddresses = packedRequestAddresses.GetPackedAddresses(OperationType.Reading, RxBufferSize, TxBufferSize, readingContiguousOnly);
            }
            catch (Exception)
            {
                packedAddresses = packedRequestAddresses.GetPackedAddresses(OperationType.Reading, RxBufferSize, TxBufferSize, false);
            }

            #endregion Impostazione Driver per Rx e Tx
            // The count of packed address groups is the number of field accesses, so a larger Rx
            // or Tx buffer can lower it.
            return (uint)packedAddresses.Count;
        }
    }

    /// <summary>
    ///     ottiene o imposta l'interfaccia di rete principale
    /// </summary>
    internal NetworkInterface ParentNetworkInterface { get; set; }

    /// <summary>
    ///     ottiene o imposta le operazioni
    /// </summary>
    internal ResourcesHandler ResourcesHandler
    {
        get
        {
            // The handler is rebuilt from ResourceCollection whenever the refresh flag is set, and
            // the flag is cleared before building. Setting NeedsResourcesAddressesRefresh is the
            // only way to make later reads see a changed collection.
            if (NeedsResourcesAddressesRefresh || _resourcesHandler == null)
            {
                NeedsResourcesAddressesRefresh = false;
                ResourcesHandler resourcesHandler = new ResourcesHandler(this, ResourceCollection);
                _resourcesHandler = resourcesHandler;
            }

            return _resourcesHandler;
        }
    }

    /// <summary>
    ///     ottieni la dimensione del buffer ricevibile
    /// </summary>
    internal uint RxBufferSize
    {
        get
        {
            // Without a loaded anagraphics or a declared size, the default of 16 is used, and that
            // default is still subject to the user cap.
            if (Driver != null && Driver.IsAnagraphicsLoaded && Driver.Anagraphics.RxBufferSize != null)
            {
                return EnsureBufferDoesNotExceedTheUserDefinedBuffer(Driver.Anagraphics.RxBufferSize.Value);
            }

            return EnsureBufferDoesNotExceedTheUserDefinedBuffer(DEFAULT_RX_BUFFER_SIZE);
        }
    }

    /// <summary>
    ///     ottiene la dimensione del buffer trasmissibile
    /// </summary>
    internal uint TxBufferSize
    {
        get
        {
            if (Driver != null && Driver.IsAnagraphicsLoaded && Driver.Anagraphics.TxBufferSize != null)
            {
                return EnsureBufferDoesNotExceedTheUserDefinedBuffer(Driver.Anagraphics.TxBufferSize.Value);
            }

            return EnsureBufferDoesNotExceedTheUserDefinedBuffer(DEFAULT_TX_BUFFER_SIZE);
        }
    }

    /// <summary>
    ///     ottiene il modello dati dell'errore di non corrispondenza strumentale
    /// </summary>
    internal InstrumentMismatchErrorDataModel InstrumentMismatchErrorDataModel => (InstrumentMismatchErrorDataModel)InstrumentMismatchAlarmModel;

    /// <summary>
    ///     rappresenta un valore che indica se non c'è stata corrispondenza con il dispositivo.
    /// </summary>
    internal bool IsMismatched { get; set; }

    /// <summary>
    ///     ottiene valore che indica se è parzialmente non corrispondente
    /// </summary>
    internal bool IsPartiallyMismatched { get; set; }

    /// <summary>
    ///     ottiene valore che indica se c'è un problema in esecuzione
    /// </summary>
    internal bool IsThereAProblemBeingEvaluated => NoLinkEngine.IsThereAProblemBeingEvaluated;

    /// <summary>
    ///     ottiene valore che indica se non c'è NoLink
    /// </summary>
    internal bool IsThereNoLink => NoLinkEngine.IsThereNoLink;

    /// <summary>
    ///     ottiene un valore che indica se è il primo accesso
    /// </summary>
    /// <value>
    ///     true se è il primo accesso
    /// </value>
    internal bool IsThereFirstAccess => NoLinkEngine.IsThereFirstAccess;

    /// <summary>
    ///     ottiene un valore che indica se c'è stata comunicazione
    /// </summary>
    internal bool WasThereCommunication => NoLinkEngine.WasThereCommunication;

    /// <summary>
    /// Recupera o imposta il codice numerico della versione hardware del dispositivo  
    /// ottenuto durante l'ultima procedura di detection.
    /// </summary>
    /// <value>Codice numerico della versione hardware del dispositivo</value>
    /// <remarks>Se il valore è null, questo non può essere indentificato con certezza attraverso codici numerici.</remarks>
    public IdentityCode LastDetectedFamilyCode { get; set; }

    /// <summary>
    /// Recupera o imposta il codice numerico della versione hardware del dispositivo  
    /// ottenuto durante l'ultima procedura di detection.
    /// </summary>
    /// <value>Il codice numerico della versione hardware del dispositivo</value>
    /// <remarks>Se il valore è null, questo non possono essere indentificati con certezza attraverso codici numerici.</remarks>
    public IdentityCode LastDetectedModelCode { get; set; }

    /// <summary>
    /// Recupera o imposta il codice numerico della versione software del dispositivo  
    /// ottenuto durante l'ultima procedura di detection.
    /// </summary>
    /// <value>Il codice numerico della versione software del dispositivo</value>
    /// <remarks>Se il valore è null, questo non possono essere indentificati con certezza attraverso codici numerici.</remarks>
    public IdentityCode LastDetectedRevisionCode { get; set; }

    /// <summary>
    ///     ottiene un valore che indica se è sicuro leggere da esso
    /// </summary>
    public bool IsSafeToRead => (IsThereFirstAccess && !IsMismatched && !IsThereNoLink);

    /// <summary>
    ///     ottiene un valore che indica se è sicuro scrivere su di esso
    /// </summary>
    public bool IsSafeToWrite => (IsThereFirstAccess && !IsMismatched && !IsPartiallyMismatched && !IsThereNoLink);

    #endregion Proprietà Interne

    #region Proprietà abstract

    /// <summary>
    ///     ottiene un valore che indica se il dispositivo gestisce lo scambio dati con il modello file di aria
    /// </summary>
    [XmlIgnore]
    public abstract bool IsNewWayDevice { get; }

    /// <summary>
    ///     ottiene l'azione di acquisizione automatica corrente del dispositivo.
    /// </summary>
    internal abstract AccessFlags AutoAcquisitionAction { get; }

    #endregion Proprietà abstract
}
