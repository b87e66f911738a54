using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Alarms.Timeframes;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Business.Offline;
using Dalvato.Go.Business.ScheduledActions.Actions;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Constants;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Presentation.Web.NetworkGrid;
using Dalvato.Go.Presentation.Web.UC;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Presentation.Web.Settings
{
    /// <summary>
    /// This web page tries to setup network composition offline, thus without being connected to a range of physical
    /// devices.
    /// 
    /// This method is very peculiar: it basically does two completely different operations in the set.
    /// 
    /// First, it "de-configures" whatever is in the network. This is accomplished by removing all physical interfaces
    /// from the CompactSite, and raising the reconfiguration events. By removing the physical interfaces, all subjects
    /// depending upon those subjects disappear, as they're cascade-removed by internal logics.
    /// At this point, the corresponding DeviceConfiguration and ResourceConfiguration objects are cascade-removed, and
    /// the reconfiguration process sufficiently captures this topology change, and pulls various information from the
    /// definitions of the site at runtime.
    /// 
    /// Alarm categories are also cascade-removed, so they're cleaned alongside their definition of "where to capture an
    /// alarm". When the entire network is cleaned, the non-removable, protected alarm category is re-built from scratch,
    /// which will usually define them from the settings of the device being deconfigured. From there on, the
    /// de-configuration can set up whichever network topology is desired, including the exact same one that is already
    /// there.
    /// 
    /// The second operations is an actual network scan. This is the same operation that the Discovery>Scan page does to
    /// find devices on the besic scan addresses. Once the network has been de-configured, it proceeds to re-configure
    /// it after an actual scan: resource, configuration of the temporary installers, and so on.
    /// </summary>
    public class Networks_Offline_DiscoverStart : WebPage
    {
        protected System.Web.UI.WebControls.Content Script1;
        protected System.Web.UI.WebControls.Content Content2;
        protected System.Web.UI.WebControls.Content Content1;
        protected System.Web.UI.WebControls.Label LabelWaitMessage;
        protected System.Web.UI.WebControls.LinkButton LinkButtonCancel;
        protected System.Web.UI.WebControls.Content Content3;
        protected System.Web.UI.WebControls.Literal LiteralJsStartupData;
        protected GeneralMessage GeneralMessage1;
        protected System.Web.UI.WebControls.Content Content5;
        protected PageTitle PageTitle1;

        private static readonly System.Web.Script.Serialization.JavaScriptSerializer JsSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();

        /// <summary>
        /// Goes through the start up procedure and then calls the continue procedure on a background thread.
        /// </summary>
        /// <param name="offlineSite"></param>
        private void startScan_thenScanContinuesOnDifferentThread(OfflineSite offlineSite)
        {
            T(@"[StartScan] All current physical interfaces will be removed, collecting physical interfaces to remove...");
            //// Find all interfaces and remove them
            //// We need to collect the coordinates of physical interfaces to remove.
            //// Cannot enumerate on the Interface collection and meanwhile remove items found. 
            var interfacesCoordinatesToRemove = new List<InterfaceCoordinates>();
            var physicalInterfacesToRemove = TheSupervisor.Instance.CurrentSite.Interfaces.OfType<PhysicalInterface>();
            foreach (var physicalInterfaceToRemove in physicalInterfacesToRemove)
            {
                T(string.Format("{0} Interface marked for removal: {1} {2}.", "[StartScan]", physicalInterfaceToRemove.Coordinates, physicalInterfaceToRemove.Name));
                interfacesCoordinatesToRemove.Add(physicalInterfaceToRemove.Coordinates);
            }
            T(@"[StartScan] All current physical interfaces will be removed, removing them...");
            CompactSite physicalSiteToErase = TheSupervisor.Instance.SiteEditingBegin();
            foreach (var interfaceCoordinates in interfacesCoordinatesToRemove)
            {
                T(string.Format("{0} Removing interface of coordinates: {1}", "[StartScan]", interfaceCoordinates));
                CompactInterface physicalInterfaceToDelete = physicalSiteToErase[interfaceCoordinates];
                // The algorithms interface is kept even though it is a PhysicalInterface, so
                // scheduled actions and resources tied to it survive the wipe. Its coordinates are
                // still collected above; they are only skipped here.
                if (physicalInterfaceToDelete.Id == (int)GenericSettings.AlgorithmsInterfaceIdentifier)
                {
                    T(string.Format("{0} Algorithms interface not removed at coordinates: {1}.", "[StartScan]", interfaceCoordinates));
                    continue;
                }
                physicalSiteToErase.Remove(physicalInterfaceToDelete);
            }
            // Removed interfaces are aligned before SiteEditingEnd commits the edit, so dependent
            // objects are cascade-removed as part of that same edit.
            TheSupervisor.Instance.AlignRemovedInterfaces();
            TheSupervisor.Instance.SiteEditingEnd(physicalSiteToErase);
            T(@"[StartScan] All physical interface have been removed.");

            //// Need to maintain a map of ids between offline interfaces and physical interfaces
            var offlineInterfaceIdAndPhysicalInterfaceIdDictionary = new Dictionary<int, int>();

            //// Recreate interfaces from those defined in scan
            T(@"[StartScan] Creating new physical interfaces according to interfaces defined in offline network.");
            // This is a second, separate edit session. The new interfaces are added to a site that
            // no longer holds the old ones, so the ids and coordinates they receive do not collide
            // with the removed ones.
            var physicalSiteToErase2 = TheSupervisor.Instance.SiteEditingBegin();
            foreach (var offlineInterface in offlineSite.Interfaces)
            {
                T(string.Format("{0} Inflating physical interface from offline interface {1}.", "[StartScan]",
                    offlineInterface.OfflineInterfaceId));
                var interfaceSettings = OfflineInterface.Inflate(offlineInterface);
                T(string.Format("{0} Physical interface inflated from offline interface {1}.", "[StartScan]",
                    offlineInterface.OfflineInterfaceId));

                T(string.Format("{0} Creating physical interface from offline interface {1}.", "[StartScan]",
                    offlineInterface.OfflineInterfaceId));
                var newCompactPhysicalInterface = physicalSiteToErase2.Add(interfaceSettings, offlineInterface.ScanAdapterProfile);
                T(string.Format("{0} Physical interface was added, the new phys interface ID is {1} with coordinates {2}.",
                    "[StartScan]", newCompactPhysicalInterface.Id, newCompactPhysicalInterface.Coordinates));
                // Dictionary.Add throws if two offline interfaces share an OfflineInterfaceId. The
                // map is the only link between offline and physical interfaces for the scan and
                // for the reconciliation that runs after it.
                offlineInterfaceIdAndPhysicalInterfaceIdDictionary.Add(offlineInterface.OfflineInterfaceId, newCompactPhysicalInterface.Id);
                T(string.Format("{0} Added mapping offline interface id is {1}, the new physical interface ID is {2}.",
                    "[StartScan]", offlineInterface.OfflineInterfaceId, newCompactPhysicalInterface.Id));
            }
            TheSupervisor.Instance.SiteEditingEnd(physicalSiteToErase2);
            T(@"[StartScan] Creation of physical interfaces completed.");

            //// Clean and recreate alarms
            EraseAndRecreateAllAlarmCategoriesFromOffline(offlineSite);

            //// Clean and recreate scheduled actions
            EraseAndRecreateAllScheduledActionsFromOffline(offlineSite);

            //// Set up to scan in the network as defined
            T(@"[StartScan] Collecting device addresses the scan must be performed onto...");
            // This must run after the interfaces are created, because each posted network id is
            // the new physical interface id taken from the map. Alarm categories and scheduled
            // actions are rebuilt before the scan starts, so they are already in place when
            // reconciliation runs.
            var scanInfo = GetScanInfoFromOfflineSite(offlineSite, offlineInterfaceIdAndPhysicalInterfaceIdDictionary);
            T(string.Format("{0} Number of device addresses collected for scan:{1}.", "[StartScan]", scanInfo.PostedNetworks.Count));

            //// We're ready to scan on an activity thread, so the progress activity can begin.
            var scanActivity = new Activity<NetworkGridSiteDTO>(@"Network discovery scan for applying offline networks",
                delegate
                {
                    return NetworkGridProvider.ScanSite
                             (
                                 scanInfo,
                                 this.CultureInfo
                             );
                });

            // This handler runs when the background activity ends. The request that started it may
            // already have finished by then, so state is passed back to the progress popup only
            // through the Session.
            scanActivity.ActivityTerminated += delegate(object sender, EventArgs<NetworkGridSiteDTO> e)
            {
                T(@"[StartScan] Scan activity terminated. Procedure will continue applying device configurations.");
                T(@"[StartScan] To match offline devices and newly created we need to use interface map, listed here for debug purpose:");
                foreach (var kv in offlineInterfaceIdAndPhysicalInterfaceIdDictionary)
                {
                    T(string.Format("{0} Offline interface {1} corresponds to physical interface {2}.", "[StartScan]", kv.Key, kv.Value));
                }
                ReconcileNetworkAfterScanActivityTerminated(sender, e, offlineInterfaceIdAndPhysicalInterfaceIdDictionary);
            };

            // Execute starts the background work. Page_Load continues and sends the progress popup
            // address, while reconciliation happens later in ActivityTerminated.
            scanActivity.Execute();
        }

        /// <summary>
        /// Erases current alarm configuration and re-builds eveyrthing back from offline.
        /// </summary>
        /// <param name="offlineSite"></param>
        private void EraseAndRecreateAllAlarmCategoriesFromOffline(OfflineSite offlineSite)
        {
            ////
            ////
            //// ALARM CATEGORIES
            ////
            ////

            //// Avoid erasing the reference alarm category, but be sure to find it using its definition !
            T("[AlarmCategories] Removing of physical alarm categories in progress...");

            // The ids are copied to a list first because categories are removed from the same
            // collection inside the loop.
            var rawAlarmCategoryIdList = TheSupervisor.Instance.AlarmCategories.Select(x => x.PersistenceState.Id).ToList();
            foreach (var id in rawAlarmCategoryIdList)
            {
                // Each alarm category can be removed, except the reference one
                AlarmCategory existingAlarmCategory = TheSupervisor.Instance.AlarmCategories.GetByPersistenceId(id);
                // The category IsSafeToDelete rejects, the last plant level one, stays in place.
                // The offline categories are then added alongside it, so it can appear next to an
                // offline category with the same meaning.
                if (!TheSupervisor.Instance.AlarmCategories.IsSafeToDelete(existingAlarmCategory))
                {
                    T("[AlarmCategories] Warning: Can't remove or edit the last plant level alarm category (" + existingAlarmCategory.Name + ").");
                    continue;
                }

                //// Remove the category so it can be recreated with its settings from the scanned site
                T("[AlarmCategories] Removing physical alarm category: " + existingAlarmCategory.Name + ".");
                ((SynchronizedList<AlarmCategory>)TheSupervisor.Instance.AlarmCategories).Remove(existingAlarmCategory);
                T("[AlarmCategories] Successfully removed physical alarm category: " + existingAlarmCategory.Name + ".");
            }
            T("[AlarmCategories] Physical alarm categories successfully removed.");


            //// Rebuild alarm categories from offline site scanned site
            T("[AlarmCategories] Creation of alarm categories in progress...");
            foreach (OfflineAlarmCategory offlineAlarmCategory in offlineSite.AlarmCategories)
            {
                T(string.Format("{0} Creation of alarm category in progress. Adding category ID = {1}, name = {2}.", "[AlarmCategories]", offlineAlarmCategory.OfflineAlarmCategoryId, offlineAlarmCategory.Name));
                // Resource and device ids are joined into comma separated strings, for example
                // 4,7,9. The same strings feed both the Post fields and the filter XML builders,
                // so the two stay consistent.
                var aListOfAlarmResourceIdsForTheSelectedAlarmCategoryAsCommaSeperatedValues = string.Join(",", offlineAlarmCategory.AlarmResourceIdList.ToArray());
                var aListOfDeviceIdsForTheSelectedAlarmCategoryAsCommaSeperatedValues = string.Join(",", offlineAlarmCategory.DeviceIdList.ToArray());

                // Id -1 makes Alarms_Categories.Save treat the category as new.
                var dtoAlarmCategory = new Alarms_Categories.AlarmCategoryDTO
                {
                    Id = -1,
                    Name = offlineAlarmCategory.Name,
                    Enabled = offlineAlarmCategory.IsEnabled,
                    Escalate = offlineAlarmCategory.Escalate,
                    AppliesToAllDevices = offlineAlarmCategory.AppliesToAllDevices,
                    AppliesToAllAlarms = offlineAlarmCategory.AppliesToAllAlarms,

                    PostSelectedAlarmIds = aListOfAlarmResourceIdsForTheSelectedAlarmCategoryAsCommaSeperatedValues,
                    PostSelectedDeviceIds = aListOfDeviceIdsForTheSelectedAlarmCategoryAsCommaSeperatedValues,
                    Level = offlineAlarmCategory.LevelNumeric,
                    AlarmFilter = Alarms_Categories.GetAlarmsFilterXml(aListOfAlarmResourceIdsForTheSelectedAlarmCategoryAsCommaSeperatedValues),
                    DeviceFilter = Alarms_Categories.GetDeviceFilterXml(aListOfDeviceIdsForTheSelectedAlarmCategoryAsCommaSeperatedValues)
                };

                T("[AlarmCategories] Creation of alarm category in progress. Adding ACTIONS to category " + offlineAlarmCategory.Name + ".");
                //// Step 1/2: filling actions
                foreach (var actionToAddToAlarmCategory in offlineAlarmCategory.OfflineActionNameList)
                {
                    // Actions are matched by name, ignoring case, and a null name counts as empty.
                    // The first match wins when names repeat. A name with no match is traced and
                    // skipped, and the category is still saved.
                    AbstractBusinessAction action = ActionProvider.Actions.FirstOrDefault(x => (x.Name ?? "").Equals(actionToAddToAlarmCategory ?? "", StringComparison.InvariantCultureIgnoreCase));
                    if (action != null)
                    {
                        T(string.Format("{0} Associating an action to alarm category. Action ID = {1}, name = {2}.", "[AlarmCategories]", action.PersistenceState.Id, action.Name));
                        dtoAlarmCategory.Actions.Add(action.PersistenceState.Id);
                    }
                    else
                    {
                        T("[AlarmCategories] Warning: could not add action to alarm category, because of missing action named " + actionToAddToAlarmCategory + ".");
                    }
                }

                T("[AlarmCategories] Creation of alarm category in progress. Adding TIME FRAMES to category " + offlineAlarmCategory.Name + ".");
                // Step 2/2: filling time frames
                foreach (var timeFrameToAddToAlarmCategory in offlineAlarmCategory.OfflineTimeframeNameList)
                {
                    // Time frames follow the same rule as actions: matched by name ignoring case,
                    // first match wins, and missing names are skipped.
                    AbstractTimeframe timeFrame = TheSupervisor.Instance.Timeframes.FirstOrDefault(x => (x.Name ?? "").Equals(timeFrameToAddToAlarmCategory ?? "", StringComparison.InvariantCultureIgnoreCase));
                    if (timeFrame != null)
                    {
                        T(string.Format("{0} Associating a time frame to alarm category. Time Frame ID = {1}, name = {2}.", "[AlarmCategories]", ((PersistenceState<int>)timeFrame.PersistenceState).Id, timeFrame.Name));
                        dtoAlarmCategory.Timeframes.Add(((PersistenceState<int>)timeFrame.PersistenceState).Id);
                    }
                    else
                    {
                        T("[AlarmCategories] Warning: could not add time frame to alarm category, because of missing time frame named " + timeFrameToAddToAlarmCategory + ".");
                    }
                }

                Alarms_Categories.Save(dtoAlarmCategory, this);
            }
            T("[AlarmCategories] Creation of alarm categories completed.");
            //// END - rebuilding alarm categories from offline site
        }

        /// <summary>
        /// Erases the actual Scheduled Actions configuration in the supervisor and re-builds it from the offline definition
        /// </summary>
        /// <param name="offlineSite"></param>
        private void EraseAndRecreateAllScheduledActionsFromOffline(OfflineSite offlineSite)
        {
            ////
            ////
            //// SCHEDULED ACTIONS
            ////
            ////
            T("[ScheduledActions] Deletion of all scheduled actions in progress...");
            //// All scheduled actions are removed at once, including those executed on the algo devices.

            var rawScheduledActionList = ScheduledActions.Configuration.Actions.Select(x => x.Id).ToList();
            // Every scheduled action is removed by id in one call, including those on the
            // algorithms device, before the offline set is written.
            ScheduledActions.Remove(rawScheduledActionList);

            T(string.Format("{0} Deletion of all scheduled actions. Reloading configuration.", "[ScheduledActions]"));
            // Reloading here makes the in-memory configuration match the store after the delete,
            // so the count traced below is the count actually left.
            ScheduledActions.ReloadConfiguration();
            T(string.Format("{0} Scheduled actions configuration reloaded after deletion: now there are {1} scheduled actions.", "[ScheduledActions]", ScheduledActions.Configuration.Actions.Count));

            //// Create scheduled actions by recreating them
            T("[ScheduledActions] Re-creation of scheduled actions in progress...");

            //// Recreation goes to the persistent store: no supervisor knows about them. Done through reload.
            foreach (var offlineScheduledAction in offlineSite.ScheduledActions)
            {
                T("[ScheduledActions] Re-creation of scheduled action with name = " + offlineScheduledAction.ScheduledAction.ActionName + ".");

                var scheduledActionToSave = offlineScheduledAction.ScheduledAction;
                // This mutates the ScheduledAction object held by the offline site's entry,
                // setting its Id to -1.
                scheduledActionToSave.Id = -1; //// A new id makes the Save() method create the scheduled action

                //// Save the scheduled action to the persistent store 
                ScheduledActions.Save(scheduledActionToSave);
            }

            T("[ScheduledActions] Re-creation of scheduled actions: reloading from disk to realign in case of missed saving.");
            // Save writes to the store only, so this reload is what makes the recreated actions
            // visible to the supervisor.
            ScheduledActions.ReloadConfiguration();

            T("[ScheduledActions] Re-creation of scheduled actions ended.");
            //// END - rebuilding scheduled actions from offline site
        }

        private NetworkGridPostedSiteInfo GetScanInfoFromOfflineSite(OfflineSite offlineSite, Dictionary<int, int> offlineInterfaceIdAndPhysicalInterfaceIdDictionary)
        {
            var scanInfo = new NetworkGridPostedSiteInfo();
            foreach (var offlineInterface in offlineSite.Interfaces)
            {
                var singlePostedNetwork = new NetworkGridPostedNetworkInfo
                {
                    Id = offlineInterfaceIdAndPhysicalInterfaceIdDictionary[offlineInterface.OfflineInterfaceId].ToString(),
                    FieldBus = offlineInterface.ScanAdapterProfile,
                    Selected = true
                };

                foreach (var offlineDevice in offlineInterface.Devices)
                {
                    // The offline low address goes into "family" and the offline family into
                    // "type", and the pair is built as (type, family), so each entry is (Family,
                    // LowAddress). For example Family 3 with LowAddress 12 is posted as (3, 12)
                    // and traced as "03:12".
                    var family = (short)offlineDevice.LowAddress;
                    var type = (short)offlineDevice.Family;
                    var deviceCoordinates = new Pair<short, short>(type, family);
                    singlePostedNetwork.FamilyAddressPairs.Add(deviceCoordinates);
                    var formattedCoordinates = string.Format("{0:00}:{1:00}", type, family);
                    T("[ScanInfo] New scan info entry: " 
                        + string.Format("interface ID (offline/physical)=({0}/{1}), ", offlineInterface.OfflineInterfaceId, singlePostedNetwork.Id) 
                        + string.Format("{0}, ", offlineInterface.ScanAdapterProfile) 
                        + "device = " + formattedCoordinates + ".");
                }

                // Every interface is posted as selected, including one whose device list is empty.
                scanInfo.PostedNetworks.Add(singlePostedNetwork); //// Family-type pair = device address
            }
            return scanInfo;
        }

        protected void ilbClose_Click(object sender, EventArgs e)
        {
        }

        protected override void SetImages() { }

        protected override void SetLabels() {}

        protected override void SetTitle() {}

        protected void Page_Load(object sender, EventArgs e)
        {
            // Set texts
            SetLabels();

            // View state is off because each step of this page is driven by a fresh postback with
            // the startup script, and no control state needs to survive.
            base.EnableViewState = false;

            try
            {
                // The first GET only shows the in-progress popup and writes a null redirect. The
                // real work starts on the postback the client script triggers, so the user sees
                // progress instead of a stalled request.
                if (!IsPostBack)
                {
                    //// First action: we need to show a popup that shows the ongoing actions, so that the code can 
                    //// be deadlocked for some time while the scan is performed, without having for the user in front of
                    //// a state dialog forever.

                    T("First popup shown for start scan.");
                    GeneralMessage1.Text = Translate(229) + "...";
                    GeneralMessage1.Type = GeneralMessageType.InProgress;
                    SetJsStartupData(null);
                    return;
                }

                T("First popup shown was posted back and offline scan is about to start");

                //// That the scan must take place is signalled through the session.
                //// The code responsible for spotting this flag and proceeding to the first phase of offline network definition
                //// is the Networks_Offline_DiscoverProgress.aspx popup itself, precisely because it should be able to continue
                //// triggering scanning actions even when this codepath is over altough still processing on a different thread.
                T("Session flag 'scan in progress' is set to true.");
                // The flag is set before any work starts, so the progress popup sees a scan in
                // progress even if the code below fails. It is cleared only in
                // ReconcileNetworkAfterScanActivityTerminated.
                Session["ScanInProgressOfflineNetwork"] = true;
                
                OfflineSite clonedOfflineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);

                //// Remove interfaces which left with no devices
                var interfaceIdsWithNoDevices = clonedOfflineSite.Interfaces.Where(x => !x.Devices.Any()).Select(x => x.OfflineInterfaceId).ToList();
                foreach (var offlineInterfaceId in interfaceIdsWithNoDevices)
                {
                    T(string.Format("Removing interfaces with no device. Interface index to remove: {0}.", offlineInterfaceId));
                    OfflineNetworksManager.Instance.DeleteInterface(clonedOfflineSite.OfflineSiteIndex, offlineInterfaceId);
                }
                
                // The site is re-read because DeleteInterface changes the stored offline site, and
                // the copy read before the deletions is stale.
                clonedOfflineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);
                T("The offline scan will be performed using offline site: " + clonedOfflineSite.OfflineSiteName + ".");
                startScan_thenScanContinuesOnDifferentThread(clonedOfflineSite);

                //// We need to setup another popup to wait for the next AJAX request to arrive, and show the real progress in it.
                SetJsStartupData("/Settings/Networks_Offline_DiscoverProgress.aspx");
            }
            catch (Exception ex)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Critical, TraceScopes.OfflineDiscovery), "Error in Page_Load", ex);
                GeneralMessage1.Text = ex.Message;
            }
        }

        protected internal override void OnInit(EventArgs e)
        {
            // The general menu is hidden before base.OnInit, so the popup page renders without
            // navigation.
            Master.Controls[@"MenuGeneralArea"].Visible = false;
            base.OnInit(e);
        }

        private void SetJsStartupData(string popupToRedirectAfterLoad)
        {
            var startupDataObject = new
            {
                popupToRedirect = popupToRedirectAfterLoad
            };

            var serializedData = JsSerializer.Serialize(startupDataObject);
            // The serializer produces a JSON object. A null target is sent as
            // popupToRedirect:null, which leaves the client on the first popup.
            LiteralJsStartupData.Text = "<script> var startUpData = " + serializedData + ";</script>";
        }

        private void ReconcileNetworkAfterScanActivityTerminated(object sender, 
                                                                                  
            EventArgs<NetworkGridSiteDTO> e, Dictionary<int,int> offlineInterfaceIdAndPhysicalInterfaceIdDictionary)
        {
            NetworkGridSiteDTO scannedSite = e.Value;

            // On a null result the flag is cleared and the result slots are emptied, so the
            // progress popup stops waiting and has no stale scanned site to show.
            if (e.Value == null)
            {
                Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Critical, TraceScopes.OfflineDiscovery), "[Reconcile Network] Offline scan returned a null result value, this is weird.");
                Session[@"ScanInProgressOfflineNetwork"] = false;
                Session[@"ScannedSiteOfflineWithApplicationInfo"] = null;
                Session.Remove("ScannedSite");
                return;
            }

            // The scanned site is saved before reconciliation, so reconciliation edits the site
            // the scan found.
            NetworkGridProvider.SaveOfflineScannedSite(scannedSite);

            T("[Reconcile Network] Offline scanned site saved. Reconciliation in progress...");

            var resultingSiteAfterApplyingOfflineNetworks = ApplyOfflineNetworkToCurrentSiteAndGetComparisonResult(
                offlineInterfaceIdAndPhysicalInterfaceIdDictionary);

            T("[Reconcile Network] Offline scanned site saved and reconciled.");

            T("[Reconcile Network] Re-creation of automatic profiles...");
            // Automatic profiles are recreated after reconciliation, so they reflect the final
            // device and resource online states.
            TheSupervisor.Instance.ReCreateAutomaticProfiles();
            T("[Reconcile Network] Re-creation of automatic profiles completed. ");

            Session[@"ScanInProgressOfflineNetwork"] = false;
            // The flag is cleared and the result stored last, after reconciliation and profile
            // recreation are done.
            Session[@"ScannedSiteOfflineWithApplicationInfo"] = resultingSiteAfterApplyingOfflineNetworks;
        }

        private OfflineSite ApplyOfflineNetworkToCurrentSiteAndGetComparisonResult(Dictionary<int, int> offlineInterfaceIdAndPhysicalInterfaceIdDictionary)
        {
            var networksManager = OfflineNetworksManager.Instance;
            var offlineSite = Networks_Offline.GetCurrentOfflineSiteFromSession(SessionHelper);

            var binSerializer = new OfflineSiteSerializer();
            // Reconciliation writes markers such as not-found flags and cleared or removed
            // resources into the offline site. It works on a serialized clone, so the stored
            // offline site is not changed, and the clone is what gets returned.
            var clonedOfflineSitesFallback = binSerializer.CloneOfflineSiteUsingSerialization(offlineSite);

            CompactSite physicalSiteScanned = TheSupervisor.Instance.SiteEditingBegin();
            // First pass: names, thresholds and online states, committed by SiteEditingEnd.
            ApplyOfflineSiteToCurrentSite(physicalSiteScanned, clonedOfflineSitesFallback,
                                          offlineInterfaceIdAndPhysicalInterfaceIdDictionary, false);
            TheSupervisor.Instance.SiteEditingEnd(physicalSiteScanned);
            T("Site after reconciliation saved.");
            // Second pass on the same CompactSite after SiteEditingEnd, touching user defined
            // alarms only. No SiteEditingEnd follows it. This pass must run after the first,
            // because the first sets IsOnline false on every resource not brought online, which
            // includes user defined alarms missing from the scan result.
            ApplyOfflineSiteToCurrentSite(physicalSiteScanned, clonedOfflineSitesFallback,
                                          offlineInterfaceIdAndPhysicalInterfaceIdDictionary, true);
            TheSupervisor.Instance.UpdateUserDefinedSiteInformation(null);

            return clonedOfflineSitesFallback;
        }

        private CompactSite ApplyOfflineSiteToCurrentSite(
            CompactSite physicalSiteScanned, OfflineSite offlineSiteClonedToBeUpdatedWithReconciliationInfo, 
            Dictionary<int, int> offlineInterfaceIdAndPhysicalInterfaceIdDictionary, bool applyUserDefinedAlarmsStep)
        {
            T("[ApplySite] Site editing begin for reconciliation...");
            foreach (var offlineInterface in offlineSiteClonedToBeUpdatedWithReconciliationInfo.Interfaces)
            {
                // This throws if the clone holds an interface that was not mapped when the scan
                // started, for example if the offline site changed in session meanwhile.
                var physicalInterfaceId = offlineInterfaceIdAndPhysicalInterfaceIdDictionary[offlineInterface.OfflineInterfaceId];
                InterfaceCoordinates interfaceCoords = NetworkGridProvider.ConvertToInterfaceCoordinates(physicalInterfaceId.ToString());
                T(string.Format("{0} Reconciliation of offline interface ID {1} which corresponds to physical interface "
                                +"ID {2} and coordinates {3}.", "[ApplySite]", offlineInterface.OfflineInterfaceId, 
                                physicalInterfaceId, interfaceCoords));
                var selectedInterface = physicalSiteScanned[interfaceCoords];
                // A mapped interface missing from the scanned site is traced and skipped, and its
                // offline devices keep their state unchanged.
                if (selectedInterface == null)
                {
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Critical, TraceScopes.OfflineDiscovery), "[ApplySite] Physical interface was not found, this is weird.");
                    continue;
                }
                T("[ApplySite] Physical interface to update found. Proceeding with device reconciliation...");

                foreach (var reconciledDevice in offlineInterface.Devices)
                {
                    if (!applyUserDefinedAlarmsStep)
                    {
                        ReconciliationUsingOfflineDevice(reconciledDevice, selectedInterface.Devices);
                    }
                    else
                    {
                        ReconciliationUsingOfflineDeviceForUserDefinedAlarmsOnly(reconciledDevice, selectedInterface.Devices);
                    }
                }
            }

            T("[ApplySite] Site editing end for reconciliation. Site Saving...");

            return physicalSiteScanned;
        }

        /// <summary>
        /// Reconciles each resource in the offline site into each corresponding device in the new site.
        /// </summary>
        /// <param name="offlineDeviceClonedToBeUpdatedWithReconciliationInfo"></param>
        /// <param name="physicalDevicesList"></param>
        private void ReconciliationUsingOfflineDevice(OfflineDevice offlineDeviceClonedToBeUpdatedWithReconciliationInfo,
            ReadOnlyList<CompactDevice> physicalDevicesList)
        {
            var offlineDevice = offlineDeviceClonedToBeUpdatedWithReconciliationInfo;

            T(string.Format("{0} Offline device to reconcile is {1} at {2}.", "[ReconcileDevice]", offlineDevice.ModelName, 
                offlineDevice.Coordinates));
            // Devices are matched by (Family, LowAddress) within the same interface only, and the
            // first match wins.
            var physicalDevice = physicalDevicesList.FirstOrDefault(x => x.Id.LowAddress == offlineDevice.LowAddress 
                && x.Id.Family == offlineDevice.Family);

            if (physicalDevice == null)
            {
                T(string.Format("{0} Corresponding physical device to reconcile was not "+
                    "found at address {1:00}:{2:00}.", "[ReconcileDevice]", 
                    offlineDevice.Family, offlineDevice.LowAddress));
                //// The offline device is marked as not found and its resources are cleared.
                offlineDevice.NotFoundInLastOfflineScan = true;
                // An unmatched device loses all its offline resources in the returned clone, so
                // the result shows it as found empty.
                offlineDevice.Resources.Clear();
                return;
            }

            T(string.Format("{0} Corresponding physical device to reconcile is {1} at  {2}.", "[ReconcileDevice]", physicalDevice.ModelName, 
                physicalDevice.Coordinates));
            if (physicalDevice.ModelName != offlineDevice.ModelName)
            {
                // The model is shown as "old -> new", for example "A10 -> A12". The device is
                // still reconciled even though the models differ.
                offlineDevice.ModelName = offlineDevice.ModelName + " -> " + physicalDevice.ModelName;

                T(string.Format("{0} Model names at coordinates: {1} are different ({2}/{3}).", "[ReconcileDevice]", 
                    physicalDevice.Coordinates, physicalDevice.ModelName, offlineDevice.ModelName));
            }
            
            physicalDevice.UserDefined.LongName = offlineDevice.UserDefinedLongName;
            physicalDevice.UserDefined.ShortName = offlineDevice.UserDefinedShortName;

            // The device online state is copied first, and may be overridden below if no resource
            // ends up online.
            physicalDevice.IsOnline = offlineDevice.IsOnline;
            T(string.Format("{0} Model at coordinates: {1} matching and bringing online" 
                            +" resources...", "[ReconcileDevice]", physicalDevice.Coordinates));
            var resourcesBroughtOnline = new List<ResourceId>();
            var resourcesMarkedAsOnlineButNotScanned = new List<OfflineResource>();
            foreach (var offlineResource in offlineDevice.Resources)
            {
                ResourceId resourceIdIfBroughtOnline;
                bool thisResourceMustBeRemovedFromSiteReconciliationInfo;
                ReconciliationUsingOfflineResource(offlineResource, physicalDevice.Resources,
                    out resourceIdIfBroughtOnline, out thisResourceMustBeRemovedFromSiteReconciliationInfo);

                if (resourceIdIfBroughtOnline != null)
                    resourcesBroughtOnline.Add(resourceIdIfBroughtOnline);

                if (thisResourceMustBeRemovedFromSiteReconciliationInfo)
                {
                    resourcesMarkedAsOnlineButNotScanned.Add(offlineResource);
                }
            }

            // The resources are removed after the loop because removing from
            // offlineDevice.Resources while iterating over it would break the enumeration.
            foreach (var resourceToBeRemoved in resourcesMarkedAsOnlineButNotScanned)
            {
                offlineDevice.Resources.Remove(resourceToBeRemoved);
            }

            T(string.Format("{0} Model at coordinates: {1}. " + "Matched and brought online {2} of the {3} offline-configured resources.",
                "[ReconcileDevice]", physicalDevice.Coordinates, resourcesBroughtOnline.Count(),
                offlineDevice.Resources.Count()));

            T(string.Format("{0} Model at coordinates: {1}. " + "Didn't match {2} of the {3} offline-configured resources.",
                "[ReconcileDevice]", physicalDevice.Coordinates,
                offlineDevice.Resources.Count(x => x.MarkedOnlineByUserButNotFoundInLastOfflineScan),
                offlineDevice.Resources.Count()));

            foreach (var physicalResource in physicalDevice.Resources)
            {
                // The no-link and device-changed resources are always forced online. They also
                // count toward the all-offline check below, so a device that has either of them is
                // never turned offline by that check.
                if(physicalResource.Id == CompactResource.NoLinkResourceId || physicalResource.Id == CompactResource.DeviceChangedResourceId)
                {
                    //// Force online status to Available, the convention is that these two resources have to be online.
                    physicalResource.IsOnline = true;
                    continue;
                }

                // Any physical resource not brought online from the offline definition goes
                // offline, including resources the offline site never described.
                if (!resourcesBroughtOnline.Contains(physicalResource.Id))
                {
                    physicalResource.IsOnline = false;
                }
            }

            //// An extra step: if all resources are offline, then the device is marked as offline
            if (physicalDevice.Resources.All(x => !x.IsOnline))
            {
                T(string.Format("{0} No resource of the device at {1} has been marked as online; therefore, " + "the device itself is marked as offline.", "[ReconcileDevice]", physicalDevice.Coordinates));
                physicalDevice.IsOnline = false;
            }
        }

        private void ReconciliationUsingOfflineDeviceForUserDefinedAlarmsOnly(OfflineDevice reconciledDevice,
            ReadOnlyList<CompactDevice> physicalDevicesList)
        {
            //// Meant to bring user defined alarms online again

            var offlineDevice = reconciledDevice;
            T(string.Format("{0} Offline device to reconcile is {1} {2}", "[ReconcileDevice] [UserDefinedAlarms]", offlineDevice.ModelName, offlineDevice.Coordinates));
            var physicalDevice = physicalDevicesList.FirstOrDefault(x => x.Id.LowAddress == offlineDevice.LowAddress
                && x.Id.Family == offlineDevice.Family);

            if (physicalDevice == null)
            {
                T(string.Format("{0} Corresponding physical device to reconcile was not " + "found at address {1:00}:{2:00}.", "[ReconcileDevice] [UserDefinedAlarms]", offlineDevice.Family, offlineDevice.LowAddress));
                return;
            }

            T(string.Format("{0} Corresponding physical device to reconcile is {1} at {2}.", "[ReconcileDevice] [UserDefinedAlarms]", physicalDevice.ModelName, physicalDevice.Coordinates));

            //// Make sur the user defined alarms go online
            var offlineDeviceUserDefinedAlarms = offlineDevice.Resources.Where(x => x.IsUserDefinedAlarm);
            foreach (var offlineUDAlarmResource in offlineDeviceUserDefinedAlarms)
            {
                var physicalUDAlarmResource = physicalDevice.Resources.FirstOrDefault(x => x.Id == offlineUDAlarmResource.Coordinates.ResourceId);
                // Alarms still missing from the physical device are skipped. The first pass
                // already left them in the offline clone.
                if (physicalUDAlarmResource == null) continue;

                var offlineResourceUserDefined = offlineUDAlarmResource.UserDefinedValues;
                physicalUDAlarmResource.UserDefined.LongName = offlineResourceUserDefined.LongName;
                physicalUDAlarmResource.UserDefined.ShortName = offlineResourceUserDefined.ShortName;
                physicalUDAlarmResource.UserDefined.AlarmDelay = offlineResourceUserDefined.AlarmDelay;
                physicalUDAlarmResource.UserDefined.Color = offlineResourceUserDefined.Color;
                physicalUDAlarmResource.IsOnline = true;
            }
        }

        private void ReconciliationUsingOfflineResource(OfflineResource reconciledResource, ReadOnlyList<CompactResource> physicalResourcesList, 
            out ResourceId resourceIdIfBroughtOnline, out bool thisResourceMustBeRemovedFromSiteReconciliationInfo)
        {
            var offlineResource = reconciledResource;

            var physicalResource = physicalResourcesList.FirstOrDefault(x => x.Id == offlineResource.Coordinates.ResourceId);
            // A user defined alarm missing from the scan still reports its id as brought online
            // and is kept in the offline clone. Its id then matches no physical resource, so it
            // changes nothing here.
            if (physicalResource == null && offlineResource.IsUserDefinedAlarm)
            {
                //// all user defined alarms must be re-brought online. If, however, they don't exist, save their presence
                //// in the offline site so they can be re-brought later
                resourceIdIfBroughtOnline = offlineResource.Coordinates.ResourceId;
                thisResourceMustBeRemovedFromSiteReconciliationInfo = false;
                return;
            }

            if (physicalResource == null)
            {
                // A missing resource that the user had marked online is kept with a not-found
                // marker. One that was offline is dropped from the clone. In both cases it is
                // stored as offline.
                var wasOnline = offlineResource.UserDefinedValues.IsOnline;
                resourceIdIfBroughtOnline = null;
                thisResourceMustBeRemovedFromSiteReconciliationInfo = !wasOnline;
                offlineResource.MarkedOnlineByUserButNotFoundInLastOfflineScan = wasOnline;
                offlineResource.UserDefinedValues.IsOnline = false;
                return;
            }

            var offlineResourceUserDefined = offlineResource.UserDefinedValues;
            physicalResource.UserDefined.LongName = offlineResourceUserDefined.LongName;
            physicalResource.UserDefined.ShortName = offlineResourceUserDefined.ShortName;
            physicalResource.UserDefined.AlarmDelay = offlineResourceUserDefined.AlarmDelay;
            physicalResource.UserDefined.Color = offlineResourceUserDefined.Color;
            // The thresholds and the online flag are copied for every matched resource, not only
            // alarms.
            physicalResource.IsOnline = offlineResourceUserDefined.IsOnline;
            physicalResource.UserDefined.LowThreshold = offlineResourceUserDefined.UserDefinedAlarmThresholdLow;
            physicalResource.UserDefined.HighThreshold = offlineResourceUserDefined.UserDefinedAlarmThresholdHigh;


            if (offlineResourceUserDefined.IsOnline)
            {
                resourceIdIfBroughtOnline = offlineResource.Coordinates.ResourceId;
                thisResourceMustBeRemovedFromSiteReconciliationInfo = false;
            }
            else
            {
                resourceIdIfBroughtOnline = null;
                // A matched resource the user left offline is also removed from the offline clone,
                // although its names and thresholds were still copied onto the physical resource.
                thisResourceMustBeRemovedFromSiteReconciliationInfo = true;
            }
        }

        private void T(string message)
        {
            Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Info, TraceScopes.OfflineDiscovery), message);
        }
    }
}
