/*
 * Reads lean device, network and resource descriptor definitions from SQL tables, rebuilds them as
 * in-memory objects, and supports queries for historical data batches. LoadEquipment picks which
 * resources to attach from its retrieval option. It then loads the matching Devices rows, attaches
 * each resource's descriptor through FindResourceDescriptor, and loads the matching Networks rows
 * into the same LeanEquipment. All queries use the shared Connection, and LoadEquipment and
 * FindResourceDescriptor bracket their work with ReopenConnection and ReleaseState for the
 * LoadHistoricalHierarchy status. CalculateQueryStep sizes query windows, FetchBatchWithRetry
 * wraps ReadBatch in up to three attempts, and FindLastCoalescence searches backwards for the last
 * synchronous point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Threading;

using GO = Dalvato.Go.Business.Lean;
using ID = Dalvato.Go.BusinessObjects.Ids;
using NW = Dalvato.Go.Business.Network;
using DP = Dalvato.Go.Business.Devices.Polling;
using GS = Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using GH = Dalvato.Go.Common.Helpers;
using BD = Dalvato.Go.Business.Data;
using BH = Dalvato.Go.Business.Data.Historical;
using DT = Dalvato.Go.Common.DataTypes;
using BO = Dalvato.Go.Business;
using BDE = Dalvato.Go.Business.Devices;
using BL = Dalvato.Go.Business.Lean;


namespace App.Persistence
{
    using Dalvato.Go.Business.Devices;
    using Dalvato.Go.Business.Lean;

    using Dalvato.Go.Common;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Persistence.Manager.Lean;

    using Newtonsoft.Json;

    internal sealed partial class LeanPersistenceManager : PersistenceBase, ILeanPersistenceManager
    {
        #region Device

        /// <summary>
        /// Looks up one device by its coordinate text and returns null when no row matches; only
        /// the first row is read. Unlike LoadEquipment, it leaves IsVirtual at its default and
        /// attaches no resources, so the template holds only what TemplateJson carries.
        /// </summary>
        private LeanDevice FindDevice(ID.DeviceCoordinates coordinates)
        {
            using (var cmd = new SqlCommand())
            {
                cmd.Connection     = this.Connection;
                cmd.CommandType    = System.Data.CommandType.Text;
                cmd.CommandText    = "SELECT Coordinates, TemplateJson, OriginalTemplateId FROM Devices WHERE Coordinates = @Coordinates";
                // Coordinates are compared as their ToString text, the same form that
                // DeviceCoordinates.Parse reads back below.
                cmd.Parameters.Add("@Coordinates", System.Data.SqlDbType.NVarChar, 9).Value = coordinates.ToString();

                using (var reader = cmd.ExecuteReader())
                    if (!reader.Read()) return null;
                    else
                    {
                        var deviceCoordinates = ID.DeviceCoordinates.Parse((string)reader["Coordinates"]);
                        var templateJson      = (string)reader["TemplateJson"];
                        var templateOriginId  = (Guid)reader["OriginalTemplateId"];

                        var template          = LeanDeviceTemplate.FromJson(templateJson);
                        var device            = new LeanDevice { Template = template, Coordinates = deviceCoordinates, OriginalTemplateId = templateOriginId };

                        return device;
                    }
            }
        }

        #endregion

        #region Configuration

        /// <summary>
        /// Builds a LeanEquipment whose devices carry the resource descriptors chosen by option.
        /// joinOnDevicesSection and joinOnNetworksSection are optional WHERE clauses appended to
        /// the two SELECTs; an empty string means every row of that table is loaded.
        /// </summary>
        private LeanEquipment LoadEquipment(EquipmentRetrievalOption option, DT.TimeInterval? whenInterval)
        {
            var equipment = new LeanEquipment();

            string joinOnDevicesSection, joinOnNetworksSection;
            IList<ID.ResourceCoordinates> resources;

            switch (option)
            {
                // With an empty resource list, every device and network is loaded but no resource
                // is attached to any device.
                case EquipmentRetrievalOption.StaticConfigurationOnly:
                    resources            = new List<ID.ResourceCoordinates>();
                    joinOnDevicesSection = joinOnNetworksSection = "";
                    break;

                // Sends all ResourcePoints which will filter accordingly
                case EquipmentRetrievalOption.Full:
                    var resourcePoints      = this.GetResourcePoints();
                    // Only the coordinates are kept; the per-device match in the device loop picks
                    // out each device's share.
                    resources               = resourcePoints.Select(rp => rp.Coordinates).ToList();
                    joinOnDevicesSection    = joinOnNetworksSection = "";
                    break;

                // The when guard sends HistoricalResourcesInInterval with a null interval to
                // default, which loads no resources. The interval ends are converted to UTC before
                // GetCoordinatesWithHistorical is called.
                case EquipmentRetrievalOption.HistoricalResourcesInInterval when whenInterval.HasValue:
                    {
                        resources               = this.GetCoordinatesWithHistorical(whenInterval.Value.Since.ToUniversalTime(), whenInterval.Value.Until.ToUniversalTime());
                        // Devices and networks are deduplicated so each appears once in the IN
                        // lists; for example, resources on two devices of one network yield two
                        // quoted device coordinates and one quoted network coordinate.
                        var deviceCoordinates   = resources.Select(c => c.DeviceCoordinates).Distinct().ToList();
                        var networkCoordinates  = deviceCoordinates.Select(dc => dc.Network).Distinct();

                        var deviceCoordinateStr = StringHelper.Listing(deviceCoordinates.Select(c => $"'{c}'"));
                        var networkCoordinateStr = StringHelper.Listing(networkCoordinates.ToList().Select(c => $"'{c}'"));

                        // If no resource has history in the interval, both lists are empty and the
                        // filter is dropped, so all devices and networks are loaded, without
                        // resources.
                        joinOnDevicesSection    = deviceCoordinateStr == "" ? "" : $"WHERE Coordinates IN ({deviceCoordinateStr})";
                        joinOnNetworksSection   = networkCoordinateStr == "" ? "" : $"WHERE Coordinates IN ({networkCoordinateStr})";
                        break;
                    }

                // Reached by any other option and by the historical option without an interval; it
                // logs and then behaves like StaticConfigurationOnly.
                default:
                    LogInfo(string.Format("Equipment retrieval with option {0} and interval {1} loads no resources", option, whenInterval));
                    resources = new List<ID.ResourceCoordinates>();
                    joinOnDevicesSection = joinOnNetworksSection = "";
                    break;
            }

            //Load all objects
            ReopenConnection(LeanActivityStatus.LoadHistoricalHierarchy);

            using (var deviceCommand = new SqlCommand())
            {
                deviceCommand.Connection   = this.Connection;
                deviceCommand.CommandType  = System.Data.CommandType.Text;
                deviceCommand.CommandText  = "SELECT Coordinates, TemplateJson, IsVirtual, OriginalTemplateId FROM Devices " + joinOnDevicesSection;

                // Each device row is rebuilt from its template JSON, and resources are matched to
                // it by DeviceCoordinates equality, so a resource whose device row is filtered out
                // or absent is never attached.
                using (var deviceReader    = deviceCommand.ExecuteReader())
                    while (!deviceReader.IsClosed && deviceReader.Read())
                    {
                        var deviceCoordinates   = ID.DeviceCoordinates.Parse((string)deviceReader["Coordinates"]);
                        var templateJson        = (string)deviceReader["TemplateJson"];
                        var templateOriginId    = (Guid)deviceReader["OriginalTemplateId"];
                        var isVirtual           = (bool)deviceReader["IsVirtual"];

                        var template            = LeanDeviceTemplate.FromJson(templateJson);
                        var device              = new LeanDevice { Template = template, Coordinates = deviceCoordinates, IsVirtual = isVirtual, OriginalTemplateId = templateOriginId };

                        foreach (var resourceCoordinate in resources.Where(rc => deviceCoordinates == rc.DeviceCoordinates))
                        {
                            // A resource with no ResourceDescriptors row is skipped rather than
                            // failing the whole load.
                            var resource = FindResourceDescriptor(resourceCoordinate);
                            if (resource == null)
                                continue;

                            // Resources are added to the template just parsed for this row, so
                            // each device gets its own set.
                            device.Template.AddResource(resource);
                        }

                        equipment.AddDevice(device);
                    }

                using (var networkCommand  = new SqlCommand())
                {
                    networkCommand.Connection    = this.Connection;
                    networkCommand.CommandType   = System.Data.CommandType.Text;
                    networkCommand.CommandText   = "SELECT Coordinates, SettingsJson, FieldBusCommunicationSettings, FieldBusPolicy FROM Networks " + joinOnNetworksSection;

                    using (var networkReader   = networkCommand.ExecuteReader())
                        while (!networkReader.IsClosed && networkReader.Read())
                        {
                            // Network coordinates go through TryParse, whereas device coordinates
                            // above use Parse.
                            var networkCoordinates          = ID.InterfaceCoordinates.TryParse((string)networkReader["Coordinates"]);
                            var networkSettings             = (string)networkReader["SettingsJson"];
                            var fieldBusCommunicationPolicy = (FieldBusCommunicationSettings) networkReader["FieldBusCommunicationSettings"];
                            // The column value is turned into text with ToString before
                            // Deserialize, whatever type the column has.
                            var fieldbusPolicy              = Dalvato.Go.BusinessObjects.Settings.FieldbusPolicy.Deserialize(networkReader["FieldBusPolicy"].ToString());
                            var network                     = new LeanNetworkDefinition(networkCoordinates, Dalvato.Go.BusinessObjects.Settings.InterfaceSettings.FromJson(networkSettings))
                            {
                                Policy               = fieldbusPolicy,
                                FieldBusSettings     = fieldBusCommunicationPolicy
                            };

                            equipment.AddNetwork(network);
                        }

                    // Reached only after both readers have been consumed, pairing the
                    // ReopenConnection call made before the device query.
                    ReleaseState(LeanActivityStatus.LoadHistoricalHierarchy);

                    return equipment;
                }
            }
        }

        #endregion

        #region Resource

        /// <summary>
        /// Returns the descriptor parsed from the first matching TemplateJson row, or null if none
        /// matches. Both return paths call ReleaseState to pair the ReopenConnection at the start.
        /// LoadEquipment calls this once per matching resource while its device reader is still
        /// open.
        /// </summary>
        private LeanResourceDescriptor FindResourceDescriptor(ID.ResourceCoordinates coordinates)
        {
            ReopenConnection(LeanActivityStatus.LoadHistoricalHierarchy);

            using (var cmd = new SqlCommand())
            {
                cmd.Connection = this.Connection;
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = "SELECT TemplateJson FROM ResourceDescriptors WHERE ResourceCoordinates = @Coordinates";
                // The coordinate text is bound as an NVarChar parameter of size 250.
                cmd.Parameters.Add("@Coordinates", System.Data.SqlDbType.NVarChar, 250).Value = coordinates.ToString();

                using (var reader = cmd.ExecuteReader())
                    if (!reader.Read())
                    {
                        ReleaseState(LeanActivityStatus.LoadHistoricalHierarchy);
                        return null;
                    }
                    else
                    {
                        var resourceDescriptor = LeanResourceDescriptor.FromJson((string)reader["TemplateJson"]);
                        ReleaseState(LeanActivityStatus.LoadHistoricalHierarchy);
                        return resourceDescriptor;
                    }
            }
        }

        #endregion

        #region Variations

        /// <summary>
        /// Picks a query window length so that each window stays within a budget of 100000 records
        /// shared across resourcesCount resources. Expected records are the interval divided by the
        /// archive RegistrationInterval, plus one per minute when variations are included. Example:
        /// 1000 resources give a budget of 100 per resource. A 24-hour interval at a one-minute
        /// registration interval with variations expects 1440 + 1440 = 2880 records, so the ratio
        /// is 100/2880 and the step is about 50 minutes, which Between then holds to the one-hour
        /// minimum.
        /// </summary>
        private TimeSpan CalculateQueryStep(int resourcesCount, DT.TimeInterval interval, bool includeVariations)
        {
            var minimumStep           = TimeSpan.FromHours(1.0);
            // This is integer division, so more than 100000 resources gives zero and the next line
            // returns the one-hour minimum.
            var maxRecordsPerResource = 100000 / Utilities.NoLessThan(resourcesCount, 1);

            if (maxRecordsPerResource == 0) return minimumStep;

            var expectedRecords       = 1.0 * interval.Span.TotalMilliseconds / Utilities.NoLessThan(GS.GenericSettings.ArchiveControl.Value.RegistrationInterval.TotalMilliseconds, 1.0);

            if (includeVariations)
            {
                var variationStep     = TimeSpan.FromMinutes(1.0);
                var variationRecords  = 1.0 * interval.Span.TotalMilliseconds / Utilities.NoLessThan(variationStep.TotalMilliseconds, 1.0);
                expectedRecords      += variationRecords;
            }

            var step                  = interval.Span;
            // When the estimate fits the budget, the whole interval is kept as one step, subject
            // only to the one-day upper bound passed to Between.
            if (expectedRecords > maxRecordsPerResource)
            {
                var ratio             = maxRecordsPerResource / Utilities.NoLessThan(expectedRecords, 1.0);
                step                  = DateTimeHelper.Multiply(step, ratio);
            }

            return Utilities.Between(step, minimumStep, TimeSpan.FromDays(1.0));
        }

        /// <summary>
        /// Calls ReadBatch up to three times, sleeping one second after each of the first two
        /// failures. Each failure is logged with the profile name, the interval, and whether
        /// variations or sampling were requested. After the third failure it logs once more and
        /// rethrows the original exception with throw, keeping its stack trace.
        /// </summary>
        private BH.LeanDataBatch FetchBatchWithRetry(BH.LeanDataQueryArguments search)
        {
            //Per ogni richiesta facciamo retry fino a 3 volte
            var waitingInterval = TimeSpan.FromSeconds(1);

            BH.LeanDataBatch result = null;
            var tryAttempts         = 3;
            var success             = false;
            do
            {
                try { result = ReadBatch(search); success = true; }
                catch (Exception e)
                {
                    tryAttempts--;
                    var retrievalKind = search.LoadVariations ? "Variations" : "Sampling";
                    var operation     = "Lean data query";

                    if (tryAttempts == 0)
                    {
                        LogError(string.Format("{0}: {3} retrieval failed for profile {1} in {2}.", operation, search.Profile.Name, search.QueryInterval, retrievalKind), e);
                        throw;
                    }

                    LogError(string.Format("{0}: {3} retrieval failed for profile {1} in {2}. {4} attempts left, retrying in {5}.", operation, search.Profile.Name, search.QueryInterval, retrievalKind, tryAttempts, waitingInterval), e);
                    Thread.Sleep(waitingInterval);
                }
            }
            while (!success);

            return result;
        }

        /// <summary>
        /// Finds the most recent synchronous coalescence for the query and changes search in place.
        /// With the default three attempts it reads the original interval, then windows shifted 6
        /// and 12 hours earlier, with variations off. If none of these holds a sync, it restores
        /// the original interval, turns variations on, and builds a StartingCoalescence from the
        /// last asynchronous record, with its timestamp trimmed by TrimToDailyIncrement using
        /// SynchronousStep. Passing zero attempts returns null without any read.
        /// </summary>
        private BH.LeanDataCoalescence FindLastCoalescence(BH.LeanDataQueryArguments search, int tryAttempts = 3)
        {
            if (0 == tryAttempts)
                return null;

            // Nel caso di Sampling recuperiamo il DataSync
            // Lo facciamo in modo robusto cercando a ritroso fino a 3 volte
            var originalInterval = search.QueryInterval;

            for (var tryAttemptsIncluded = tryAttempts; tryAttemptsIncluded > 0; tryAttemptsIncluded--)
            {
                search.LoadVariations = false;
                // On a hit, search goes back to the caller with LoadVariations false and
                // QueryInterval possibly still shifted back.
                var coalescence = ReadBatch(search).GetLastSync();

                if (coalescence != null) return coalescence;
                else search.QueryInterval = new DT.TimeInterval(search.QueryInterval.Since - TimeSpan.FromHours(6.0), search.QueryInterval.Until - TimeSpan.FromHours(6.0));
            }

            // Caso estremo in cui per 3 tentativi non abbiamo trovato sync nel passato
            search.LoadVariations       = true;
            // The loop leaves the interval shifted: after three misses it sits 18 hours earlier,
            // so it is restored here before the fallback read.
            search.QueryInterval       = originalInterval;
            var asyncRecordData         = ReadBatch(search).GetLastAsync();

            // With no asynchronous record either, the result is null, the same as when tryAttempts
            // is zero.
            if (asyncRecordData == null) return null;

            var timestamp               = DateTimeHelper.TrimToDailyIncrement(asyncRecordData.Timestamp, search.SynchronousStep);

            // The hierarchy is cast to NW.IGeneralHierarchy; a hierarchy of another type makes
            // this cast throw InvalidCastException.
            return BH.LeanDataCoalescence.Create((NW.IGeneralHierarchy)search.Hierarchy, timestamp, BH.CoalescenceType.StartingCoalescence);
        }

        #endregion
    }
}
