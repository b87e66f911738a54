/*
 * Keeps offline site configurations, one file per site in Paths.OfflineSiteFolder, and applies
 * edits to them. A single shared instance loads every site file into _offlineSiteList and creates
 * a default site when none loads. Most edit methods find a site by OfflineSiteIndex, change the
 * in-memory objects, and write the whole site with persistSite. persistSite rebuilds the
 * user-defined alarm resources and picks the index and file name; the method then reloads the full
 * list from disk so memory matches the files. Import, export and conversion of a physical site go
 * through OfflineSiteSerializer, and deleting an interface also rewrites the saved file to
 * renumber interface ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml.Linq;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;

using Dalvato.Go.BusinessObjects.Ids;

using Dalvato.Go.Trace ;
using Dalvato.Go.Business.ScheduledActions.Actions;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Logical;
using Dalvato.Go.BusinessObjects.Settings;

namespace Dalvato.Go.Business.Offline
{
    public class OfflineNetworksManager
    {
        const string TAG_OfflineNetworksManager = "OfflineNetworksManager";
        #region singleton instance
        private static OfflineNetworksManager instance = null;
        /// <summary>
        /// Guards the lazy creation in Instance so only one instance is built even when the first
        /// calls come from several threads. The constructor's folder scan, file reads and any
        /// default-site write run while this lock is held.
        /// </summary>
        private static readonly object padlock = new object();

        public static OfflineNetworksManager Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new OfflineNetworksManager();
                    }
                }
                return instance;
            }
        }
        #endregion

        /// <summary>
        /// Starts with an empty list and then loads every site file. Loading may create the folder
        /// and add the default site, so building an instance can write to disk.
        /// </summary>
        public OfflineNetworksManager()
        {
            _offlineSiteList = new List<OfflineSite>();
            reloadOrInitOfflineSitesFromPersistence();
        }



        /// <summary>
        /// Live in-memory copy of the saved sites. Edit methods change objects in this list and
        /// then replace the whole list by reloading, so references taken from it before an edit
        /// point to objects no longer held afterwards.
        /// </summary>
        private List<OfflineSite> _offlineSiteList;

        /// <summary>
        /// Returns the live list itself, not a copy; each reload swaps in a new list, so a caller
        /// holding the old one keeps stale objects.
        /// </summary>
        public List<OfflineSite> OfflineSiteList
        {
            get { return _offlineSiteList; }
        }

        /// <summary>
        /// Replaces the list with what is read from disk. When nothing loads, because the folder is
        /// empty or every file is rejected, a site named "OfflineSite" is added through
        /// AddOfflineSite, which writes it, reloads again and gives it a default serial interface.
        /// </summary>
        private void reloadOrInitOfflineSitesFromPersistence()
        {
            _offlineSiteList = getAllOfflineSitesFromPersistence();

            if (!_offlineSiteList.Any())
            {
                AddOfflineSite("OfflineSite");
            }
        }


        /// <summary>
        /// Writes one site to its own file and does not touch _offlineSiteList, so callers reload
        /// afterwards to see the assigned index and file name. With avoidOverwritesOfSameNameSite
        /// false, a listed site with the same name hands over its index, and the site is saved as
        /// that one. Otherwise the site gets a fresh index.
        /// </summary>
        private void persistSite(OfflineSite offlineSiteToSave, bool avoidOverwritesOfSameNameSite = false)
        {
            Tracer.Trace(TraceLevel.Debug, "OfflineNetworksManager Consolidating user defined alarms for offline site: " + offlineSiteToSave.OfflineSiteName);
            // Alarm resources are rebuilt from the current thresholds before every write, so the
            // stored ALM99901/ALM99902 resources follow the thresholds present at save time.
            consolidateUserDefinedAlarms(offlineSiteToSave);
            Tracer.Trace(TraceLevel.Debug, "OfflineNetworksManager Saving an offline site, name is: " + offlineSiteToSave.OfflineSiteName);

            // Names are compared exactly, case included, and the first listed match wins. A site
            // taken from the list matches itself here, which keeps its index when it is saved
            // again.
            OfflineSite sameNameSite = _offlineSiteList.FirstOrDefault(x => x.OfflineSiteName == offlineSiteToSave.OfflineSiteName);
            if (sameNameSite != null && !avoidOverwritesOfSameNameSite)
            {
                offlineSiteToSave.OfflineSiteIndex = sameNameSite.OfflineSiteIndex;
                Tracer.Trace(TraceLevel.Debug, "OfflineNetworksManager Overwriting existing OfflineSite, OfflineSite index is: " + offlineSiteToSave.OfflineSiteIndex);
            }
            else
            {
                // A fresh index is one above the highest listed index, or 1 when the list is
                // empty. Example: listed indices 1, 2 and 5 give 6. Gaps left by deleted sites are
                // not reused.
                int maxIndex = 0;

                if (_offlineSiteList.Any())
                {
                    maxIndex = _offlineSiteList.Max(x => x.OfflineSiteIndex);
                }
                offlineSiteToSave.OfflineSiteIndex = maxIndex + 1;

                // Only when overwriting was refused and the name is already taken is the new index
                // appended to the name to set it apart. Example: saving "Lab" when "Lab" exists
                // and the next index is 4 stores it as "Lab4".
                if (avoidOverwritesOfSameNameSite && sameNameSite != null)
                {
                    offlineSiteToSave.OfflineSiteName += offlineSiteToSave.OfflineSiteIndex;
                }

                Tracer.Trace(TraceLevel.Debug, "OfflineNetworksManager Saving a new OfflineSite, new OfflineSite index will be: " + offlineSiteToSave.OfflineSiteIndex);
            }

            // The file name is derived from index and name and stored on the site. Later renames,
            // deletes and the interface-id compaction use it to find this file.
            string newFileName = OfflineSiteSerializer.CreateFileNameFromIndex(offlineSiteToSave.OfflineSiteIndex, offlineSiteToSave.OfflineSiteName);
            offlineSiteToSave.FileName = newFileName;
            string newFullFileName = Path.Combine(Paths.OfflineSiteFolder, newFileName);
            Tracer.Trace(TraceLevel.Debug, "OfflineNetworksManager Saving a new OfflineSite, new OfflineSite file name will be: " + newFullFileName);

            OfflineSiteSerializer offlineSiteSerializer = new OfflineSiteSerializer();
            string siteSerialized = offlineSiteSerializer.SerializeSingleOfflineSite(offlineSiteToSave); ;
            Tracer.Trace(TraceLevel.Debug, "OfflineNetworksManager OfflineSite serialization completed: " + offlineSiteToSave.OfflineSiteName);

            // A write failure is traced and rethrown. The caller's following reload is then
            // skipped, so the in-memory list keeps its state from before the call.
            try
            {
                File.WriteAllText(newFullFileName, siteSerialized, Encoding.UTF8);
                Tracer.Trace(TraceLevel.Debug, "OfflineNetworksManager OfflineSite succesfully written to disk: " + offlineSiteToSave.OfflineSiteName);
            }
            catch (Exception exToPropagate)
            {
                Tracer.Trace(TraceLevel.Error, "OfflineNetworksManager OfflineSite write to disk failed for site: " + offlineSiteToSave.OfflineSiteName, exToPropagate);
                throw exToPropagate;
            }
        }

        /// <summary>
        /// Renumbers the interface ids of a just-written site directly in its saved file, so that
        /// after an interface is removed the ids run 0, 1, 2 and so on in list order. The site
        /// object is not changed; DeleteInterface reloads afterwards to pick up the new ids. The
        /// work is done on the XML-level XmlOfflineSite, rewriting interface ids, the interface
        /// part of alarm category device coordinates, and interface references inside serialized
        /// scheduled actions.
        /// </summary>
        private void persistSiteCompactingInterfacesIds(OfflineSite offlineSiteToSave)
        {
            string meth = "persistSiteCompactingInterfacesIds";

            // Maps old id to new id for each interface whose position differs from its id.
            // Example: remaining ids 0, 2 and 3 give {2→1, 3→2}; id 0 is already in place and is
            // left out. An empty map leaves every id unchanged.
            Dictionary<int, int> changedIdsDic = new Dictionary<int, int>();
            int currentId = 0;
            foreach (OfflineInterface currentOfflineInterface in offlineSiteToSave.Interfaces)
            {
                if (currentId != currentOfflineInterface.OfflineInterfaceId)
                {
                    changedIdsDic.Add(currentOfflineInterface.OfflineInterfaceId, currentId);
                }
                currentId++;
            }

            Tracer.Trace(TraceLevel.Debug, meth + " Searching for offline site files, scanning " + Paths.OfflineSiteFolder);

            string directoryScan = Paths.OfflineSiteFolder;
            // A missing folder is created, which gives an empty listing and leads to the early
            // return below.
            if (!Directory.Exists(directoryScan))
            {
                Tracer.Trace(TraceLevel.Debug, meth + " OfflineSite files directory not found, system will create an empty one");
                Directory.CreateDirectory(directoryScan);
            }

            FileInfo[] Files;
            Files = new DirectoryInfo(directoryScan).GetFiles(OfflineSiteSerializer.FILE_FILTER_FOR_DIRECTORY_LISTING);
            Tracer.Trace(TraceLevel.Debug, meth + " Found " + Files.Length.ToString() + " Application offline site xml files in directory.");

            List<OfflineSite> offlineSiteList = new List<OfflineSite>();

            OfflineSiteSerializer offlineSiteSerializer = new OfflineSiteSerializer();
            // The target file is found by the FileName that persistSite set on this site; if no
            // listed file has that name, nothing is rewritten.
            FileInfo fileToAlter = Files.FirstOrDefault(x => x.Name == offlineSiteToSave.FileName);

            if (fileToAlter == null)
            {
                Tracer.Trace(TraceLevel.Debug, meth + " Not found: " + offlineSiteToSave.FileName);
                return;
            }

            Tracer.Trace(TraceLevel.Verbose, meth + " Parsing file: " + fileToAlter.Name);
            // The read happens outside the try, so a read failure propagates to DeleteInterface,
            // while parse and rewrite failures below are only traced.
            string fileContentAllText = File.ReadAllText(fileToAlter.FullName);
            try
            {
                XmlOfflineSite xmlOfflineSite = null;

                // The text is turned back into UTF-8 bytes in a rewound memory stream because
                // DataContractSerializer reads from a stream.
                using (Stream stream = new MemoryStream())
                {
                    byte[] data = System.Text.Encoding.UTF8.GetBytes(fileContentAllText);
                    stream.Write(data, 0, data.Length);
                    stream.Position = 0;
                    System.Runtime.Serialization.DataContractSerializer deserializer = new System.Runtime.Serialization.DataContractSerializer(typeof(XmlOfflineSite));
                    xmlOfflineSite = (XmlOfflineSite)deserializer.ReadObject(stream);
                }


                if (xmlOfflineSite == null)
                {
                    Tracer.Trace(TraceLevel.Error, meth + " No xml parsed for file: " + fileToAlter.Name);
                    return;
                }

                // Fix xml offline now
                foreach (XmlOfflineInterface xmlInterface in xmlOfflineSite.XmlOfflineInterfaceList)
                {
                    // Interfaces not in the map keep their id.
                    if (changedIdsDic.ContainsKey(xmlInterface.OfflineInterfaceId))
                    {
                        int newId = changedIdsDic[xmlInterface.OfflineInterfaceId];
                        xmlInterface.OfflineInterfaceId = newId;
                    }
                }

                foreach (XmlOfflineAlarmCategory xmlAlarmCat in xmlOfflineSite.XmlOfflinelarmCategoryList)
                {
                    Tracer.Trace(TraceLevel.Error, meth + " Processing alarm category for interface id translation: " + xmlAlarmCat.Name);
                    List<string> translatedDeviceCoordList = new List<string>();
                    // A null or empty CSV yields no entries, and the category gets an empty CSV
                    // back.
                    foreach (string deviceCoord in (xmlAlarmCat.DeviceCoordinatesCsv ?? "").Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList())
                    {
                        Tracer.Trace(TraceLevel.Error, meth + " Processing alarm category:  " + xmlAlarmCat.Name + " coords " + deviceCoord);
                        // Text before the first dot is read as the interface id, and the rest, dot
                        // included, is kept. Example: with {3→2}, "3.rest" becomes "2.rest". An
                        // entry without a dot, or with a non-numeric head, throws. The outer catch
                        // then traces it, and the file keeps the content persistSite wrote.
                        int idxFirstDot = deviceCoord.IndexOf(".");
                        int oldInterfaceId = int.Parse(deviceCoord.Substring(0, idxFirstDot));
                        if (changedIdsDic.ContainsKey(oldInterfaceId))
                        {
                            int newId = changedIdsDic[oldInterfaceId];
                            string translatedDevCoord = newId + deviceCoord.Substring(idxFirstDot);
                            translatedDeviceCoordList.Add(translatedDevCoord);
                            Tracer.Trace(TraceLevel.Error, meth + " Processing alarm category:  " + xmlAlarmCat.Name + " adding translated coord " + deviceCoord);
                        }
                        else
                        {
                            translatedDeviceCoordList.Add(deviceCoord);
                            Tracer.Trace(TraceLevel.Error, meth + " Processing alarm category:  " + xmlAlarmCat.Name + " adding unchanged coord " + deviceCoord);
                        }
                    }

                    // Entries are joined back with commas; empty entries dropped by the split are
                    // not restored.
                    xmlAlarmCat.DeviceCoordinatesCsv = String.Join(",", translatedDeviceCoordList.ToArray());
                }

                foreach (XmlOfflineScheduledAction xmlOfflineScheduledAction in xmlOfflineSite.XmlOfflineScheduledActionList)
                {
                    // Serialized actions are edited as plain text, replacing each interface
                    // id="old" with interface id="new" in the order the map is enumerated.
                    foreach (KeyValuePair<int, int> kvp in changedIdsDic)
                    {
                        string deviceCoordsToLookFor = "interface id=\"" + kvp.Key.ToString() + "\"";
                        string deviceCoordsToAlignWith = "interface id=\"" + kvp.Value.ToString() + "\"";
                        
                        xmlOfflineScheduledAction.ScheduledActionSerialized = xmlOfflineScheduledAction.ScheduledActionSerialized.Replace(deviceCoordsToLookFor, 
                            deviceCoordsToAlignWith);
                    }

                }
                // Serializes the edited object into memory, rewinds the stream so the reader
                // starts at the beginning, and overwrites the same file with the resulting text.
                using (MemoryStream stream = new MemoryStream())
                {
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        System.Runtime.Serialization.DataContractSerializer serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(XmlOfflineSite));
                        serializer.WriteObject(stream, xmlOfflineSite);
                        stream.Position = 0;

                        string allText = sr.ReadToEnd();
                        File.WriteAllText(fileToAlter.FullName, allText);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure inside the try is only traced; DeleteInterface still reloads
                // afterwards.
                Tracer.Trace(TraceLevel.Error, meth + " Error Parsing file: " + fileToAlter.Name, ex);
            }
        }

        /// <summary>
        /// Imports a single-site file or a site-group file. Each imported site is saved with
        /// overwriting allowed: a site named like an existing one takes its index, and a new name
        /// gets a fresh index. Time frames and actions from all imported sites are gathered into
        /// the out lists for the caller, keeping the first of each name compared
        /// case-insensitively.
        /// </summary>
        public void ImportFileAnGetItemsToSaveInCurrentSite(string fullFilePath,
                                                            out List<OfflineAction> offlineActionsImported,
                                                            out List<OfflineTimeFrame> offlineTimeFramesImported)
        {
            offlineActionsImported = new List<OfflineAction>();
            offlineTimeFramesImported = new List<OfflineTimeFrame>();

            Tracer.Trace(TraceLevel.Debug, "OfflineNetworksManager importing file: " + fullFilePath);
            // The whole file is read before its format is decided; a read error propagates before
            // anything is saved.
            string fileContentAllText = File.ReadAllText(fullFilePath);

            List<OfflineSite> offlineSiteListToImport = new List<OfflineSite>();
            OfflineSiteSerializer offlineSiteSerializer = new OfflineSiteSerializer();

            // A group file is recognized by its marker text anywhere in the content; any other
            // content is parsed as one site.
            if ((fileContentAllText ?? "").Contains(XmlOfflineSiteGroupForImportExport.TAG_TO_DETECT_GROUP_FILE))
            {
                offlineSiteListToImport = offlineSiteSerializer.DeserializeOfflineSiteSiteGroupForImportExport(fileContentAllText);
                Tracer.Trace(TraceLevel.Debug, "OfflineNetworksManager Import of offline site xml file #: " + offlineSiteListToImport.Count().ToString());
            }
            else
            {
                OfflineSite offlineSite = offlineSiteSerializer.DeserializeSingleOfflineSite(fileContentAllText);
                offlineSiteListToImport.Add(offlineSite);
            }

            foreach (OfflineSite offlineSiteToSave in offlineSiteListToImport)
            { 
                foreach (OfflineTimeFrame timeFrameToAdd in offlineSiteToSave.TimeFrames)
                {
                    // Names are compared after ToUpper, with null taken as empty. "Night" and
                    // "NIGHT" therefore count as one, and only the first one met is kept.
                    if (!offlineTimeFramesImported.Exists(x => (x.Name ?? "").ToUpper() == (timeFrameToAdd.Name ?? "").ToUpper()))
                    {
                        offlineTimeFramesImported.Add(timeFrameToAdd);
                    }
                }

                foreach (OfflineAction actionToAdd in offlineSiteToSave.Actions)
                {
                    if (!offlineActionsImported.Exists(x => (x.Name ?? "").ToUpper() == (actionToAdd.Name ?? "").ToUpper()))
                    {
                        offlineActionsImported.Add(actionToAdd);
                    }
                }

                Tracer.Trace(TraceLevel.Debug, "OfflineNetworksManager saving imported offline site: " + offlineSiteToSave.OfflineSiteName + " to file: " + offlineSiteToSave.FileName);
                persistSite(offlineSiteToSave, false);
                reloadOrInitOfflineSitesFromPersistence();
                Tracer.Trace(TraceLevel.Debug, "OfflineNetworksManager imported offline site succesfully saved:" + offlineSiteToSave.OfflineSiteName);
            }
            // The list is reloaded after each site is written, so each persistSite call chooses
            // indices against the sites already saved, including those imported earlier in this
            // loop. Several new sites in one import therefore get distinct indices.
            reloadOrInitOfflineSitesFromPersistence();
        }
        
        /// <summary>
        /// Builds export text for the sites whose indices are listed; unknown indices are ignored.
        /// Before serializing, each chosen site's actions and time frames are replaced by the lists
        /// passed in, and the site is saved, so the stored sites and their files change too.
        /// Exactly one match yields single-site format; any other count, zero included, yields the
        /// group format.
        /// </summary>
        public string SerializeForExport(List<int> offlineSiteIndexList,
                                        List<OfflineAction> offlineActionListFromPhysicalNetwork,
                                        List<OfflineTimeFrame> offlineTimeFrameListFromPhysicalNetwork)
        {
            OfflineSiteSerializer offlineSiteSerializer = new OfflineSiteSerializer();
            // Where yields the same site objects held in _offlineSiteList, so clearing and
            // refilling them below changes the in-memory sites as well.
            List<OfflineSite> offlineSiteList = _offlineSiteList.Where(x => offlineSiteIndexList.Contains(x.OfflineSiteIndex)).ToList();

            foreach (OfflineSite offlineSite in offlineSiteList)
            {
                offlineSite.Actions.Clear();
                offlineSite.Actions.AddRange(offlineActionListFromPhysicalNetwork);
                offlineSite.TimeFrames.Clear();
                offlineSite.TimeFrames.AddRange(offlineTimeFrameListFromPhysicalNetwork);
                persistSite(offlineSite, false);
            }
            string retVal = "";
            if (offlineSiteList.Count() == 1)
            {
                retVal = offlineSiteSerializer.SerializeSingleOfflineSite(offlineSiteList.First());
            }
            else
            {
                retVal = offlineSiteSerializer.SerializeOfflineSiteGroupForImportExport(offlineSiteList);
            }

            return retVal;
        }

        /// <summary>
        /// Reads every file matching the serializer's filter in the offline site folder, creating
        /// the folder if it is missing. A file whose content fails to parse is traced and skipped,
        /// so one bad file does not stop the others. A failure to read a file happens outside the
        /// try and propagates.
        /// </summary>
        private List<OfflineSite> getAllOfflineSitesFromPersistence()
        {
            #region Retrieving files
            Tracer.Trace(TraceLevel.Debug, "OfflineNetworksManager Searching for offline site files, scanning " + Paths.OfflineSiteFolder);

            string directoryScan = Paths.OfflineSiteFolder;
            if (!Directory.Exists(directoryScan))
            {
                Tracer.Trace(TraceLevel.Debug, "OfflineNetworksManager OfflineSite files directory not found, system will create an empty one");
                Directory.CreateDirectory(directoryScan);
            }

            FileInfo[] Files = new DirectoryInfo(directoryScan).GetFiles(OfflineSiteSerializer.FILE_FILTER_FOR_DIRECTORY_LISTING);
            Tracer.Trace(TraceLevel.Debug, "OfflineNetworksManager Found " + Files.Length.ToString() + " Application offline site xml files in directory.");
            #endregion

            #region Parsing files
            List<OfflineSite> offlineSiteList = new List<OfflineSite>();

            OfflineSiteSerializer offlineSiteSerializer = new OfflineSiteSerializer();
            foreach (FileInfo fileInfo in Files)
            {
                #region Processing file
                Tracer.Trace(TraceLevel.Verbose, "OfflineNetworksManager Parsing file: " + fileInfo.Name);
                string fileContentAllText = File.ReadAllText(fileInfo.FullName);
                try
                {
                    OfflineSite offlineSite = offlineSiteSerializer.DeserializeSingleOfflineSite(fileContentAllText);
                    Tracer.Trace(TraceLevel.Verbose, "OfflineNetworksManager File parsed with name:" + offlineSite.FileName + " and index: " + offlineSite.OfflineSiteIndex.ToString());
                    // Index 0 is rejected. Sites built by AddOfflineSite and
                    // ExportPhysicalSiteAsOfflineSite carry 0 until persistSite assigns a real
                    // index, so a stored 0 is traced as a wrong index.
                    if (offlineSite.OfflineSiteIndex != 0)
                    {
                        offlineSiteList.Add(offlineSite);
                    }
                    else
                    {
                        Tracer.Trace(TraceLevel.Error, "OfflineNetworksManager Offline site not Loaded! File index inside file file name was wrong. File name was: " + fileInfo.FullName);
                    }

                }
                catch (Exception ex)
                {
                    Tracer.Trace(TraceLevel.Error, "OfflineNetworksManager Error Parsing file: " + fileInfo.Name, ex);
                }
                #endregion
            }
            #endregion

            return offlineSiteList; ;
        }

        /// <summary>
        /// Converts a physical site into a new OfflineSite without saving it. The result keeps
        /// index 0 and an empty file name until it goes through persistSite. Alarm categories and
        /// scheduled actions are renumbered from 1 in list order, which overwrites the ids on the
        /// objects passed in. Interfaces are numbered from
        /// OfflineInterface.FIRST_INTERFACE_OF_SITE_INDEX, devices from 1 within each interface,
        /// and resources from 1 within each device.
        /// </summary>
        public static OfflineSite ExportPhysicalSiteAsOfflineSite(string offlineSiteName,
                                                        IGeneralHierarchy physicalSite,
                                                        List<OfflineAction> offlineActionListFromPhysicalNetwork,
                                                        List<OfflineTimeFrame> offlineTimeFrameListFromPhysicalNetwork,
                                                        List<OfflineAlarmCategory> offlineAlarmCategoryListFromPhysiscalNetwork,
                                                        List<ScheduledAction> scheduledActionListFromPhysicalNetwork)
        {
            OfflineSite offlineSiteOfPhysicalNetwork = new OfflineSite
            {
                OfflineSiteName = offlineSiteName,
                FileName = "",
                OfflineSiteIndex = 0,
            };

            offlineSiteOfPhysicalNetwork.Actions.Clear();
            offlineSiteOfPhysicalNetwork.Actions.AddRange(offlineActionListFromPhysicalNetwork);
            offlineSiteOfPhysicalNetwork.TimeFrames.Clear();
            offlineSiteOfPhysicalNetwork.TimeFrames.AddRange(offlineTimeFrameListFromPhysicalNetwork);

            offlineSiteOfPhysicalNetwork.AlarmCategories.Clear();
            int alarmCategoryIndex = 1;
            foreach (OfflineAlarmCategory offlineAlarmCategory in offlineAlarmCategoryListFromPhysiscalNetwork)
            {
                offlineAlarmCategory.OfflineAlarmCategoryId = alarmCategoryIndex;
                offlineSiteOfPhysicalNetwork.AlarmCategories.Add(offlineAlarmCategory);
                alarmCategoryIndex++;
            }

            offlineSiteOfPhysicalNetwork.ScheduledActions.Clear();
            int iterator = 1;
            foreach (var scheduledAction in scheduledActionListFromPhysicalNetwork)
            {
                OfflineScheduledAction xmlOfflineScheduledAction = new OfflineScheduledAction();
                // The id is written both to the caller's ScheduledAction and to the wrapper so the
                // two agree. AddOrReplaceScheduledAction and DeleteScheduledAction match on the
                // wrapper Id.
                scheduledAction.Id = iterator;
                xmlOfflineScheduledAction.Id = iterator;
                xmlOfflineScheduledAction.ScheduledAction = scheduledAction;
                offlineSiteOfPhysicalNetwork.ScheduledActions.Add(xmlOfflineScheduledAction);
                iterator++;
            }

            int offlineInterfaceIndex = OfflineInterface.FIRST_INTERFACE_OF_SITE_INDEX;

            // Skips the network whose coordinate id equals
            // GenericSettings.AlgorithmsInterfaceIdentifier and every network that is not
            // physical.
            foreach (IGeneralNetwork physicalInterface in physicalSite.Networks.Where(x => !(x.Coordinates.Id == (int)GenericSettings.AlgorithmsInterfaceIdentifier) && x.IsPhysical))
            {
                OfflineInterface currentOfflineInterface = OfflineInterface.Deflate(physicalInterface.Settings, physicalInterface.FieldBusSettings ?? default(FieldBusCommunicationSettings));
                currentOfflineInterface.OfflineInterfaceId = offlineInterfaceIndex;
                offlineSiteOfPhysicalNetwork.Interfaces.Add(currentOfflineInterface);
                offlineInterfaceIndex++;

                int deviceModelInterfaceIndex = 1;
                // Only models whose driver name was found are recorded here.
                Dictionary<string, string> driverNameForModelDict = new Dictionary<string, string>(); // model name - driver name of devices detected so far

                foreach (IGeneralDevice device in physicalInterface.Devices)
                {
                    DeviceId currentDeviceId = device.Coordinates.DeviceId;
                    OfflineDevice currentOfflineDevice = new OfflineDevice(currentOfflineInterface.OfflineInterfaceId, currentDeviceId.Family, currentDeviceId.LowAddress);

                    // For a recorded model, the helper is called again and its result assigned
                    // directly. For a new model, the result is used only when it is not empty; an
                    // empty result is traced and leaves DriverName unset.
                    if (driverNameForModelDict.ContainsKey(device.ModelName))
                    {
                        currentOfflineDevice.DriverName = OfflineNetworkDriverHelpers.GetDriverNameFromModelName(device.ModelName);
                    }
                    else
                    {
                        string driverNameForDetectedModel = OfflineNetworkDriverHelpers.GetDriverNameFromModelName(device.ModelName);
                        if (!string.IsNullOrEmpty(driverNameForDetectedModel))
                        {
                            currentOfflineDevice.DriverName = driverNameForDetectedModel;
                            driverNameForModelDict[device.ModelName] = driverNameForDetectedModel;
                        }
                        else
                        {
                            Tracer.Trace(TraceLevel.Error, "Driver Name not found for model name: " + device.ModelName + " of device " + device.LongAlias + " in address" + device.Coordinates.ToString() + " probabily there will be errors in offline sheduled actions page when we will configure a command action (commands dropdown will be empty becaouse of unknown driver name)");
                        }
                    }

                    currentOfflineDevice.ModelName = device.ModelName;
                    // The generated long name is the device coordinates followed by the model
                    // name. The user-defined names come from the trimmed alias, or stay empty when
                    // there is none.
                    currentOfflineDevice.LongName = string.Format("{0} {1}", currentOfflineDevice.Coordinates, device.ModelName);

                    if (!string.IsNullOrEmpty(device.LongAlias))
                    {
                        currentOfflineDevice.UserDefinedLongName = device.LongAlias.Trim();
                        currentOfflineDevice.UserDefinedShortName = device.LongAlias.Trim();
                    }
                    else
                    {
                        currentOfflineDevice.UserDefinedLongName = "";
                        currentOfflineDevice.UserDefinedShortName = "";
                    }

                    currentOfflineDevice.OfflineDeviceIndex = deviceModelInterfaceIndex;
                    currentOfflineInterface.Devices.Add(currentOfflineDevice);
                    deviceModelInterfaceIndex++;

                    int resourceIndex = 1;
                    foreach (IGeneralResource resource in device.Resources)
                    {
                        ResourceId currentResourceId = resource.Coordinates.ResourceId;
                        ResourceType currentResourceType = resource.ResourceType;
                        // The type code index is passed as null when the resource id has none.
                        TypeCodeIndex tci = resource.Coordinates.ResourceId.Index;

                        OfflineResource currentOfflineResource = new OfflineResource(currentOfflineInterface.OfflineInterfaceId,
                                                                                     currentOfflineDevice.OfflineDeviceIndex,
                                                                                     currentOfflineDevice.Family,
                                                                                     currentOfflineDevice.LowAddress,
                                                                                     resourceIndex,
                                                                                     currentResourceId.TypeCode,
                                                                                     currentResourceId.Tiebreaker,
                                                                                     tci != null ? tci.Value : null,
                                                                                     currentResourceType);

                        currentOfflineResource.UserDefinedValues.IsOnline = resource.IsOnline;
                        // The alarm delay is kept in whole minutes, truncated by the cast, and no
                        // delay gives 0. Example: 90 seconds is 1.5 minutes and is stored as 1.
                        currentOfflineResource.UserDefinedValues.AlarmDelay = (int)(resource.ComputedAlarmDelay?.TotalMinutes ?? 0);
                        currentOfflineResource.UserDefinedValues.Color = resource.Color;
                        // Both names are taken only when the long alias is non-empty, and then the
                        // short alias is trimmed as well.
                        if (!string.IsNullOrEmpty(resource.LongAlias))
                        {
                            currentOfflineResource.UserDefinedValues.ShortName = resource.ShortAlias.Trim();
                            currentOfflineResource.UserDefinedValues.LongName = resource.LongAlias.Trim();
                        }
                        else
                        {
                            currentOfflineResource.UserDefinedValues.ShortName = "";
                            currentOfflineResource.UserDefinedValues.LongName = "";
                        }
                        currentOfflineResource.UserDefinedValues.UserDefinedAlarmThresholdLow = resource.ThresholdLow;
                        currentOfflineResource.UserDefinedValues.UserDefinedAlarmThresholdHigh = resource.ThresholdHigh;

                        // Only the virtual threshold alarms (ALM99901/ALM99902) are marked as user-defined
                        // alarm resources. Such resources are then dropped and rebuilt by consolidation
                        // when the site is persisted.
                        if (resource.IsVirtual && (resource.Id.TypeCode == "ALM99901" || resource.Id.TypeCode == "ALM99902"))
                        {
                            currentOfflineResource.IsUserDefinedAlarm = true;
                        }

                        currentOfflineDevice.Resources.Add(currentOfflineResource);
                        resourceIndex++;
                    }
                }
            }

            return offlineSiteOfPhysicalNetwork;
        }

        /// <summary>
        /// Looks the site up by index in the current in-memory list. A caller that has just added a
        /// site must reload first, or this throws ApplicationException.
        /// </summary>
        private OfflineSite getOfflineSiteById_ThrowsExceptionIfNotFound(int offlineSiteIndex)
        {
            OfflineSite offlineSiteToConsider = _offlineSiteList.FirstOrDefault(x => x.OfflineSiteIndex == offlineSiteIndex);
            if (offlineSiteToConsider == null)
            {
                throw new ApplicationException("Offline site not present. Index: " + offlineSiteIndex);
            }

            return offlineSiteToConsider;
        }

        /// <summary>
        /// Creates and saves a site with the given name and returns its index. It then adds one
        /// default serial interface on COM1 with the Televis protocol, the default UDP address and
        /// the LAN adapter ports. The site is saved with overwriting allowed, so if a listed site
        /// already has this name, the new site takes over that site's index.
        /// </summary>
        public int AddOfflineSite(string newOfflineSiteName)
        {
            OfflineSite offlineSiteToSave = new OfflineSite
            {
                OfflineSiteName = newOfflineSiteName,
                OfflineSiteIndex = 0,
            };

            if (_offlineSiteList.Exists(x => x.OfflineSiteName == newOfflineSiteName))
            {
                offlineSiteToSave.OfflineSiteName = newOfflineSiteName;
            }

            persistSite(offlineSiteToSave);
            // The reload must come before AddOrUpdateInterface, which looks the site up by index
            // in _offlineSiteList and would otherwise not find it.
            reloadOrInitOfflineSitesFromPersistence();

            var defaultIp = UDPSettings.DefaultIpAddress;
            var televisPort = GenericSettings.LanAdapterTelevisPort;
            var transparentPort = GenericSettings.LanAdapterTransparentPort;
            OfflineInterface offlineInterface = new OfflineInterface
            {
                OfflineInterfaceType = OfflineInterfaceTypeEnum.SerialInterface,
                ComName = "COM1",
                NetworkProtocol = NetworkProtocol.Televis,
                UdpSettingsIpAddress1 = defaultIp[0],
                UdpSettingsIpAddress2 = defaultIp[1],
                UdpSettingsIpAddress3 = defaultIp[2],
                UdpSettingsIpAddress4 = defaultIp[3],
                TelevisPort = (int)televisPort,
                TransparentPort = (int)transparentPort,
                ScanAdapterProfile = FieldBusCommunicationSettings.BusAdapter,
            };

            // The index was set on offlineSiteToSave by persistSite. The new site has no
            // interfaces yet, so the interface is added as new and gets
            // FIRST_INTERFACE_OF_SITE_INDEX.
            AddOrUpdateInterface(offlineSiteToSave.OfflineSiteIndex, offlineInterface);
            return offlineSiteToSave.OfflineSiteIndex;
        }

        /// <summary>
        /// Deletes the files of the listed sites. Indices with no site are ignored, and a missing
        /// file only logs a warning. If every site is deleted, the reload creates a new default
        /// site.
        /// </summary>
        public void DeleteOfflineSites(List<int> offlineSiteIndexList)
        {
            List<OfflineSite> offlineSitesToDelete = _offlineSiteList.Where(x => offlineSiteIndexList.Contains(x.OfflineSiteIndex)).ToList();
            foreach (OfflineSite offlineSiteToDelete in offlineSitesToDelete)
            {
                string fullFilePath = Path.Combine(Paths.OfflineSiteFolder, offlineSiteToDelete.FileName);
                Tracer.Trace(TraceLevel.Debug, "OfflineNetworksManager deleting an OfflineSite, OfflineSite file to delete is : " + fullFilePath);

                if (File.Exists(fullFilePath))
                {
                    File.Delete(fullFilePath);
                    Tracer.Trace(TraceLevel.Debug, "OfflineNetworksManager  OfflineSite succesfullydeleted : " + fullFilePath);
                }
                else
                {
                    Tracer.Trace(TraceLevel.Warning, "OfflineNetworksManager  OfflineSite to be deleted not found : " + fullFilePath);
                }

            }
            reloadOrInitOfflineSitesFromPersistence();
        }

        /// <summary>
        /// Renames sites by index after passing each name through CleanAndTrimSiteName. The site is
        /// written under the new name before the old file is removed, so its content stays on disk
        /// if the write throws. The old file is deleted only when the file name actually changed.
        /// </summary>
        public void RenameOfflineSites(Dictionary<int, string> offlineSiteIdAndDescriptionDictionary)
        {

            //save new name in memory
            List<int> offlineSiteIndexList = offlineSiteIdAndDescriptionDictionary.Keys.ToList();
            List<OfflineSite> offlineSitesToDelete = _offlineSiteList.Where(x => offlineSiteIndexList.Contains(x.OfflineSiteIndex)).ToList();

            //delete old files

            foreach (OfflineSite offlineSiteToDelete in offlineSitesToDelete)
            {
                string newOfflineSiteName = OfflineSiteSerializer.CleanAndTrimSiteName(offlineSiteIdAndDescriptionDictionary[offlineSiteToDelete.OfflineSiteIndex]);
                string newFileName = OfflineSiteSerializer.CreateFileNameFromIndex(offlineSiteToDelete.OfflineSiteIndex, newOfflineSiteName);
                string oldFileName = offlineSiteToDelete.FileName;

                string oldFullFilePath = Path.Combine(Paths.OfflineSiteFolder, oldFileName);


                // The name is changed on the listed object before persistSite runs, so
                // persistSite's same-name lookup can match this site and keep its index.
                offlineSiteToDelete.OfflineSiteName = newOfflineSiteName;
                offlineSiteToDelete.FileName = newFileName;
                persistSite(offlineSiteToDelete);


                Tracer.Trace(TraceLevel.Debug, "OfflineNetworksManager renaming an OfflineSite, OfflineSite file to rename is : " + oldFullFilePath);

                if (oldFileName != newFileName && File.Exists(oldFullFilePath))
                {
                    File.Delete(oldFullFilePath);
                    Tracer.Trace(TraceLevel.Debug, "OfflineNetworksManager  OfflineSite succesfully renamed : " + oldFullFilePath);
                }
                else
                {
                    Tracer.Trace(TraceLevel.Warning, "OfflineNetworksManager  OfflineSite to be renamed not found : " + oldFullFilePath);
                }
            }
            reloadOrInitOfflineSitesFromPersistence();
        }



        /// <summary>
        /// Adds an interface when no interface of the site has the same id; otherwise it copies the
        /// connection settings onto the existing interface and leaves its devices untouched. A new
        /// interface gets one above the highest id, or FIRST_INTERFACE_OF_SITE_INDEX when the site
        /// has none. The caller's object is stored itself, with its id overwritten.
        /// </summary>
        public void AddOrUpdateInterface(int offlineSiteIndex, OfflineInterface interfaceToAddOrUpdate)
        {
            OfflineSite offlineSiteToEdit = getOfflineSiteById_ThrowsExceptionIfNotFound(offlineSiteIndex);

            OfflineInterface interfaceToBeAddedOrEdited = offlineSiteToEdit.Interfaces.FirstOrDefault(x => x.OfflineInterfaceId == interfaceToAddOrUpdate.OfflineInterfaceId);
            if (interfaceToBeAddedOrEdited == null)
            {
                // NEW INTERFACE
                int newInterfaceId = OfflineInterface.FIRST_INTERFACE_OF_SITE_INDEX;
                if (offlineSiteToEdit.Interfaces.Any())
                {

                    newInterfaceId = offlineSiteToEdit.Interfaces.Max(x => x.OfflineInterfaceId) + 1;
                }
                interfaceToAddOrUpdate.OfflineInterfaceId = newInterfaceId;
                offlineSiteToEdit.Interfaces.Add(interfaceToAddOrUpdate);
            }
            else
            {
                // EDIT INTERFACE
                interfaceToBeAddedOrEdited.OfflineInterfaceType = interfaceToAddOrUpdate.OfflineInterfaceType;
                interfaceToBeAddedOrEdited.ComName = interfaceToAddOrUpdate.ComName;
                interfaceToBeAddedOrEdited.NetworkProtocol = interfaceToAddOrUpdate.NetworkProtocol;
                interfaceToBeAddedOrEdited.UdpSettingsIpAddress1 = interfaceToAddOrUpdate.UdpSettingsIpAddress1;
                interfaceToBeAddedOrEdited.UdpSettingsIpAddress2 = interfaceToAddOrUpdate.UdpSettingsIpAddress2;
                interfaceToBeAddedOrEdited.UdpSettingsIpAddress3 = interfaceToAddOrUpdate.UdpSettingsIpAddress3;
                interfaceToBeAddedOrEdited.UdpSettingsIpAddress4 = interfaceToAddOrUpdate.UdpSettingsIpAddress4;
                interfaceToBeAddedOrEdited.TelevisPort = interfaceToAddOrUpdate.TelevisPort;
                interfaceToBeAddedOrEdited.TransparentPort = interfaceToAddOrUpdate.TransparentPort;
                interfaceToBeAddedOrEdited.ModbusTcpIpAddress1 = interfaceToAddOrUpdate.ModbusTcpIpAddress1;
                interfaceToBeAddedOrEdited.ModbusTcpIpAddress2 = interfaceToAddOrUpdate.ModbusTcpIpAddress2;
                interfaceToBeAddedOrEdited.ModbusTcpIpAddress3 = interfaceToAddOrUpdate.ModbusTcpIpAddress3;
                interfaceToBeAddedOrEdited.ModbusTcpIpAddress4 = interfaceToAddOrUpdate.ModbusTcpIpAddress4;
                interfaceToBeAddedOrEdited.ModbusTcpPort = interfaceToAddOrUpdate.ModbusTcpPort;
                interfaceToBeAddedOrEdited.ScanAdapterProfile = interfaceToAddOrUpdate.ScanAdapterProfile;
            }

            persistSite(offlineSiteToEdit);
            reloadOrInitOfflineSitesFromPersistence();
        }

        /// <summary>
        /// Adds or replaces a device in the given interface, matched by the source's interface id,
        /// family and low address. A new device gets one above the highest device index in the
        /// interface, or 1. Descriptive fields are copied in both cases. The resource list is
        /// replaced by the source's own resource objects, which persistSite then passes through
        /// alarm consolidation.
        /// </summary>
        public void AddOrReplaceDevice(int offlineSiteIndex, int offlineInterfaceIndex, OfflineDevice offlineDeviceToAddOrdUpdateSource)
        {
            OfflineSite offlineSiteToEdit = getOfflineSiteById_ThrowsExceptionIfNotFound(offlineSiteIndex);

            OfflineInterface offlineInterfaceToConsider = offlineSiteToEdit.Interfaces.FirstOrDefault(x => x.OfflineInterfaceId == offlineInterfaceIndex);
            if (offlineInterfaceToConsider == null)
            {
                throw new ApplicationException("Offline interface not present. Index: " + offlineSiteIndex);
            }

            OfflineDevice deviceToBeAddedOrEdited = offlineInterfaceToConsider.Devices.FirstOrDefault(x => x.OfflineInterfaceId == offlineDeviceToAddOrdUpdateSource.OfflineInterfaceId
                && x.Family == offlineDeviceToAddOrdUpdateSource.Family && x.LowAddress == offlineDeviceToAddOrdUpdateSource.LowAddress);

            if (deviceToBeAddedOrEdited == null)
            {
                // NEW DEVICE
                deviceToBeAddedOrEdited = new OfflineDevice(offlineDeviceToAddOrdUpdateSource.OfflineInterfaceId, offlineDeviceToAddOrdUpdateSource.Family, offlineDeviceToAddOrdUpdateSource.LowAddress);

                int newDeviceId = 1;
                if (offlineInterfaceToConsider.Devices.Any())
                {

                    newDeviceId = offlineInterfaceToConsider.Devices.Max(x => x.OfflineDeviceIndex) + 1;
                }
                deviceToBeAddedOrEdited.OfflineDeviceIndex = newDeviceId;
                offlineInterfaceToConsider.Devices.Add(deviceToBeAddedOrEdited);
            }

            //current values will be update in every case
            deviceToBeAddedOrEdited.DriverName = offlineDeviceToAddOrdUpdateSource.DriverName;
            deviceToBeAddedOrEdited.ModelName = offlineDeviceToAddOrdUpdateSource.ModelName;
            deviceToBeAddedOrEdited.LongName = offlineDeviceToAddOrdUpdateSource.LongName;
            deviceToBeAddedOrEdited.UserDefinedLongName = offlineDeviceToAddOrdUpdateSource.UserDefinedLongName;
            deviceToBeAddedOrEdited.UserDefinedShortName = offlineDeviceToAddOrdUpdateSource.UserDefinedShortName;
            deviceToBeAddedOrEdited.IsOnline = offlineDeviceToAddOrdUpdateSource.IsOnline;
            deviceToBeAddedOrEdited.Resources.Clear();
            foreach (OfflineResource offlineResourceFromSource in offlineDeviceToAddOrdUpdateSource.Resources)
            {
                deviceToBeAddedOrEdited.Resources.Add(offlineResourceFromSource);
            }

            persistSite(offlineSiteToEdit);
            reloadOrInitOfflineSitesFromPersistence();
        }

        /// <summary>
        /// Sets both long and short user names for each device whose coordinates are in the
        /// dictionary; other devices are left as they are.
        /// </summary>
        public void UpdateDeviceDescriptions(int offlineSiteIndex, Dictionary<DeviceCoordinates, String> userDeviceDescriptions)
        {
            OfflineSite offlineSiteToEdit = getOfflineSiteById_ThrowsExceptionIfNotFound(offlineSiteIndex);

            foreach (OfflineInterface offlineInterface in offlineSiteToEdit.Interfaces)
            {
                foreach (OfflineDevice offlineDevice in offlineInterface.Devices)
                {
                    if (userDeviceDescriptions.ContainsKey(offlineDevice.Coordinates))
                    {
                        string descToSet = userDeviceDescriptions[offlineDevice.Coordinates];
                        offlineDevice.UserDefinedLongName = descToSet;
                        offlineDevice.UserDefinedShortName = descToSet;

                    }

                }
            }
            persistSite(offlineSiteToEdit);
            reloadOrInitOfflineSitesFromPersistence();
        }


        #region Updates of resources

        /// <summary>
        /// Applies user values keyed by full resource coordinates across the whole site. Ordinary
        /// resources are updated first, because alarm consolidation reads their thresholds. A
        /// device's alarm resources are then rebuilt and only afterwards updated, since each
        /// rebuilt alarm is a new object that would otherwise miss the incoming values.
        /// </summary>
        public void UdateResources(int offlineSiteIndex, Dictionary<ResourceCoordinates, OfflineResource.UserDefined> userDefinedValuesWithUpdatesDict)
        {
            OfflineSite offlineSiteToEdit = getOfflineSiteById_ThrowsExceptionIfNotFound(offlineSiteIndex);

            foreach (OfflineInterface offlineInterface in offlineSiteToEdit.Interfaces)
            {
                foreach (OfflineDevice offlineDevice in offlineInterface.Devices)
                {
                    // A rebuild is needed when the device already has alarm resources, or when an
                    // incoming update creates or removes a threshold.
                    bool needToReconsolidateAlarmDevidesForThisDevice = offlineDevice.Resources.Any(x => x.IsUserDefinedAlarm);

                    foreach (OfflineResource offlineResource in offlineDevice.Resources.Where(x => !x.IsUserDefinedAlarm))
                    {
                        if (userDefinedValuesWithUpdatesDict.ContainsKey(offlineResource.Coordinates))
                        {
                            OfflineResource.UserDefined incomingValuesForDeviceToCheck = userDefinedValuesWithUpdatesDict[offlineResource.Coordinates];



                            needToReconsolidateAlarmDevidesForThisDevice |= offlineResource.DetectAlarmThresholdCreatedOrRemoved(incomingValuesForDeviceToCheck);

                            offlineResource.SetUserDefined(incomingValuesForDeviceToCheck);


                        }
                    }

                    if (needToReconsolidateAlarmDevidesForThisDevice)
                    {
                        // Consolidation drops the old alarm resources and rebuilds them from the
                        // thresholds, using the old ones as templates so their settings carry
                        // over.
                        consolidateUserDefinedAlarms(offlineDevice);
                        foreach (OfflineResource offlinUserDefinedAlarmResource in offlineDevice.Resources.Where(x => x.IsUserDefinedAlarm))
                        {
                            if (userDefinedValuesWithUpdatesDict.ContainsKey(offlinUserDefinedAlarmResource.Coordinates))
                            {
                                OfflineResource.UserDefined incomingValuesForDeviceToCheck = userDefinedValuesWithUpdatesDict[offlinUserDefinedAlarmResource.Coordinates];
                                offlinUserDefinedAlarmResource.SetUserDefined(incomingValuesForDeviceToCheck);
                            }
                        }
                    }


                }
            }
            persistSite(offlineSiteToEdit);
            reloadOrInitOfflineSitesFromPersistence();
        }

        /// <summary>
        /// Works like UdateResources, but the same values go to each listed device and are matched
        /// by resource id text rather than full coordinates. One dictionary can therefore target a
        /// resource id on many devices.
        /// </summary>
        public void UpdateResourcesOfDevices(int offlineSiteIndex, List<DeviceCoordinates> coordinateListOfDevicesToUpdate, Dictionary<string, OfflineResource.UserDefined> updatesDictByResourceId)
        {
            OfflineSite offlineSiteToEdit = getOfflineSiteById_ThrowsExceptionIfNotFound(offlineSiteIndex);

            foreach (OfflineInterface offlineInterface in offlineSiteToEdit.Interfaces)
            {
                foreach (OfflineDevice offlineDevice in offlineInterface.Devices)
                {
                    // Unlisted devices are not updated here, but persistSite still consolidates
                    // every device of the site when saving.
                    if (coordinateListOfDevicesToUpdate.Contains(offlineDevice.Coordinates))
                    {
                        bool needToReconsolidateAlarmDevidesForThisDevice = offlineDevice.Resources.Any(x => x.IsUserDefinedAlarm);

                        foreach (OfflineResource offlineResource in offlineDevice.Resources.Where(x => !x.IsUserDefinedAlarm))
                        {
                            // The key is the ToString text of the resource id, so callers must
                            // build keys the same way, as CopyDeviceResourcesToDevices does.
                            string resourceIdAsString = offlineResource.Coordinates.ResourceId.ToString();
                            if (updatesDictByResourceId.ContainsKey(resourceIdAsString))
                            {
                                OfflineResource.UserDefined incomingValuesForDeviceToCheck = updatesDictByResourceId[resourceIdAsString];



                                needToReconsolidateAlarmDevidesForThisDevice |= offlineResource.DetectAlarmThresholdCreatedOrRemoved(incomingValuesForDeviceToCheck);

                                offlineResource.SetUserDefined(incomingValuesForDeviceToCheck);


                            }
                        }

                        if (needToReconsolidateAlarmDevidesForThisDevice)
                        {
                            consolidateUserDefinedAlarms(offlineDevice);
                            foreach (OfflineResource offlinUserDefinedAlarmResource in offlineDevice.Resources.Where(x => x.IsUserDefinedAlarm))
                            {
                                string resourceIdAsString = offlinUserDefinedAlarmResource.Coordinates.ResourceId.ToString();
                                if (updatesDictByResourceId.ContainsKey(resourceIdAsString))
                                {
                                    OfflineResource.UserDefined incomingValuesForDeviceToCheck = updatesDictByResourceId[resourceIdAsString];
                                    offlinUserDefinedAlarmResource.SetUserDefined(incomingValuesForDeviceToCheck);
                                }
                            }
                        }
                    }


                }
            }
            persistSite(offlineSiteToEdit);
            reloadOrInitOfflineSitesFromPersistence();
        }

        /// <summary>
        /// Copies the user values of each resource of the source device onto the same resource ids
        /// of every destination device. Values are cloned so destinations do not share objects with
        /// the source, and the first resource met for an id wins. If the source is not found, the
        /// dictionary is empty and the destinations keep their values, though the site is still
        /// saved and reloaded.
        /// </summary>
        public void CopyDeviceResourcesToDevices(int offlineSiteIndex, DeviceCoordinates source, List<DeviceCoordinates> destinations)
        {
            OfflineSite offlineSiteToEdit = getOfflineSiteById_ThrowsExceptionIfNotFound(offlineSiteIndex);

            Dictionary<string, OfflineResource.UserDefined> resourceIdAndValuesAsDict = new Dictionary<string, OfflineResource.UserDefined>();

            foreach (OfflineInterface offlineInterface in offlineSiteToEdit.Interfaces)
            {
                foreach (OfflineDevice offlineDevice in offlineInterface.Devices)
                {
                    if (source == offlineDevice.Coordinates)
                    {
                        foreach (OfflineResource offlineResource in offlineDevice.Resources)
                        {
                            string resourceId = offlineResource.Coordinates.ResourceId.ToString();
                            var uservalues = (OfflineResource.UserDefined)offlineResource.UserDefinedValues.Clone();
                            if (!resourceIdAndValuesAsDict.ContainsKey(resourceId))
                            {
                                resourceIdAndValuesAsDict.Add(resourceId, uservalues);
                            }
                        }
                    }
                }
            }

            UpdateResourcesOfDevices(offlineSiteIndex, destinations, resourceIdAndValuesAsDict);
        }
        #endregion

        /// <summary>
        /// Removes the interface if found, ignoring a missing id, and saves the site. The order
        /// matters: persistSite writes the file and sets FileName,
        /// persistSiteCompactingInterfacesIds then renumbers ids in that file, and the reload
        /// brings the renumbered ids into memory.
        /// </summary>
        public void DeleteInterface(int offlineSiteIndex, int interfaceIndexToDelete)
        {
            OfflineSite offlineSiteToEdit = getOfflineSiteById_ThrowsExceptionIfNotFound(offlineSiteIndex);

            OfflineInterface offlineInterfaceToBeDeleted = offlineSiteToEdit.Interfaces.FirstOrDefault(x => x.OfflineInterfaceId == interfaceIndexToDelete);

            if (offlineInterfaceToBeDeleted != null)
            {
                offlineSiteToEdit.Interfaces.Remove(offlineInterfaceToBeDeleted);
            }

            persistSite(offlineSiteToEdit);
            persistSiteCompactingInterfacesIds(offlineSiteToEdit);
            reloadOrInitOfflineSitesFromPersistence();
        }

        public void DeleteDevices(int offlineSiteIndex, List<DeviceCoordinates> deviceToDeleteCoordinatesList)
        {
            OfflineSite offlineSiteToEdit = getOfflineSiteById_ThrowsExceptionIfNotFound(offlineSiteIndex);

            foreach (OfflineInterface offlineInterface in offlineSiteToEdit.Interfaces)
            {
                // Devices to remove are collected first, because removing from Devices while
                // enumerating it would throw.
                List<OfflineDevice> offlineDeviceToDelete = offlineInterface.Devices.Where(x => deviceToDeleteCoordinatesList.Any(y => x.Coordinates == y)).ToList();
                for (int i = 0; i < offlineDeviceToDelete.Count(); i++)
                {
                    offlineInterface.Devices.Remove(offlineDeviceToDelete[i]);
                }
            }

            persistSite(offlineSiteToEdit);
            reloadOrInitOfflineSitesFromPersistence();
        }

        /// <summary>
        /// Matched by category id; a new category gets one above the highest id, or 1. The fields
        /// are then copied for both new and existing categories, and the list fields are assigned
        /// by reference from the source.
        /// </summary>
        public void AddOrReplaceAlarmCategory(int offlineSiteIndex, OfflineAlarmCategory offlineAlarmCategoryToAddOrUpdateSource)
        {
            OfflineSite offlineSiteToEdit = getOfflineSiteById_ThrowsExceptionIfNotFound(offlineSiteIndex);

            OfflineAlarmCategory offlineAlarmCategoryToPersist = offlineSiteToEdit.AlarmCategories.FirstOrDefault(x => x.OfflineAlarmCategoryId == offlineAlarmCategoryToAddOrUpdateSource.OfflineAlarmCategoryId);
            if (offlineAlarmCategoryToPersist == null)
            {
                // NEW ALARM CATEGORY
                offlineAlarmCategoryToPersist = new OfflineAlarmCategory();

                int newOfflineAlarmCategoryId = 1;
                if (offlineSiteToEdit.AlarmCategories.Any())
                {

                    newOfflineAlarmCategoryId = offlineSiteToEdit.AlarmCategories.Max(x => x.OfflineAlarmCategoryId) + 1;
                }
                offlineAlarmCategoryToPersist.OfflineAlarmCategoryId = newOfflineAlarmCategoryId;
                offlineSiteToEdit.AlarmCategories.Add(offlineAlarmCategoryToPersist);
            }

            // ALARM CATEGORY EDIT
            offlineAlarmCategoryToPersist.LevelNumeric = offlineAlarmCategoryToAddOrUpdateSource.LevelNumeric;
            offlineAlarmCategoryToPersist.Name = offlineAlarmCategoryToAddOrUpdateSource.Name;
            offlineAlarmCategoryToPersist.Escalate = offlineAlarmCategoryToAddOrUpdateSource.Escalate;
            offlineAlarmCategoryToPersist.IsEnabled = offlineAlarmCategoryToAddOrUpdateSource.IsEnabled;
            offlineAlarmCategoryToPersist.AppliesToAllAlarms = offlineAlarmCategoryToAddOrUpdateSource.AppliesToAllAlarms;
            offlineAlarmCategoryToPersist.AppliesToAllDevices = offlineAlarmCategoryToAddOrUpdateSource.AppliesToAllDevices;
            offlineAlarmCategoryToPersist.DeviceIdList = offlineAlarmCategoryToAddOrUpdateSource.DeviceIdList;
            offlineAlarmCategoryToPersist.AlarmResourceIdList = offlineAlarmCategoryToAddOrUpdateSource.AlarmResourceIdList;
            offlineAlarmCategoryToPersist.AlarmResourceIdList = offlineAlarmCategoryToAddOrUpdateSource.AlarmResourceIdList;
            offlineAlarmCategoryToPersist.OfflineActionNameList = offlineAlarmCategoryToAddOrUpdateSource.OfflineActionNameList;
            offlineAlarmCategoryToPersist.OfflineTimeframeNameList = offlineAlarmCategoryToAddOrUpdateSource.OfflineTimeframeNameList;

            persistSite(offlineSiteToEdit);
            reloadOrInitOfflineSitesFromPersistence();
        }

        /// <summary>
        /// A missing category throws ApplicationException before anything is saved.
        /// </summary>
        public void DeleteAlarmCategory(int offlineSiteIndex, int offlineAlarmCategoryIdToDelete)
        {
            OfflineSite offlineSiteToEdit = getOfflineSiteById_ThrowsExceptionIfNotFound(offlineSiteIndex);

            OfflineAlarmCategory offlineAlarmCategoryToPersist = offlineSiteToEdit.AlarmCategories.FirstOrDefault(x => x.OfflineAlarmCategoryId == offlineAlarmCategoryIdToDelete);

            if (offlineAlarmCategoryToPersist == null)
            {
                throw new ApplicationException("Offline alarm category not found. Index: " + offlineAlarmCategoryIdToDelete);
            }

            offlineSiteToEdit.AlarmCategories.Remove(offlineAlarmCategoryToPersist);

            persistSite(offlineSiteToEdit);
            reloadOrInitOfflineSitesFromPersistence();
        }

        /// <summary>
        /// A missing scheduled action throws ApplicationException before anything is saved.
        /// </summary>
        public void DeleteScheduledAction(int offlineSiteIndex, int offlineScheduledActionId)
        {
            OfflineSite offlineSiteToEdit = getOfflineSiteById_ThrowsExceptionIfNotFound(offlineSiteIndex);

            OfflineScheduledAction offlineScheduledActionToRemove = offlineSiteToEdit.ScheduledActions.FirstOrDefault(x => x.Id == offlineScheduledActionId);

            if (offlineScheduledActionToRemove == null)
            {
                throw new ApplicationException("Offline scheduled action not found. Index: " + offlineScheduledActionId);
            }

            offlineSiteToEdit.ScheduledActions.Remove(offlineScheduledActionToRemove);

            persistSite(offlineSiteToEdit);
            reloadOrInitOfflineSitesFromPersistence();
        }

        /// <summary>
        /// Matched by the wrapper Id against the action's Id. A new action gets one above the
        /// highest id, or 1, written to both the caller's object and the wrapper. An existing
        /// wrapper keeps its Id, and only its ScheduledAction is swapped.
        /// </summary>
        public void AddOrReplaceScheduledAction(int offlineSiteIndex, ScheduledAction scheduleActionToAddOrUpdate)
        {
            OfflineSite offlineSiteToEdit = getOfflineSiteById_ThrowsExceptionIfNotFound(offlineSiteIndex);

            OfflineScheduledAction scheduledActionToPersist = offlineSiteToEdit.ScheduledActions.FirstOrDefault(x => x.Id == scheduleActionToAddOrUpdate.Id);
            if (scheduledActionToPersist == null)
            {
                // NEW SCHEDULED ACTION
                scheduledActionToPersist = new OfflineScheduledAction();

                int newScheduledActionId = 1;
                if (offlineSiteToEdit.ScheduledActions.Any())
                {
                    newScheduledActionId = offlineSiteToEdit.ScheduledActions.Max(x => x.Id) + 1;
                }
                scheduleActionToAddOrUpdate.Id = newScheduledActionId;
                scheduledActionToPersist.Id = newScheduledActionId;
                scheduledActionToPersist.ScheduledAction = scheduleActionToAddOrUpdate;
                offlineSiteToEdit.ScheduledActions.Add(scheduledActionToPersist);
            }
            else
            {
                // SCHEDULED ACTION EDIT
                scheduledActionToPersist.ScheduledAction = scheduleActionToAddOrUpdate;
            }
            persistSite(offlineSiteToEdit);
            reloadOrInitOfflineSitesFromPersistence();
        }



        /// <summary>
        /// Renames a time frame case-insensitively in every site and in its alarm categories' time
        /// frame lists. Every site is saved whether or not it changed. The reload runs once after
        /// the loop, since persistSite does not change _offlineSiteList and the foreach over it
        /// stays valid.
        /// </summary>
        public void ChangeTimeFrameNameInAllOfflineSites(string oldName, string newName)
        {
            string FILE_NAME = "OfflineNetworksManager ChangeTimeFrameNameInAllSites ";

            foreach (OfflineSite offlineSiteToSave in _offlineSiteList)
            {
                Tracer.Trace(TraceLevel.Debug, FILE_NAME + " searching in offline site " + offlineSiteToSave.OfflineSiteName + " for timeframes named " + oldName + " that will be renamed to " + newName);

                foreach (OfflineTimeFrame offlineTimeFrame in offlineSiteToSave.TimeFrames)
                {
                    if ((offlineTimeFrame.Name ?? "").Equals(oldName ?? "", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Tracer.Trace(TraceLevel.Debug, FILE_NAME + " Offline site " + offlineSiteToSave.OfflineSiteName + " has a timeframe that has name " + offlineTimeFrame.Name + " and need to be changed to " + newName);
                        offlineTimeFrame.Name = newName;
                    }
                }

                foreach (OfflineAlarmCategory offlineAlarmCategory in offlineSiteToSave.AlarmCategories)
                {
                    if (offlineAlarmCategory.OfflineTimeframeNameList.Exists(x => x.Equals(oldName ?? "", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        // Every case variant of the old name is removed first, then the new name is
                        // added only if the list does not already contain it. The list therefore
                        // never ends up with the name twice.
                        // When the new name equals the old one apart from case, the entry is
                        // replaced by the new spelling. For example, renaming "night" to "Night"
                        // leaves the category with "Night".
                        offlineAlarmCategory.OfflineTimeframeNameList.RemoveAll(x => (x ?? "").ToUpper() == (oldName ?? "").ToUpper());

                        if (!offlineAlarmCategory.OfflineTimeframeNameList.Exists(x => x.Equals(newName ?? "", StringComparison.InvariantCultureIgnoreCase)))
                        {
                            Tracer.Trace(TraceLevel.Debug, FILE_NAME + " Offline site " + offlineSiteToSave.OfflineSiteName + " has an alarm category that points to timeframe old name " + oldName + " and need to be changed to " + newName);
                            offlineAlarmCategory.OfflineTimeframeNameList.Add(newName);
                        }
                
                    }
                }
                Tracer.Trace(TraceLevel.Debug, FILE_NAME + " Persisting offline site " + offlineSiteToSave.OfflineSiteName);
                persistSite(offlineSiteToSave);
            }
            Tracer.Trace(TraceLevel.Debug, FILE_NAME + " Reloading all offline sites.");
            reloadOrInitOfflineSitesFromPersistence();
        }

        /// <summary>
        /// Follows the same steps as ChangeTimeFrameNameInAllOfflineSites, applied to action names
        /// and the categories' action name lists, and also saves every site.
        /// </summary>
        public void ChangeActionNameInAllOfflineSites(string oldName, string newName)
        {
            string FILE_NAME = "OfflineNetworksManager ChangeActionNameInAllOfflineSites ";

            foreach (OfflineSite offlineSiteToSave in _offlineSiteList)
            {
                Tracer.Trace(TraceLevel.Debug, FILE_NAME + " searching in offline site " + offlineSiteToSave.OfflineSiteName + " for actions named " + oldName + " that will be renamed to " + newName);

                foreach (OfflineAction offlineAction in offlineSiteToSave.Actions)
                {
                    if ((offlineAction.Name??"").Equals(oldName??"", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Tracer.Trace(TraceLevel.Debug, FILE_NAME + " Offline site " + offlineSiteToSave.OfflineSiteName + " has an action that has name " + offlineAction.Name + " and need to be changed to " + newName);
                        offlineAction.Name = newName;
                    }
                }

                foreach (OfflineAlarmCategory offlineAlarmCategory in offlineSiteToSave.AlarmCategories)
                {
                    if (offlineAlarmCategory.OfflineActionNameList.Exists(x => x.Equals(oldName ?? "", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        offlineAlarmCategory.OfflineActionNameList.RemoveAll(x => (x ?? "").ToUpper() == (oldName ?? "").ToUpper());

                        if (!offlineAlarmCategory.OfflineActionNameList.Exists(x => x.Equals(newName ?? "", StringComparison.InvariantCultureIgnoreCase)))
                        {
                            Tracer.Trace(TraceLevel.Debug, FILE_NAME + " Offline site " + offlineSiteToSave.OfflineSiteName + " has an alarm category that points to old action old name " + oldName + " and need to be changed to " + newName);
                            offlineAlarmCategory.OfflineActionNameList.Add(newName);
                        }
                    }
                }
                Tracer.Trace(TraceLevel.Debug, FILE_NAME + " Persisting offline site " + offlineSiteToSave.OfflineSiteName);
                persistSite(offlineSiteToSave);
            }
            Tracer.Trace(TraceLevel.Debug, FILE_NAME + " Reloading all offline sites.");
            reloadOrInitOfflineSitesFromPersistence();
        }

        /// <summary>
        /// Rebuilds the user-defined alarm resources of each device in the site; persistSite calls
        /// this before every save.
        /// </summary>
        public void consolidateUserDefinedAlarms(OfflineSite offlineSite)
        {
            foreach (OfflineInterface offlineInterface in offlineSite.Interfaces)
            {
                foreach (OfflineDevice offlineDevice in offlineInterface.Devices)
                {
                    consolidateUserDefinedAlarms(offlineDevice);
                }
            }

        }

        /// <summary>
        /// Rebuilds a device's ALM99901 (high) and ALM99902 (low) alarm resources from the
        /// thresholds of its Variable and Parameter resources. Existing alarm resources are removed
        /// but kept as templates. A rebuilt alarm that matches one on type code, tie breaker and
        /// type code index takes its user values, otherwise it gets defaults. Either way it takes
        /// the IsOnline state of the resource it watches.
        /// </summary>
        public void consolidateUserDefinedAlarms(OfflineDevice offlineDevice)
        {
            List<OfflineResource> templateOfflineResources = offlineDevice.Resources.Where(x => x.IsUserDefinedAlarm).ToList();
            offlineDevice.Resources.RemoveAll(x => x.IsUserDefinedAlarm);

            // ToList takes a snapshot because the loop adds to Resources. Only Variable and
            // Parameter resources can produce alarms, so a device with neither ends up with no
            // alarm resources.
            foreach (OfflineResource offlineResource in offlineDevice.Resources.Where(x => x.ResourceType == ResourceType.Variable ||
                                                                                             x.ResourceType == ResourceType.Parameter).ToList())
            {
                // The index is recomputed for each source resource from the current list, so alarm
                // indices continue after everything added so far. Example: indices 1 to 3, with
                // resource 2 having both thresholds, give high alarm 4 and low alarm 5, and the
                // next qualifying resource starts at 6. Max is only reached inside the loop, so
                // the list is never empty here.
                int newOfflineResourceIndex = offlineDevice.Resources.Max(x => x.OfflineResourceIndex) + 1;

                if (offlineResource.UserDefinedValues.UserDefinedAlarmThresholdHigh != null)
                {
                    // The watched resource's id text becomes the alarm's type code index. This
                    // links the alarm to that resource and is part of the template match.
                    OfflineResource offlineAlarmMaxResource = new OfflineResource(offlineResource.OfflineInterfaceId, offlineResource.OfflineDeviceIndex, offlineResource.DeviceFamily, offlineResource.DeviceLowAddress, newOfflineResourceIndex, "ALM99901", offlineResource.ResourceTieBreaker, offlineResource.Coordinates.ResourceId.ToString(), ResourceType.UserDefinedAlarm);

                    offlineAlarmMaxResource.IsUserDefinedAlarm = true;

                    OfflineResource correctTemplate = templateOfflineResources.FirstOrDefault(x => x.ResourceTypeCode == offlineAlarmMaxResource.ResourceTypeCode && x.ResourceTieBreaker == offlineAlarmMaxResource.ResourceTieBreaker && x.ResourceTypeCodeIndex == offlineAlarmMaxResource.ResourceTypeCodeIndex);

                    if (correctTemplate != null)
                    {
                        offlineAlarmMaxResource.SetUserDefined(correctTemplate.UserDefinedValues);
                    }
                    else
                    {
                        // A threshold that is new since the last rebuild has no template, so its
                        // alarm gets default user values.
                        offlineAlarmMaxResource.SetDefaultsForUserDefined();
                    }

                    offlineAlarmMaxResource.UserDefinedValues.IsOnline = offlineResource.UserDefinedValues.IsOnline;

                    offlineDevice.Resources.Add(offlineAlarmMaxResource);
                    // The low alarm takes the next index after the high alarm; when there is no
                    // high threshold, it uses the first free index instead.
                    newOfflineResourceIndex += 1;
                }

                if (offlineResource.UserDefinedValues.UserDefinedAlarmThresholdLow != null)
                {
                    OfflineResource offlineAlarmMinResource = new OfflineResource(offlineResource.OfflineInterfaceId, offlineResource.OfflineDeviceIndex, offlineResource.DeviceFamily, offlineResource.DeviceLowAddress, newOfflineResourceIndex, "ALM99902", offlineResource.ResourceTieBreaker, offlineResource.Coordinates.ResourceId.ToString(), ResourceType.UserDefinedAlarm);

                    offlineAlarmMinResource.IsUserDefinedAlarm = true;
                    OfflineResource correctTemplate = templateOfflineResources.FirstOrDefault(x => x.ResourceTypeCode == offlineAlarmMinResource.ResourceTypeCode && x.ResourceTieBreaker == offlineAlarmMinResource.ResourceTieBreaker && x.ResourceTypeCodeIndex == offlineAlarmMinResource.ResourceTypeCodeIndex);

                    if (correctTemplate != null)
                    {
                        offlineAlarmMinResource.SetUserDefined(correctTemplate.UserDefinedValues);
                    }
                    else
                    {
                        offlineAlarmMinResource.SetDefaultsForUserDefined();
                    }
                    offlineAlarmMinResource.UserDefinedValues.IsOnline = offlineResource.UserDefinedValues.IsOnline;
                    offlineDevice.Resources.Add(offlineAlarmMinResource);
                }
            }
        }

    }
}
