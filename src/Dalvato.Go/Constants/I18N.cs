/*
 * Holds a catalogue of translatable messages in two namespaces, "api" for request errors and
 * upload status and "init" for startup step labels, each stored as a readonly TranslationInfo
 * field. I18N creates one I18NApi and one I18NInitialization, and their field initialisers build
 * every message. A caller picks a message through I18N.Api or I18N.Init and calls Translate with a
 * culture. TranslationInfo asks its TranslationEntry for the localized text, then replaces
 * placeholders either by position from an argument array or by name from key/value pairs.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Dalvato.Go.Common.Localization;

namespace Dalvato.Go.Constants {
  public static class I18N {

    /// <summary>
    /// Shared single instances: every TranslationInfo is built once, at type initialisation.
    /// </summary>
    public static readonly I18NApi Api = new I18NApi();
    /// <summary>
    /// Both instances are shared by every caller, and TranslationInfo exposes public setters for
    /// Debug, RawMessage and Entry. Setting one of these on a shared message changes it for all
    /// later users.
    /// </summary>
    public static readonly I18NInitialization Init = new I18NInitialization();

  }

  /// <summary>
  /// Each readonly field is created once, in declaration order, when this class is constructed;
  /// I18N.Api is that instance.
  /// </summary>
  public class I18NApi {

    /// <summary>
    /// This namespace goes into every entry's TranslationEntry together with the English key. The
    /// same English text under "init" would therefore be a separate entry.
    /// </summary>
    private const string Namespace = "api";

    /// <summary>
    /// The English text doubles as the translation key. Argument keys are the literal placeholders
    /// including braces, listed in the order positional arguments are expected.
    /// </summary>
    private static TranslationInfo I(string key, params string[] argumentKeys) => new TranslationInfo(Namespace, key, argumentKeys);

    /// <summary>
    /// A message given no argument keys gets an empty array, so the loop in Translate runs zero
    /// times and returns the looked-up text as it is.
    /// </summary>
    public readonly TranslationInfo CannotAddDevicesToSystemInterfaces = I(
      "Cannot add devices to system interfaces"
    );

    /// <summary>
    /// Positional example: Translate(culture, "X", "Y") gives "Device at X does not contain these
    /// resource identifiers: Y", as long as the translated text keeps both placeholders.
    /// </summary>
    public readonly TranslationInfo DeviceAtCoordinatesDoesNotContainSpecificResourceIdentifiers = I(
      "Device at {deviceCoordinates} does not contain these resource identifiers: {resourceIdList}",
      "{deviceCoordinates}",
      "{resourceIdList}"
    );

    /// <summary>
    /// Arguments must come in source, target, reasons order. Passing only two leaves the literal
    /// {listOfReasons} in the output.
    /// </summary>
    public readonly TranslationInfo DeviceCouldNotBeMovedFromSourceToDestinationWithReasons = I(
      "Device could not be moved from {sourceDeviceCoordinates} to {targetDeviceCoordinates} because {listOfReasons}",
      "{sourceDeviceCoordinates}",
      "{targetDeviceCoordinates}",
      "{listOfReasons}"
    );

    public readonly TranslationInfo DeviceDoesNotContainRequestedAlarmIdentifier = I(
      "Device does not contain any alarm with the requested identifier"
    );

    /// <summary>
    /// SetDebug runs after construction and overwrites the Debug value the constructor set to the
    /// key. Entry and RawMessage still use the shorter key.
    /// </summary>
    public readonly TranslationInfo DeviceDoesNotContainRequestedResourceIdentifier = I(
      "Device does not contain any resource with the requested identifier"
    ).SetDebug("Device does not contain any non-alarm resource with the requested identifier");

    public readonly TranslationInfo DeviceDriverNotFoundForTheGivenTemplate = I(
      "Device driver not found for the given template"
    );

    public readonly TranslationInfo DriverOfflineOrMissing = I(
      "driver offline or missing"
    );

    public readonly TranslationInfo ErrorWhileProcessingTheFile = I(
      "Error while processing file"
    );

    public readonly TranslationInfo NoDeviceFoundAmongAListOfCoordinates = I(
      "No device found at any of these coordinates: {deviceCoordinateList}",
      "{deviceCoordinateList}"
    );

    public readonly TranslationInfo NoDeviceFoundAtSpecificSingleCoordinates = I(
      "No device found at these coordinates: {deviceCoordinates}",
      "{deviceCoordinates}"
    );

    public readonly TranslationInfo RequestDoesNotContainValidData = I(
      "Request does not contain valid data"
    );

    public readonly TranslationInfo RequestedNetworkInterfaceDoesNotExist = I(
      "Requested network interface does not exist"
    );

    public readonly TranslationInfo RequestedTemplateDoesNotExist = I(
      "Requested device template does not exist"
    );

    public readonly TranslationInfo RequestParameterHasANonValidDeviceCoordinates = I(
      "Device coordinates {deviceCoordinates} in {parameterName} is not valid",
      "{deviceCoordinates}",
      "{parameterName}"
    );

    public readonly TranslationInfo RequestParameterIsNotValid = I(
      "{parameterName} parameter is not valid",
      "{parameterName}"
    );

    public readonly TranslationInfo SomeDeviceCoordinatesAreNotValid = I(
      "Some device coordinates are not valid"
    );

    /// <summary>
    /// The count is turned into text with the argument's own ToString, which follows the thread's
    /// current culture rather than the culture passed to Translate.
    /// </summary>
    public readonly TranslationInfo SomeDeviceCouldNotBeRemoved = I(
      "{count} devices couldn't be removed",
      "{count}"
    );

    public readonly TranslationInfo TheseResourceIdentifiersAreNotValid = I(
      "These resource identifiers are not valid: {resourceIdList}",
      "{resourceIdList}"
    );

    public readonly TranslationInfo ThisDeviceModelCannotBeChanged = I(
      "This device's model cannot be changed"
    );

    public readonly TranslationInfo TooManyResourceIdentifiers = I(
      "Too many resource identifiers"
    );

    public readonly TranslationInfo UnexpectedError = I(
      "UnexpectedError"
    );

    public readonly TranslationInfo PackageUploadError = I(
      "Error while verifying or applying the uploaded file"
    );

    public readonly TranslationInfo PackageUploadInvalid = I(
      "The uploaded file is not valid"
    );

    /// <summary>
    /// The four PackageUpload messages take no arguments, so each translates to fixed text.
    /// </summary>
    public readonly TranslationInfo PackageUploadChecking = I(
      "The uploaded file is being verified and applied"
    );

    public readonly TranslationInfo PackageUploadOk = I(
      "The uploaded file has been successfully verified and applied"
    );
  }

  /// <summary>
  /// Holds startup step labels in the "init" namespace and is built the same way as I18NApi, as the
  /// instance behind I18N.Init.
  /// </summary>
  public class I18NInitialization {

    /// <summary>
    /// This value keeps these keys apart from the "api" entries even where the English wording
    /// might match.
    /// </summary>
    private const string Namespace = "init";

    private static TranslationInfo I(string key, params string[] argumentKeys) => new TranslationInfo(Namespace, key, argumentKeys);

    public readonly TranslationInfo AddAndSaveVirtualDevices = I("Add and save virtual devices");
    public readonly TranslationInfo AddInitializationTasks = I("Add initialization tasks");
    public readonly TranslationInfo AlignDataAcquisitionNetworkInterfaces = I("Align Data Acquisition Module network interfaces");
    public readonly TranslationInfo AssetMaintenanceBegin = I("Asset maintenance - Begin");
    public readonly TranslationInfo AssetMaintenanceEnd = I("Asset maintenance - End");
    public readonly TranslationInfo CheckOldEquipmentConversion = I("Check old equipment conversion");
    /// <summary>
    /// Example: Translate("en", 2, 5) gives "Creating database - Step 2/5", provided the
    /// translation keeps both placeholders.
    /// </summary>
    public readonly TranslationInfo DatabaseCreationStep = I("Creating database - Step {currentStep}/{totalSteps}", "{currentStep}", "{totalSteps}");
    public readonly TranslationInfo DatabaseMaintenanceBegin = I("Database maintenance - Begin");
    public readonly TranslationInfo DatabaseMaintenanceEnd = I("Database maintenance - End");
    /// <summary>
    /// Replacement runs in key order. Translate(culture, 3, 4) first turns {from} into 3, then {to}
    /// into 4. If the first argument's text contained "{to}", the second pass would replace that
    /// too.
    /// </summary>
    public readonly TranslationInfo DatabaseUpgradeFromVersionToVersion = I("Database upgrade from version {from} to {to}", "{from}", "{to}");
    public readonly TranslationInfo EnsureDefaultRoutersExist = I("Ensure default routers exist");
    public readonly TranslationInfo EnsureUniversalAlarmCategoryExists = I("Ensure universal alarm category exists");
    public readonly TranslationInfo EnsureUniversalAlarmCategoryIsAlwaysActive = I("Ensure universal alarm category is always active");
    public readonly TranslationInfo ExtendEquipmentWithVirtualDevices = I("Extend equipment with virtual devices");
    public readonly TranslationInfo GenerateDalvatoDeviceTemplates = I("Generate Dalvato device templates");
    public readonly TranslationInfo InitializeAlarmCommandCoupleAllowList = I("Initialize alarm command couple allow list");
    public readonly TranslationInfo InitializeAlarmTemplates = I("Initialize alarm templates");
    public readonly TranslationInfo InitializeAlgorithmManager = I("Initialize algorithm manager");
    public readonly TranslationInfo InitializeDataAcquisitionModule = I("Initialize Data Acquisition Module");
    public readonly TranslationInfo InitializeDataTransfer = I("Initialize Data Transfer service");
    public readonly TranslationInfo InitializeFerryman = I("Initialize converter of old site configuration");
    public readonly TranslationInfo InitializeLeanRuntime = I("Initialize runtime");
    public readonly TranslationInfo InitializeLeanSupervisor = I("Initialize supervisor");
    public readonly TranslationInfo InitializeLeanTemplateLibrary = I("Initialize device template library");
    public readonly TranslationInfo InitializePdfWriterLibrary = I("Initialize PDF writer library");
    public readonly TranslationInfo InitializeRoutingFacade = I("Initialize routing facade");
    public readonly TranslationInfo InitializeSerialPortSet = I("Initialize serial port set");
    public readonly TranslationInfo InitializeUserSessionManager = I("Initialize user session manager");
    public readonly TranslationInfo LoadAlarmsAndAlarmInstances = I("Load alarms and alarm instances");
    public readonly TranslationInfo LoadReportTemplates = I("Load report templates");
    public readonly TranslationInfo LoadSavedEquipment = I("Load saved equipment");
    public readonly TranslationInfo ModulesInitializationBegin = I("Modules initialization - Begin");
    public readonly TranslationInfo ModulesInitializationEnd = I("Modules initialization - End");
    /// <summary>
    /// Translate(culture, 12) gives "Register resources in Data Acquisition Module for 12 devices"
    /// when the translation keeps {count}.
    /// </summary>
    public readonly TranslationInfo RegisterResourcesInDataAcquisitionModuleForThisManyDevices = I("Register resources in Data Acquisition Module for {count} devices", "{count}");
    public readonly TranslationInfo RegisterThisManyDevicesInDataAcquisitionModule = I("Register {count} devices in Data Acquisition Module", "{count}");
    public readonly TranslationInfo RestoreDataAcquisitionStatus = I("Restore data acquisition status");
    public readonly TranslationInfo RestorePendingAlarmNotifications = I("Restore pending alarm notification");
    public readonly TranslationInfo SetupDeviceField = I("Setup device field");
    public readonly TranslationInfo StartDataSamplingMonitor = I("Start data sampling monitor");
    public readonly TranslationInfo StartLeanRuntime = I("Start runtime");
    public readonly TranslationInfo StartLeanRuntimeTasks = I("Start runtime tasks");
    public readonly TranslationInfo StartLeanSupervisor = I("Start supervisor");
    public readonly TranslationInfo StartLeanSupervisorTasks = I("Start supervisor tasks");
    public readonly TranslationInfo StartMemoryUsageTracing = I("Start memory usage tracing");
    public readonly TranslationInfo StartModbusTcpListener = I("Start ModbusTCP listener");
    public readonly TranslationInfo StartPersistenceManager = I("Start persistence manager");
    public readonly TranslationInfo StartSqlServiceMonitor = I("Start SQL service monitor");
    public readonly TranslationInfo StartSystemTaskScheduler = I("Start system task scheduler");
    public readonly TranslationInfo StartThreadPoolTracing = I("Start thread pool tracing");
    public readonly TranslationInfo SupervisorInstantiationBegin = I("Supervisor instantiation - Begin");
    public readonly TranslationInfo SupervisorInstantiationEnd = I("Supervisor instantiation - End");
    public readonly TranslationInfo SupervisorIsReady = I("Supervisor is ready");
    public readonly TranslationInfo UpdateLogicalAlarmProducer = I("Update logical alarm producers");

  }

  /// <summary>
  /// Pairs a namespaced dictionary entry with the placeholders its text contains; substitution is
  /// plain string replacement after lookup.
  /// </summary>
  public class TranslationInfo {

    private readonly string[] _argumentKeys;
    private string _rawMessage;

    /// <summary>
    /// The @ prefix lets the C# keyword namespace be used as a parameter name. The namespace and
    /// key together form the TranslationEntry that Translate looks up.
    /// </summary>
    public TranslationInfo(string @namespace, string key, params string[] argumentKeys) {
      Entry = new TranslationEntry(@namespace, key);
      // Debug and RawMessage both start as the key, so both have a value even if nothing else is
      // set.
      Debug = key;
      RawMessage = key;
      // The array is stored as given. Through I(), the expanded params call creates a new array
      // for each message.
      _argumentKeys = argumentKeys;
    }

    /// <summary>
    /// Debug differs from the key only where SetDebug has been called, as on
    /// DeviceDoesNotContainRequestedResourceIdentifier.
    /// </summary>
    public string Debug { get; set; }

    /// <summary>
    /// Replacing Entry changes which text Translate looks up, but the stored argument keys stay the
    /// same.
    /// </summary>
    public TranslationEntry Entry { get; set; }

    public string RawMessage {
      // Falls back to the entry's untranslated text only after RawMessage has been set to null;
      // the constructor always sets it to the key.
      get => _rawMessage ?? ComputeRawMessage();
      // Assigning null here is the only way the getter reaches ComputeRawMessage and falls back to
      // the entry's untranslated text.
      set => _rawMessage = value;
    }

    /// <summary>
    /// Returns this so the call can be chained in a field initialiser.
    /// </summary>
    public TranslationInfo SetDebug(string debugMessage) {
      // This changes only the diagnostic text; the key used for lookup and substitution stays the
      // same.
      Debug = debugMessage;
      return this;
    }

    /// <summary>
    /// Translate(culture.Name) binds to the string overload with an empty params array, so count is
    /// 0 and the looked-up text comes back unchanged.
    /// </summary>
    public string Translate(CultureInfo culture) => Translate(culture.Name);

    /// <summary>
    /// This overload only turns the culture into its name. culture must not be null, because its
    /// Name is read straight away.
    /// </summary>
    public string Translate(CultureInfo culture, params object[] arguments) => Translate(culture.Name, arguments);

    public string Translate(string cultureName, params object[] arguments) {
      // When no placeholders were given, params yields an empty array, not null. The null branch
      // is reached only when null is passed explicitly.
      var ukLength = _argumentKeys?.Length ?? 0;
      // Substitution works on whatever text the entry returns for the culture name, so it applies
      // to translated text, not to the English key.
      var result = Entry.Translate(cultureName);
      // With no stored key list there is nothing to match, so the text is returned without
      // touching arguments.
      if (_argumentKeys == null) return result;
      // Matching is positional. Extra arguments are ignored, and placeholders with no argument
      // remain in the text. For example, two keys and one argument replace only the first key.
      int count = Math.Min(arguments.Length, ukLength);
      for (int i = 0; i < count; ++i)
        result = result.Replace(_argumentKeys[i], arguments[i]?.ToString());
      return result;
    }

    /// <summary>
    /// Keys are matched by name and need not be among the declared argument keys, for example
    /// ("{count}", 3). A null value interpolates to an empty string. Order matters only if one
    /// replaced value contains a later key.
    /// </summary>
    public string Translate(CultureInfo culture, params (string key, object value)[] arguments) {
      // Unlike the positional overloads, this one never reads _argumentKeys. Any substring can be
      // replaced, including text that is not a declared placeholder.
      var result = Entry.Translate(culture.Name);
      // A key that does not occur in the translated text leaves the result unchanged. Numbers are
      // formatted through interpolation using the thread's current culture.
      foreach (var (key, value) in arguments)
        result = result.Replace(key, $"{value}");
      return result;
    }

    /// <summary>
    /// With [Conditional("DEBUG")], calls to this method are removed when DEBUG is not defined, so
    /// release builds never break into the debugger.
    /// </summary>
    [Conditional("DEBUG")]
    private void CheckArgumentListLength(int expected, int passed) {
      if (expected == passed) return;
      Debugger.Break();
    }

    [Conditional("DEBUG")]
    private void CheckKey(string key) {
      if (_argumentKeys == null) return;
      if (_argumentKeys.Contains(key)) return;
      Debugger.Break();
    }

    /// <summary>
    /// Used only while no raw message is stored.
    /// </summary>
    private string ComputeRawMessage() {
      // The value is read from Entry each time the getter runs, so it follows any later change to
      // Entry.
      return Entry.Untranslated;
    }

  }

}
