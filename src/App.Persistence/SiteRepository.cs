/*
 * Reads and writes sites and their interfaces, devices and resources in a SQL database, using the
 * connection of the parent persistence. Loading works top-down. A site row comes from a cache or
 * from the newest row, and then interfaces, devices and resources are read in a chain in which
 * each step checks LoadSiteOptions before calling the next. Saving updates the site row and
 * inserts each dirty child inside one transaction, retrying until an attempt runs through, while
 * lighter methods rewrite only user-defined columns or single site fields. Insert, update and
 * per-site select commands are prepared once per repository and kept in fields. Most public
 * operations bracket their work with SetOrdinal and SetValue on a ConfigurationActivityStatus.
 */
namespace App.Persistence
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;

    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.BusinessObjects.Settings;
    using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
    using Dalvato.Go.Business;
    using Dalvato.Go.Business.Data.Serializers;
    using Dalvato.Go.Business.Network;
    using Dalvato.Go.Business.Network.Logical;
    using Dalvato.Go.Business.Network.Physical;
    using Dalvato.Go.Common;
    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.Constants.Exceptions;
    using Dalvato.Go.Constants.Exceptions.Devices;
    using Dalvato.Go.Persistence.Manager;
    using Dalvato.Go.Persistence.Sql;
    using Dalvato.Go.Trace;

    /// <summary>Used to manage <see cref="CompactSite"/>s on the Sql database.</summary>
    internal sealed class SiteRepository : PersistenceRepositoryBase
    {
        #region Constants

        /// <summary>
        /// UPDATE used by UpdateDevices. It rewrites only the three user-defined columns of one
        /// device row, matched by ID, so the columns written at insert time keep their values. The
        /// parameter names here must match the ones UpdateDevices adds.
        /// </summary>
        private const string DeviceUpdateCommandText = @"UPDATE [Devices]
                 SET [UserDefinedLongName]    = @UserDefinedLongName,
                     [UserDefinedShortName]   = @UserDefinedShortName,
                     [UserDefinedIsPreferred] = @UserDefinedIsPreferred
               WHERE [ID]                     = @ID";

        /// <summary>
        /// UPDATE used by UpdateResources for the seven user-defined columns of one resource row,
        /// matched by ID. Origin, coordinates, historical metadata and the other inserted columns
        /// are not touched by it.
        /// </summary>
        private const string ResourceUpdateCommandText = @"UPDATE [Resources]
                 SET [UserDefinedLongName]    = @UserDefinedLongName,
                     [UserDefinedShortName]   = @UserDefinedShortName,
                     [UserDefinedAlarmDelay]  = @UserDefinedAlarmDelay,
                     [UserDefinedIsPreferred] = @UserDefinedIsPreferred,
                     [UserDefinedColor]       = @UserDefinedColor,
                     [UserDefinedHighThreshold]          = @UserDefinedHighThreshold,
                     [UserDefinedLowThreshold]           = @UserDefinedLowThreshold
               WHERE [ID]                     = @ID";

        /// <summary>
        /// SELECT used by LoadResources, which reads the result through ResourceColumn ordinals
        /// rather than column names. The column order here must therefore stay exactly in step with
        /// that enum. Inserting or moving a column shifts every later ordinal, and LoadResources
        /// would then read the wrong fields.
        /// </summary>
        private const string ResourceSelectCommandText = @"SELECT [ID],
                 [IDSites],
                 [Origin],
                 [Coordinates],
                 [NameCode],
                 [ResourceType],
                 [DataValueType],
                 [ShortName],
                 [MeasurementUnitCode],
                 [IsOnline],
                 [Labels],
                 [HasToBeSaved],
                 [HistoricalValueTypeLength],
                 [HistoricalDecimalPosition],
                 [HistoricalIsSigned],
                 [UserDefinedLongName],
                 [UserDefinedShortName],
                 [UserDefinedAlarmDelay],
                 [UserDefinedIsPreferred],
                 [UserDefinedColor],
                 [UserDefinedHighThreshold],
                 [UserDefinedLowThreshold]
            FROM [Resources]
           WHERE [IDSites] = @IDSites";

        #endregion

        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="SiteRepository"/> class.</summary>
        /// <param name="parent">The owning persistence.</param>
        internal SiteRepository(PersistenceBase parent) : base(parent)
        {
        }

        #endregion

        #region Delete

        /// <summary>Deletes the specified <paramref name="site"/> from the database.</summary>
        /// <param name="site">The <see cref="Site"/> to interact with.</param>
        public void DeleteSite(CompactSite site)
        {
            // Stays null when GenericSettings.UseTransactions is off. In that case Persist
            // receives null, and the null checks below skip commit, rollback and dispose.
            SqlTransaction transaction = null;

            // Exceptions are rolled back and rethrown without being traced, so the caller is told
            // when the Site was not deleted.
            try
            {
                // Opens the DeleteSite status. The matching SetValue sits in finally, so the
                // status is closed whether the delete commits, rolls back or throws.
                this.SetOrdinal(ConfigurationActivityStatus.DeleteSite);
                transaction = (bool)GenericSettings.UseTransactions ? this.Connection.BeginTransaction() : null;
                // Only the [Sites] table is named in this statement, and no @Id parameter is added
                // here. Binding it is left to Persist, which also receives the transaction.
                this.Persist(site, transaction, @"DELETE FROM [Sites] WHERE [ID] = @Id");

                // no Exception, can commit
                if (transaction != null)
                {
                    transaction.Commit();
                }
            }
            catch (Exception)
            {
                // Exception: rollback the database
                if (transaction != null)
                {
                    // Rollback can only happen when a transaction exists. Without one, whatever
                    // Persist already executed stays in the database.
                    transaction.Rollback();
                }

                throw;
            }
            finally
            {
                // closes the transaction
                if (transaction != null)
                {
                    // The transaction is disposed after Commit or Rollback on every path, before
                    // the activity status is closed.
                    transaction.Dispose();
                }

                this.SetValue(ConfigurationActivityStatus.DeleteSite);
            }
        }

        #endregion

        #region Save

        /// <summary>Saves the specified <paramref name="site"/>.</summary>
        /// <param name="site">The <see cref="Site"/> to save.</param>
        public void SaveSite(CompactSite site)
        {
            // A clean site returns at once, without opening any status or transaction.
            if (!site.PersistenceState.IsDirty) 
            {
                return;
            }

            // The transaction allows to send just one command
            // and this command is a composition of queries.
            // If any gets wrong, the Rollback function is called to restore the initial state of database.
            SqlTransaction transaction = null;
            // bContinue turns true only after an attempt runs through without an exception. Any
            // exception leaves it false and the loop starts a new attempt, so this method returns
            // only after one attempt completes.
            bool bContinue = false;
            while (!bContinue)
            {
                try
                {
                    // Both statuses are opened at the start of each attempt and closed in its
                    // finally block, so a retried save opens and closes them once per attempt.
                    this.SetOrdinal(ConfigurationActivityStatus.SaveSite);
                    this.SetOrdinal(ConfigurationActivityStatus.KeepOpen);

                    // Here the transaction comes from ValueConverter, whereas DeleteSite and
                    // SaveSiteChildren consult GenericSettings.UseTransactions. The null checks
                    // below still allow for a null result.
                    transaction = ValueConverter.BeginTransaction(this.Connection);
                    // The site row is written first, then interfaces, devices and resources. Each
                    // child insert takes [IDSites] from its owner's PersistenceState.Id, which the
                    // site already holds because its row is updated here, not inserted.
                    this.SaveSite(site, transaction);
                    this.SaveInterfaces(site, transaction);
                    this.SaveDevices(site, transaction);
                    this.SaveResources(site, transaction);

                    // no Exception, can commit
                    if (transaction != null)
                    {
                        transaction.Commit();
                    }

                    // Consolidate runs only after Commit has returned. A failing commit therefore
                    // goes to the catch block instead of leaving the site consolidated.
                    site.PersistenceState.Consolidate();
                    bContinue = true;
                }
                catch (Exception)
                {
                    bContinue = false;

                    // Exception: rollback the database
                    if (transaction != null)
                    {
                        transaction.Rollback();
                        // The rollback drops every row this attempt wrote, so the site and the children it
                        // marked clean are marked dirty again, and the next attempt writes them anew.
                        site.PersistenceState.Stain();
                        foreach (CompactInterface iface in site.Interfaces) iface.PersistenceState.Stain();
                        foreach (CompactDevice device in site.Devices) device.PersistenceState.Stain();
                        foreach (CompactResource resource in site.Resources) resource.PersistenceState.Stain();
                    }

                    // Wait for a few moments before retrying to get a chance for other threads to access the database
                    System.Threading.Thread.Sleep(100);
                }
                finally
                {
                    // closes the transaction
                    if (transaction != null)
                    {
                        transaction.Dispose();
                    }

                    this.SetValue(ConfigurationActivityStatus.SaveSite);
                    this.SetValue(ConfigurationActivityStatus.KeepOpen);
                }
            }

            // TrySaveSite repeats the plain UPDATE of the site row every 100 ms until it returns
            // true. It returns true at once for a site that is no longer dirty.
            while (!this.TrySaveSite(site))
            {
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>Saves the user-defined data of the devices and resources of the specified <paramref name="site"/>.</summary>
        /// <param name="site">The <see cref="Site"/> whose devices and resources are saved.</param>
        public void SaveSiteChildren(CompactSite site)
        {
            // Null when GenericSettings.UseTransactions is off, as in DeleteSite. The updates then
            // run straight on the connection.
            SqlTransaction transaction = null;

            try
            {
                // Reports under the same SaveSite status as the full save.
                this.SetOrdinal(ConfigurationActivityStatus.SaveSite);
                transaction = (bool)GenericSettings.UseTransactions ? this.Connection.BeginTransaction() : null;
                // Devices are updated before resources, within one transaction when there is one.
                // Both methods only rewrite the user-defined columns of rows that already have
                // IDs, and they skip clean items.
                this.UpdateDevices(site.Devices, transaction);
                this.UpdateResources(site.Resources, transaction);

                // no Exception, can commit
                if (transaction != null)
                {
                    transaction.Commit();
                }
            }
            catch (Exception)
            {
                // Exception: rollback the database
                if (transaction != null)
                {
                    // Unlike DeleteSite, the exception is not rethrown after the rollback. The
                    // method returns normally whether or not the updates were kept.
                    transaction.Rollback();
                }
            }
            finally
            {
                // closes the transaction
                if (transaction != null)
                {
                    transaction.Dispose();
                }

                this.SetValue(ConfigurationActivityStatus.SaveSite);
            }
        }

        #endregion

        #region Load

        /// <summary>Loads the mask stored in the specified <paramref name="site"/>.</summary>
        /// <param name="site">Site containing the mask to load.</param>
        /// <returns>A byte array containing the mask. <br />
        /// <i>null</i> is returned if the mask is not found.
        /// </returns>
        public byte[] LoadDamConfiguration(CompactSite site)
        {
            // This method has no SetOrdinal bracket. It runs its SELECT on the repository
            // connection as it is.
            using (var sqlCommand = new SqlCommand())
            {
                sqlCommand.Connection = this.Connection;
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = @"SELECT [DamConfiguration] FROM [Sites] WHERE [ID] = @ID";

                // The site's persistence ID selects the row. An ID with no row leaves Read false
                // and falls through to the null return below.
                sqlCommand.Parameters.Add("@ID", SqlDbType.Int).Value = site.PersistenceState.Id;

                using (var sqlReader = sqlCommand.ExecuteReader())
                {
                    // Only the first row is read. Its [DamConfiguration] value is converted by
                    // ValueConverter.CastByteArray, whatever the stored value is.
                    if (sqlReader.Read())
                    {
                        // the mask has been successfully retrieved
                        return ValueConverter.CastByteArray(sqlReader["DamConfiguration"]);
                    }
                }
            }

            // In any other case something went wrong and we return null
            return null;
        }

        /// <summary>Loads the <see cref="Site">Site</see> with the specified <paramref name="siteId"/>.</summary>
        /// <param name="siteId">The ID of the <see cref="Site"/> to be loaded. 
        /// If <paramref name="siteId"/> is <see langword="null"/>, the most recent Site will be loaded.</param>
        /// <param name="options">Choose which part of the Site to load.</param>
        /// <param name="trackActivity">If true, the method notifies its progress through the configuration activity status.</param>
        /// <returns>A <see cref="CompactSite">Site</see>.</returns>
        public CompactSite LoadSite(int? siteId, LoadSiteOptions options, bool trackActivity)
        {
            try
            {
                // LoadSites passes false here, so a batch load reports only the outer LoadSites
                // status, not one status per site.
                if (trackActivity)
                {
                    this.SetOrdinal (ConfigurationActivityStatus.LoadSite);
                }

                // A given ID goes through the cache. A null ID reads the row with the highest ID
                // through LoadMostRecentSite, which always sets ValidEndTime to MaxSqlCeDate
                // instead of the stored value.
                var site = siteId.HasValue ? this.GetCachedSite (siteId.Value) : this.LoadMostRecentSite ();

                if (site == null)
                {
                    return null;
                }

                // BeginEdit reports whether the site was already in an edit. On both normal return
                // paths below, EndEdit is called only if this call started the edit, so an edit
                // opened by a caller stays open.
                bool wasEditing = site.BeginEdit ();

                // NetworkOnly returns the Site row alone, without interfaces, devices or
                // resources, closing the edit it opened first.
                if (options == LoadSiteOptions.NetworkOnly)
                {
                    if (!wasEditing)
                    {
                        site.EndEdit ();
                    }

                    return site;
                }

                // The options form a ladder. At least EverythingButDevices loads interfaces,
                // LoadLogicalInterfaces goes on to devices at least at OnlyInterfaces, and
                // LoadPhysicalDevices goes on to resources at least at OnlyDevices. The numeric
                // order of the enum values, not their names, decides how deep loading goes.
                if (options >= LoadSiteOptions.EverythingButDevices)
                {
                    this.LoadLogicalInterfaces (site, options);
                }

                if (!wasEditing)
                {
                    site.EndEdit ();
                }

                return site;
            }
            catch (Exception ex)
            {
                // Any exception is traced at ERROR and turned into a null result, which LoadSites
                // skips. This includes the ArgumentOutOfRangeException thrown for an unknown
                // Origin in a child row.
                Tracer.Trace (TraceScopeExtender.Scope (TraceLevel.ERROR, TraceScopes.Persistence), "SqlSiteWrapper.LoadSite raised an exception: ", ex);

                return null;
            }
            finally
            {
                // The status is closed only if it was opened, mirroring the check at the start.
                if (trackActivity)
                {
                    this.SetValue (ConfigurationActivityStatus.LoadSite);
                }
            }
        }

        /// <summary>Loads all Sites in the specified time interval.</summary>
        /// <param name="siteInterval">The time interval.</param>
        /// <param name="options">Choose which part of the Site to load.</param>
        /// <param name="maxSiteCount">Maximum number of Sites to retrieve. 0 means unlimited.</param>
        /// <returns>A list with all the vaild Sites in the specified time interval.</returns>
        public List<CompactSite> LoadSites (TimeInterval siteInterval, LoadSiteOptions options, int maxSiteCount = 0)
        {
            // Sites are added in reader order and sorted at the end, before being returned.
            List<CompactSite> sites = new List<CompactSite>();
            // A maxSiteCount of 0 or less drops both clauses. A positive value, for example 5,
            // yields " TOP 5" with "ORDER BY ID DESC", which selects the five rows with the
            // highest IDs.
            string topClause = (maxSiteCount <= 0) ? "" : string.Format (" TOP {0}", maxSiteCount);
            string orderClause = (maxSiteCount <= 0) ? "" : "ORDER BY ID DESC";

            try
            {
                this.SetOrdinal (ConfigurationActivityStatus.LoadSites);
                using (var sqlCommand = new SqlCommand ())
                {
                    // TimeInterval.Always means no WHERE clause and no parameters at all.
                    bool isAlways = siteInterval == TimeInterval.Always;
                    // The WHERE clause keeps a site unless it lies wholly outside the interval. A
                    // site is dropped if it ended before Since, if it started and ended after
                    // Until, or if it is open-ended and started after Until. With Since 10:00 and
                    // Until 12:00: a site from 08:00 to 09:00 is dropped, 09:00 to 11:00 is kept,
                    // an open site from 11:00 is kept and an open site from 13:00 is dropped.
                    string commandText = isAlways ?

                            // Select all Sites
                            string.Format (@"SELECT {0} [ID], [ValidStartTime], [ValidEndTime], [HasData], [HistoricalSerializerVersion]
                FROM [Sites]
                {1}", topClause, orderClause):
                        
                            // Select only Sites comprised between startTime and endTime
                            string.Format (@"SELECT {0} [ID], [ValidStartTime], [ValidEndTime], [HasData], [HistoricalSerializerVersion]
                FROM [Sites]
               WHERE NOT (
                           ([ValidStartTime] < @ValidStartTime  AND 
                            [ValidEndTime]   < @ValidStartTime2 AND
                            [ValidEndTime]   IS NOT NULL) 
                         OR
                           ([ValidStartTime] > @ValidEndTime    AND 
                            [ValidEndTime]   > @ValidEndTime2   AND
                            [ValidEndTime]   IS NOT NULL)
                         OR
                           ([ValidStartTime] > @ValidEndTime3   AND 
                            [ValidEndTime]   IS NULL)
                         )
               {1}", topClause, orderClause);

                    sqlCommand.Connection = this.Connection;
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.CommandText = commandText;

                    if (!isAlways)
                    {
                        // Each placeholder in the text has its own parameter. Since therefore
                        // fills two parameters and Until fills three, with identical values.
                        sqlCommand.Parameters.Add ("@ValidStartTime", SqlDbType.DateTime).Value = siteInterval.Since;
                        sqlCommand.Parameters.Add ("@ValidStartTime2", SqlDbType.DateTime).Value = siteInterval.Since;
                        sqlCommand.Parameters.Add ("@ValidEndTime", SqlDbType.DateTime).Value = siteInterval.Until;
                        sqlCommand.Parameters.Add ("@ValidEndTime2", SqlDbType.DateTime).Value = siteInterval.Until;
                        sqlCommand.Parameters.Add ("@ValidEndTime3", SqlDbType.DateTime).Value = siteInterval.Until;
                    }

                    using (var sqlReader = sqlCommand.ExecuteReader())
                    {
                        // Each row's ID is loaded in full through LoadSite with tracking off,
                        // while this reader is still open on the same connection. A null result,
                        // from a missing row or a failed load, is skipped, so the list can be
                        // shorter than the number of rows read.
                        while (sqlReader.Read())
                        {
                            var site = this.LoadSite(ValueConverter.ToInt32(sqlReader["ID"]), options, false);

                            if (site != null)
                            {
                                sites.Add(site);
                            }
                        }
                    }
                }

                // The DESC order in the query serves only the TOP selection. Sort then reorders
                // the list by CompactSite's own comparison.
                sites.Sort ();
                return sites;
            }
            catch (Exception ex)
            {
                // A failure returns an empty list instead of the sites loaded before the error.
                Tracer.Trace (TraceScopeExtender.Scope (TraceLevel.ERROR, TraceScopes.Persistence), "SqlSiteWrapper.LoadSite raised an exception: ", ex);
                return new List<CompactSite> ();
            }
            finally
            {
                this.SetValue (ConfigurationActivityStatus.LoadSites);
            }
        }

        /// <summary>Loads the interfaces stored in the database, without binding them to a Site.</summary>
        /// <returns>The list of the interfaces.</returns>
        public List<CompactInterface> LoadAllInterfaces ()
        {
            List<CompactInterface> interfaces = new List<CompactInterface> ();
            // Reports under the LoadSites status. The SetValue at the end is reached only when the
            // whole read completes without an exception.
            this.SetOrdinal (ConfigurationActivityStatus.LoadSites);

            using (var sqlCommand = new SqlCommand ())
            {
                sqlCommand.Connection = this.Connection;
                sqlCommand.CommandType = CommandType.Text;
                // There is no [IDSites] filter, so interface rows from every site are returned.
                sqlCommand.CommandText = @"SELECT [ID], [Origin], [Coordinates], [Settings], [FieldbusSettings] FROM [Interfaces]";

                using (var sqlReader = sqlCommand.ExecuteReader ())
                {
                    while (sqlReader.Read ())
                    {
                        CompactInterface iface;
                        var origin = (OriginType)ValueConverter.ToInt16 (sqlReader ["Origin"]);
                        var coordinates = InterfaceCoordinates.TryParse (ValueConverter.ToString (sqlReader ["Coordinates"]));

                        // An Origin other than Physical or Logical leaves iface null, and the row
                        // is skipped. LoadLogicalInterfaces throws in the same case instead.
                        switch (origin)
                        {
                            case OriginType.Physical:
                                // Only physical rows read [Settings] and [FieldbusSettings].
                                // Settings is XML decoded by SettingsXmlCodec, and
                                // FieldbusSettings is a small integer cast to the enum.
                                var settings = SettingsXmlCodec.FromXml (ValueConverter.ToString (sqlReader ["Settings"]));
                                var fieldbusSettings = (FieldBusCommunicationSettings)ValueConverter.ToInt16 (sqlReader ["FieldbusSettings"]);

                                iface = new PhysicalInterface (coordinates, settings, fieldbusSettings);
                                break;

                            case OriginType.Logical:
                                iface = new LogicalInterface (coordinates);
                                break;

                            default:
                                iface = null;
                                break;
                        }

                        if (iface != null)
                        {
                            // No site is loaded by this method, so each interface is left without
                            // one. IsVolatile is cleared, as LoadLogicalInterfaces and
                            // SaveInterfaces also do.
                            iface.Site = null;
                            iface.IsVolatile = false;
                            iface.PersistenceState.SetId (ValueConverter.ToInt32 (sqlReader ["ID"]));

                            interfaces.Add (iface);
                        }
                    }
                }
            }

            this.SetValue (ConfigurationActivityStatus.LoadSites);
            return interfaces;
        }

        /// <summary>Saves the mask bytes in the Site <paramref name="site"/>.</summary>
        /// <param name="site">Site that shall contain the mask.</param>
        /// <param name="maskContent">Mask data.</param>
        public void SaveDamConfiguration (CompactSite site, byte[] maskContent)
        {
            try
            {
                // Writes under the SaveSite status, which is closed in finally whether the update
                // succeeds or throws.
                this.SetOrdinal(ConfigurationActivityStatus.SaveSite);

                using (var sqlCommand = new SqlCommand())
                {
                    sqlCommand.Connection = this.Connection;
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.CommandText = @"UPDATE [Sites] 
                 SET [DamConfiguration] = @DamConfiguration
               WHERE [ID]               = @ID";

                    // The row is chosen by the site's persistence ID. If no row matches, the
                    // UPDATE changes nothing and Consolidate still runs.
                    sqlCommand.Parameters.Add("@ID", SqlDbType.Int).Value = site.PersistenceState.Id;
                    sqlCommand.Parameters.Add("@DamConfiguration", SqlDbType.VarBinary).Value = maskContent;

                    var result = sqlCommand.ExecuteNonQuery();
                    site.PersistenceState.Consolidate();
                }
            }
            catch (Exception)
            {
                // The catch only rethrows. A failure reaches the caller after finally has closed
                // the status.
                throw;
            }
            finally
            {
                this.SetValue(ConfigurationActivityStatus.SaveSite);
            }
        }

        /// <summary>Normalizes the sites' sequence so there are no jumps.  
        /// The last Site (if present) gets assigned a date of '31/12/9999'. Each Site is then saved.</summary>
        /// <param name="sites">List of sites to be normalized.</param>
        public void SaveSites(List<CompactSite> sites)
        {
            // Sorting first makes sites[i + 1] the successor of sites[i] in CompactSite's
            // ordering, which the end-time adjustment below relies on.
            sites.Sort();

            //
            // Adjust all Sites except the most recent by setting their 
            // ValidEndTime :=  the ValidStartTime of its successor - 1 millisec
            //
            for (int i = 0; i < sites.Count - 1; i++)
            {
                // Each site is edited inside its own BeginEdit/EndEdit pair. An edit already open
                // on a site is left open.
                bool wasEditing = sites[i].BeginEdit ();

                // Only open-ended sites are closed, and a site whose end time is already set keeps
                // it. For example, a successor starting at 08:00:00.000 gives this site an end of
                // 07:59:59.999.
                if (DateTimeHelper.IsNever(sites[i].ValidEndTime))
                {
                    sites[i].ValidEndTime = sites[i + 1].ValidStartTime - TimeSpan.FromMilliseconds(1);
                    
                    // The change is only traced, with the site's ID and both times. The database
                    // is written later, by TrySaveSite in the final loop.
                    TraceFormat(@"UPDATE [Sites] 
                                          SET ValidEndTime = @ValidEndTime   
                                        WHERE ID           = @ID", 
                                        new object[] { sites[i].PersistenceState.Id, sites[i].ValidStartTime, sites[i].ValidEndTime });
                }

                if (!wasEditing)
                {
                    sites[i].EndEdit ();
                }
            }

            //
            // Adjust the most recent Site by setting its ValidEndTime = '31/12/9999'
            //
            try
            {
                // The most recent site is the row with the highest ID in the database, not the
                // last entry of the sorted list. It is adjusted only if the list holds a site
                // equal to it. The list's own instance is then edited, so the change reaches the
                // database in the loop below.
                CompactSite lastSite = LoadMostRecentSite();
                if (lastSite != null)
                {
                    if (sites.Contains(lastSite))
                    {
                        lastSite = sites[sites.IndexOf(lastSite)];
                        // A site that is already open-ended keeps its end time. Otherwise its end
                        // becomes MaxSqlCeDate.
                        if (!DateTimeHelper.IsNever(lastSite.ValidEndTime))
                        {
                            lastSite.BeginEdit();
                            lastSite.ValidEndTime = DateTimeHelper.MaxSqlCeDate;
                            lastSite.EndEdit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while adjusting the last site is traced as a warning only, and the
                // save loop below still runs.
                Tracer.Trace((TraceScope)TraceLevel.WARNING, "SiteRepository.SaveSites raised an exception: ", ex);
            }

            foreach (CompactSite site in sites)
            {
                // Each site is saved through TrySaveSite, which skips clean sites. Its bool result
                // is not checked here, and the loop goes on to the next site either way.
                this.TrySaveSite(site);
            }
        }

        /// <summary>Saves the properties of the specified <paramref name="site"/>.</summary>
        /// <param name="site">Site to be saved.</param>
        /// <returns><i>true</i> if the save operation completed successfully.</returns>
        public bool TrySaveSite(CompactSite site) 
        {
            // Returns true for a clean site without opening the status or touching the database.
            // This is what lets the retry loop in SaveSite end at once after a consolidated save.
            if (!site.PersistenceState.IsDirty)
            {
                return true;
            }

            // result stays true unless the UPDATE or Consolidate throws. Exceptions are caught
            // here and show up only as the false return.
            bool result = true;
            try
            {
                this.SetOrdinal(ConfigurationActivityStatus.SaveSite);

                using (var sqlCommand = new SqlCommand())
                {
                    sqlCommand.Connection = this.Connection;
                    sqlCommand.CommandType = CommandType.Text;
                    // Writes the four site columns by ID as a plain UPDATE, outside any
                    // transaction.
                    sqlCommand.CommandText = @"UPDATE [Sites] 
                 SET [ValidStartTime] = @ValidStartTime,
                     [ValidEndTime]   = @ValidEndTime,
                     [HasData]        = @HasData,
                     [HistoricalSerializerVersion] = @HistoricalSerializerVersion
               WHERE [ID]             = @ID";

                    sqlCommand.Parameters.Add("@ID", SqlDbType.Int).Value = site.PersistenceState.Id;

                    sqlCommand.Parameters.Add("@ValidStartTime", SqlDbType.DateTime).Value = ValueConverter.Cast(site.ValidStartTime, false);
                    // Only exactly DateTime.MaxValue is sent as null. Any other end time, however
                    // late, is sent as a date.
                    DateTime? validEndTime = site.ValidEndTime == DateTime.MaxValue ? (DateTime?)null : site.ValidEndTime;
                    sqlCommand.Parameters.Add("@ValidEndTime", SqlDbType.DateTime).Value = ValueConverter.Cast(validEndTime, true);

                    sqlCommand.Parameters.Add("@HasData", SqlDbType.Bit).Value = site.HasData;

                    sqlCommand.Parameters.Add("@HistoricalSerializerVersion", SqlDbType.SmallInt).Value = site.HistoricalSerializer.Version;

                    var rowsAffected = sqlCommand.ExecuteNonQuery();
                    // Consolidate runs once ExecuteNonQuery returns, even when no row matched the
                    // ID.
                    site.PersistenceState.Consolidate();
                }
            }
            catch (Exception)
            {
                result = false;
            }
            finally
            {
                this.SetValue(ConfigurationActivityStatus.SaveSite);
            }

            return result;
        }

        #endregion

        #region Private methods

        /// <summary>Saves the properties of the specified <paramref name="site"/> within the specified transaction.</summary>
        /// <param name="site">Site to be saved.</param>
        /// <param name="transaction">A SqlTransaction.</param>
        private void SaveSite(CompactSite site, SqlTransaction transaction)
        {
            // Shares the early return of the public overload, so a clean site adds no statement to
            // the transaction.
            if (!site.PersistenceState.IsDirty)
            {
                return;
            }

            using (SqlCommand cmd = new SqlCommand())
            {
                // The command uses the transaction's connection when there is one and is enlisted
                // through cmd.Transaction. SqlClient refuses to run a command that is not enlisted
                // on a connection with a pending local transaction.
                cmd.Connection = transaction != null ? transaction.Connection : this.Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = @"UPDATE [Sites] 
                              SET ValidStartTime = @ValidStartTime,
                                  ValidEndTime   = @ValidEndTime,
                                  HasData        = @HasData,
                                  HistoricalSerializerVersion = @HistoricalSerializerVersion
                            WHERE ID             = @ID";

                cmd.Transaction = transaction;

                // Dates are converted with ToDbDateTime and ToNullableDbDateTime here, while
                // TrySaveSite uses ValueConverter.Cast and its own DateTime.MaxValue check.
                cmd.Parameters.Add("@ValidStartTime", SqlDbType.DateTime).Value = ValueConverter.ToDbDateTime(site.ValidStartTime); 
                cmd.Parameters.Add("@ValidEndTime", SqlDbType.DateTime).Value = ValueConverter.ToNullableDbDateTime(site.ValidEndTime);
                cmd.Parameters.Add("@HasData", SqlDbType.Bit).Value = site.HasData;
                // A site with no serializer version gets
                // HistoricalSerializerLibrary.LastSerializerVersion, so the stored row always
                // holds a version after this save.
                cmd.Parameters.Add("@HistoricalSerializerVersion", SqlDbType.Int).Value = site.HistoricalSerializerVersion ?? HistoricalSerializerLibrary.LastSerializerVersion;

                var result = cmd.ExecuteNonQuery();
                // Consolidate receives the result of ExecuteCommand for the same transaction, as
                // the child inserts do. The update count in result is not used.
                site.PersistenceState.Consolidate(this.ExecuteCommand(transaction));
            }
        }

        /// <summary>
        /// Reads every [Devices] row of the site, physical or logical, adds a device object to the
        /// site for each one, and then moves on to resources if the options allow.
        /// </summary>
        private void LoadPhysicalDevices (CompactSite site, LoadSiteOptions options)
        {
            // The first call builds the command, binds it to the repository connection, sets this
            // site's ID and prepares it. Later calls only replace @IDSites, so the command keeps
            // the connection it was first given.
            if (ReferenceEquals (this.sqlPhysicalDeviceSelect, null))
            {
                this.sqlPhysicalDeviceSelect = new SqlCommand (@"SELECT * FROM [Devices] WHERE [IDSites] = @IDSites");
                this.sqlPhysicalDeviceSelect.Connection = this.Connection;
                this.sqlPhysicalDeviceSelect.CommandType = CommandType.Text;
                this.sqlPhysicalDeviceSelect.Parameters.Add ("@IDSites", SqlDbType.Int).Value = site.PersistenceState.Id;
                this.sqlPhysicalDeviceSelect.Prepare ();
            }
            else
            {
                this.sqlPhysicalDeviceSelect.Parameters["@IDSites"].Value = site.PersistenceState.Id;
            }

            using (var sqlReader = this.sqlPhysicalDeviceSelect.ExecuteReader ())
            {
                while (sqlReader.Read ())
                {
                    CompactDevice device;
                    // Origin picks the device class. Device coordinates use
                    // DeviceCoordinates.Parse, whereas interface coordinates use TryParse.
                    OriginType origin = (OriginType)ValueConverter.ToInt16 (sqlReader ["Origin"]);
                    var coordinates = DeviceCoordinates.Parse (ValueConverter.ToString (sqlReader ["Coordinates"]));

                    switch (origin)
                    {
                        case OriginType.Physical:
                            var physicalDevice = new PhysicalDevice(coordinates);
                            device = physicalDevice;
                            // Only physical devices carry a driver status and the four
                            // identification numbers. These columns are not read for logical
                            // devices.
                            physicalDevice.DriverStatus = (DriverInfo)ValueConverter.ToInt16 (sqlReader ["DriverStatus"]);
                            ((CompactDevice)physicalDevice).IdentificationInformation.FirmwareMaskNumber = ValueConverter.ToUInt32 (sqlReader ["IdentificationFirmwareMaskNumber"]);
                            ((CompactDevice)physicalDevice).IdentificationInformation.FirmwareRevision = ValueConverter.ToUInt32 (sqlReader ["IdentificationFirmwareRevision"]);
                            ((CompactDevice)physicalDevice).IdentificationInformation.ModelNumber = ValueConverter.ToUInt32 (sqlReader ["IdentificationModelNumber"]);
                            ((CompactDevice)physicalDevice).IdentificationInformation.PolycarbonateNumber = ValueConverter.ToUInt32 (sqlReader ["IdentificationPolycarbonateNumber"]);
                            break;

                        case OriginType.Logical:
                            device = new LogicalDevice (coordinates);
                            break;

                        default:
                            // An unknown Origin aborts the whole read. LoadSite catches the
                            // exception and returns null for the site.
                            throw new ArgumentOutOfRangeException ("Unrecognized OriginType.");
                    }

                    // The common fields are set for both kinds of device before it is added.
                    // UpdateDevices later writes the three user-defined values read here back to
                    // the same columns.
                    device.Site = site;
                    device.PersistenceState.SetId (ValueConverter.ToInt32 (sqlReader ["ID"]));
                    device.ModelName = ValueConverter.ToString (sqlReader ["ModelName"]);
                    device.IsOnline = ValueConverter.ToBoolean (sqlReader ["IsOnline"]);
                    device.UserDefined.LongName = ValueConverter.ToString (sqlReader ["UserDefinedLongName"]);
                    device.UserDefined.ShortName = ValueConverter.ToString (sqlReader ["UserDefinedShortName"]);
                    device.UserDefined.IsPreferred = ValueConverter.ToBoolean(sqlReader ["UserDefinedIsPreferred"]);

                    site.Add (device);
                }
            }

            // Resources are loaded only after devices, at the deepest step of the options ladder.
            if (options >= LoadSiteOptions.OnlyDevices)
            {
                this.LoadResources (site);
            }
        }

        /// <summary>
        /// Reads every [Interfaces] row of the site, whatever its Origin, into physical or logical
        /// interfaces attached to the site. Then it moves on to devices if the options allow.
        /// </summary>
        private void LoadLogicalInterfaces (CompactSite site, LoadSiteOptions options)
        {
            // Prepared once like the device select. Later calls only rebind @IDSites.
            if (ReferenceEquals (this.sqlLogicalInterfaceSelect, null))
            {
                this.sqlLogicalInterfaceSelect = new SqlCommand (@"SELECT * FROM [Interfaces] WHERE [IDSites] = @IDSites");
                this.sqlLogicalInterfaceSelect.Connection = this.Connection;
                this.sqlLogicalInterfaceSelect.CommandType = CommandType.Text;
                this.sqlLogicalInterfaceSelect.Parameters.Add ("@IDSites", SqlDbType.Int).Value = site.PersistenceState.Id;
                this.sqlLogicalInterfaceSelect.Prepare ();
            }
            else
            {
                this.sqlLogicalInterfaceSelect.Parameters["@IDSites"].Value = site.PersistenceState.Id;
            }

            using (var sqlReader = this.sqlLogicalInterfaceSelect.ExecuteReader ())
            {
                while (sqlReader.Read ())
                {
                    var origin = (OriginType)ValueConverter.ToInt16 (sqlReader ["Origin"]);
                    // Interface coordinates come from TryParse, and its result is passed on to the
                    // constructors without a check.
                    var coordinates = InterfaceCoordinates.TryParse (ValueConverter.ToString (sqlReader ["Coordinates"]));
                    CompactInterface iface;

                    switch (origin)
                    {
                        case OriginType.Physical:
                            var settings = SettingsXmlCodec.FromXml (ValueConverter.ToString (sqlReader ["Settings"]));
                            var fieldbusSettings = (FieldBusCommunicationSettings)ValueConverter.ToInt16 (sqlReader ["FieldbusSettings"]);

                            iface = new PhysicalInterface (coordinates, settings, fieldbusSettings);
                            break;

                        case OriginType.Logical:
                            iface = new LogicalInterface (coordinates);
                            break;

                        default:
                            // Unlike LoadAllInterfaces, an unknown Origin throws here, which fails
                            // the whole LoadSite.
                            throw new ArgumentOutOfRangeException ();
                    }

                    // Each loaded interface is attached to the site and has IsVolatile cleared,
                    // the same flag SaveInterfaces clears before inserting.
                    iface.Site = site;
                    iface.IsVolatile = false;
                    iface.PersistenceState.SetId (ValueConverter.ToInt32 (sqlReader ["ID"]));

                    site.Add (iface);
                }
            }

            if (options >= LoadSiteOptions.OnlyInterfaces)
            {
                this.LoadPhysicalDevices (site, options);
            }
        }

        /// <summary>
        /// Reads every resource row of the site into CompactResource objects and adds them to the
        /// site. This is the last step of the loading chain.
        /// </summary>
        private void LoadResources (CompactSite site)
        {
            // Prepared once from ResourceSelectCommandText. Later calls only rebind @IDSites.
            if (ReferenceEquals (this.sqlResourceSelect, null))
            {
                this.sqlResourceSelect = new SqlCommand (ResourceSelectCommandText);
                this.sqlResourceSelect.Connection = this.Connection;
                this.sqlResourceSelect.CommandType = CommandType.Text;
                this.sqlResourceSelect.Parameters.Add ("@IDSites", SqlDbType.Int).Value = site.PersistenceState.Id;
                this.sqlResourceSelect.Prepare ();
            }
            else
            {
                this.sqlResourceSelect.Parameters["@IDSites"].Value = site.PersistenceState.Id;
            }

            using (var sqlReader = this.sqlResourceSelect.ExecuteReader ())
            {
                while (sqlReader.Read ())
                {
                    // Every column is read by its ResourceColumn ordinal, which relies on the
                    // column order of ResourceSelectCommandText.
                    short origin = ValueConverter.ToInt16 (sqlReader [(int)ResourceColumn.Origin]);
                    string coordinatesText = ValueConverter.ToString (sqlReader [(int)ResourceColumn.Coordinates]);
                    var coordinates = ResourceCoordinates.Parse (coordinatesText);

                    // Unparsable coordinates are traced at ERROR, but the resource is still
                    // created and added with whatever Parse returned.
                    if ((ElementCoordinates)coordinates == null)
                    {
                        Tracer.Trace ((TraceScope)TraceLevel.ERROR, "SiteRepository.LoadResources: invalid resource coordinates: " + coordinatesText);
                    }

                    // CompactResource.Create chooses the resource type from the origin and is
                    // handed the parent persistence's AlarmComputer.
                    var resource = CompactResource.Create ((OriginType)origin, coordinates, this.Parent.AlarmComputer);
                    // All fields are set inside one BeginEdit/EndEdit pair before the resource is
                    // added to the site.
                    resource.BeginEdit ();

                    resource.Site = site;
                    resource.PersistenceState.SetId (ValueConverter.ToInt32 (sqlReader [(int)ResourceColumn.Id]));
                    resource.ResourceType = (Dalvato.Go.Constants.Enums.Legacy.ResourceType)ValueConverter.ToInt16 (sqlReader [(int)ResourceColumn.ResourceType]);
                    resource.ValueType = (DataValueType)ValueConverter.ToInt16 (sqlReader [(int)ResourceColumn.DataValueType]);
                    // NameCode holds a TranslatableDescription serialized as text, the same form
                    // SaveResources writes with Serialize.
                    resource.Description = TranslatableDescription.Deserialize (ValueConverter.ToString (sqlReader [(int)ResourceColumn.NameCode]));
                    // The historical metadata is rebuilt from three columns, in this order: value
                    // type length, decimal position and whether the value is signed.
                    resource.HistoricalMetadata = new DataValueStructure (
                            ValueConverter.ToInt32 (sqlReader [(int)ResourceColumn.HistoricalValueTypeLength]),
                            ValueConverter.ToInt32 (sqlReader [(int)ResourceColumn.HistoricalDecimalPosition]),
                            ValueConverter.ToBoolean (sqlReader [(int)ResourceColumn.HistoricalIsSigned]));
                    resource.ShortName = ValueConverter.ToString (sqlReader [(int)ResourceColumn.ShortName]);
                    resource.MeasurementUnitCode = ValueConverter.ToString (sqlReader [(int)ResourceColumn.MeasurementUnitCode]);
                    resource.IsOnline = ValueConverter.ToBoolean (sqlReader [(int)ResourceColumn.IsOnline]);
                    // Labels are stored as text and read back with ResourceLabel.Deserialize,
                    // matching Serialize in SaveResources.
                    resource.Labels = ResourceLabel.Deserialize (ValueConverter.ToString (sqlReader [(int)ResourceColumn.Labels]));
                    resource.HasToBeSaved = ValueConverter.ToBoolean (sqlReader [(int)ResourceColumn.HasToBeSaved]);
                    resource.UserDefined.LongName = ValueConverter.ToString (sqlReader [(int)ResourceColumn.UserDefinedLongName]);
                    resource.UserDefined.ShortName = ValueConverter.ToString (sqlReader [(int)ResourceColumn.UserDefinedShortName]);
                    resource.UserDefined.AlarmDelay = ValueConverter.ToInt32 (sqlReader [(int)ResourceColumn.UserDefinedAlarmDelay]);
                    resource.UserDefined.IsPreferred = ValueConverter.ToBoolean (sqlReader [(int)ResourceColumn.UserDefinedIsPreferred]);
                    resource.UserDefined.Color = ValueConverter.ToString (sqlReader [(int)ResourceColumn.UserDefinedColor]);
                    // The thresholds come back as nullable decimals, so a NULL column leaves the
                    // threshold unset.
                    resource.UserDefined.HighThreshold = ValueConverter.ToNullableDecimal (sqlReader [(int)ResourceColumn.UserDefinedHighThreshold]);
                    resource.UserDefined.LowThreshold = ValueConverter.ToNullableDecimal (sqlReader [(int)ResourceColumn.UserDefinedLowThreshold]);
                    resource.EndEdit ();

                    site.Add (resource);
                }
            }
        }

        /// <summary>
        /// Inserts a new [Devices] row for each dirty device of the site and skips clean devices.
        /// Nothing here updates existing rows.
        /// </summary>
        private void SaveDevices (ILogicalSpace<CompactInterface, CompactDevice, CompactResource> site, SqlTransaction transaction)
        {
            // The insert is built, bound and prepared only on the first call. Its connection is
            // fixed then, from the transaction if one was given, and later calls only swap in the
            // new transaction.
            if (ReferenceEquals (this.sqlDeviceInsert, null))
            {
                this.sqlDeviceInsert = new SqlCommand (@"INSERT INTO [Devices]  ([IDSites], [Origin], [Coordinates], [ModelName], [IsOnline], [DriverStatus], [IdentificationFirmwareMaskNumber], [IdentificationFirmwareRevision], [IdentificationModelNumber], [IdentificationPolycarbonateNumber], [UserDefinedLongName], [UserDefinedShortName], [UserDefinedIsPreferred])
                              VALUES (@IDSites,  @Origin,  @Coordinates,  @ModelName,  @IsOnline,  @DriverStatus,  @IdentificationFirmwareMaskNumber,  @IdentificationFirmwareRevision,  @IdentificationModelNumber,   @IdentificationPolycarbonateNumber,  @UserDefinedLongName,  @UserDefinedShortName,  @UserDefinedIsPreferred)");
                this.sqlDeviceInsert.Connection = transaction != null ? transaction.Connection : this.Connection;
                this.sqlDeviceInsert.CommandType = CommandType.Text;
                this.sqlDeviceInsert.CommandText = @"INSERT INTO [Devices]  ([IDSites], [Origin], [Coordinates], [ModelName], [IsOnline], [DriverStatus], [IdentificationFirmwareMaskNumber], [IdentificationFirmwareRevision], [IdentificationModelNumber], [IdentificationPolycarbonateNumber], [UserDefinedLongName], [UserDefinedShortName], [UserDefinedIsPreferred])
                              VALUES (@IDSites,  @Origin,  @Coordinates,  @ModelName,  @IsOnline,  @DriverStatus,  @IdentificationFirmwareMaskNumber,  @IdentificationFirmwareRevision,  @IdentificationModelNumber,   @IdentificationPolycarbonateNumber,  @UserDefinedLongName,  @UserDefinedShortName,  @UserDefinedIsPreferred)";
                this.sqlDeviceInsert.Transaction = transaction;

                // These locals are not used afterwards. The Add calls define the parameter
                // collection, which the loop below fills by name.
                SqlParameter IDSites    = this.sqlDeviceInsert.Parameters.Add ("@IDSites", SqlDbType.Int);
                SqlParameter Origin     = this.sqlDeviceInsert.Parameters.Add ("@Origin", SqlDbType.SmallInt);
                SqlParameter Coordinates = this.sqlDeviceInsert.Parameters.Add ("@Coordinates", SqlDbType.NText, -1);
                SqlParameter ModelName    = this.sqlDeviceInsert.Parameters.Add ("@ModelName", SqlDbType.NText, -1);
                SqlParameter IsOnline     = this.sqlDeviceInsert.Parameters.Add ("@IsOnline", SqlDbType.Bit);
                SqlParameter DriverStatus = this.sqlDeviceInsert.Parameters.Add ("@DriverStatus", SqlDbType.SmallInt);
                SqlParameter IdentificationFirmwareMaskNumber    = this.sqlDeviceInsert.Parameters.Add ("@IdentificationFirmwareMaskNumber", SqlDbType.Int);
                SqlParameter IdentificationFirmwareRevision      = this.sqlDeviceInsert.Parameters.Add ("@IdentificationFirmwareRevision", SqlDbType.Int);
                SqlParameter IdentificationModelNumber           = this.sqlDeviceInsert.Parameters.Add ("@IdentificationModelNumber", SqlDbType.Int);
                SqlParameter IdentificationPolycarbonateNumber   = this.sqlDeviceInsert.Parameters.Add ("@IdentificationPolycarbonateNumber", SqlDbType.Int);
                SqlParameter UserDefinedLongName         = this.sqlDeviceInsert.Parameters.Add ("@UserDefinedLongName", SqlDbType.NText, -1);
                SqlParameter UserDefinedShortName        = this.sqlDeviceInsert.Parameters.Add ("@UserDefinedShortName", SqlDbType.NText, -1);
                SqlParameter UserDefinedIsPreferred      = this.sqlDeviceInsert.Parameters.Add ("@UserDefinedIsPreferred", SqlDbType.Bit);

                this.sqlDeviceInsert.Prepare ();
            }
            else
            {
                this.sqlDeviceInsert.Transaction = transaction;
            }

            foreach (CompactDevice device in site.Devices)
            {
                if (device.PersistenceState.IsDirty)
                {
                    // [IDSites] comes from the device's own Site, not from the site argument.
                    this.sqlDeviceInsert.Parameters ["@IDSites"].Value = device.Site.PersistenceState.Id;
                    this.sqlDeviceInsert.Parameters ["@Origin"].Value = device.Origin;
                    this.sqlDeviceInsert.Parameters ["@Coordinates"].Value = device.Coordinates.ToString ();
                    this.sqlDeviceInsert.Parameters ["@ModelName"].Value = device.ModelName;
                    this.sqlDeviceInsert.Parameters ["@IsOnline"].Value = device.IsOnline;

                    // Logical devices send DBNull for the driver status and the four
                    // identification numbers. LoadPhysicalDevices likewise reads those columns
                    // only for physical devices.
                    var physicalDevice = device as PhysicalDevice;
                    this.sqlDeviceInsert.Parameters ["@DriverStatus"].Value = physicalDevice != null ?
                            (object)physicalDevice.DriverStatus : DBNull.Value;
                    this.sqlDeviceInsert.Parameters ["@IdentificationFirmwareMaskNumber"].Value = physicalDevice != null ?
                            (object)ValueConverter.ToDbValue (((CompactDevice)physicalDevice).IdentificationInformation.FirmwareMaskNumber) : DBNull.Value;
                    this.sqlDeviceInsert.Parameters ["@IdentificationFirmwareRevision"].Value = physicalDevice != null ?
                            (object)ValueConverter.ToDbValue (((CompactDevice)physicalDevice).IdentificationInformation.FirmwareRevision) : DBNull.Value;
                    this.sqlDeviceInsert.Parameters ["@IdentificationModelNumber"].Value = physicalDevice != null ?
                            (object)ValueConverter.ToDbValue (((CompactDevice)physicalDevice).IdentificationInformation.ModelNumber) : DBNull.Value;
                    this.sqlDeviceInsert.Parameters ["@IdentificationPolycarbonateNumber"].Value = physicalDevice != null ?
                            (object)ValueConverter.ToDbValue (((CompactDevice)physicalDevice).IdentificationInformation.PolycarbonateNumber) : DBNull.Value;
                    this.sqlDeviceInsert.Parameters ["@UserDefinedLongName"].Value = ValueConverter.ToDbValue (device.UserDefined.LongName);
                    this.sqlDeviceInsert.Parameters ["@UserDefinedShortName"].Value = ValueConverter.ToDbValue (device.UserDefined.ShortName);
                    this.sqlDeviceInsert.Parameters ["@UserDefinedIsPreferred"].Value = device.UserDefined.IsPreferred;

                    // The row count is not checked. The device's state is consolidated with
                    // ExecuteCommand's result for the transaction.
                    int rowsAffected = this.sqlDeviceInsert.ExecuteNonQuery ();
                    device.PersistenceState.Consolidate (this.ExecuteCommand (transaction));
                }
            }
        }

        /// <summary>
        /// Inserts a new [Interfaces] row for each dirty interface of the site and skips clean
        /// interfaces. The command is prepared on the first call and later only gets the new
        /// transaction.
        /// </summary>
        private void SaveInterfaces (ILogicalSpace<CompactInterface, CompactDevice, CompactResource> site, SqlTransaction transaction)
        {
            if (ReferenceEquals (this.sqlLogicalInterfaceInsert, null))
            {
                this.sqlLogicalInterfaceInsert = new SqlCommand (@"INSERT INTO [Interfaces] ([IDSites], [Origin], [Coordinates], [Settings], [FieldbusSettings])
                                VALUES (@IDSites,  @Origin,  @Coordinates,  @Settings,  @FieldbusSettings)");
                this.sqlLogicalInterfaceInsert.Connection = transaction != null ? transaction.Connection : this.Connection;
                this.sqlLogicalInterfaceInsert.CommandType = CommandType.Text;
                this.sqlLogicalInterfaceInsert.CommandText = @"INSERT INTO [Interfaces] ([IDSites], [Origin], [Coordinates], [Settings], [FieldbusSettings])
                                VALUES (@IDSites,  @Origin,  @Coordinates,  @Settings,  @FieldbusSettings)";
                this.sqlLogicalInterfaceInsert.Transaction = transaction;

                // The locals only hold the added parameters. The loop sets each value through the
                // collection by name.
                SqlParameter IDSites     = this.sqlLogicalInterfaceInsert.Parameters.Add ("@IDSites", SqlDbType.Int);
                SqlParameter Origin      = this.sqlLogicalInterfaceInsert.Parameters.Add ("@Origin", SqlDbType.SmallInt);
                SqlParameter Coordinates = this.sqlLogicalInterfaceInsert.Parameters.Add ("@Coordinates", SqlDbType.NText, -1);
                SqlParameter Settings   = this.sqlLogicalInterfaceInsert.Parameters.Add ("@Settings", SqlDbType.NText, -1);
                SqlParameter FieldbusSetings = this.sqlLogicalInterfaceInsert.Parameters.Add ("@FieldbusSettings", SqlDbType.SmallInt);

                this.sqlLogicalInterfaceInsert.Prepare ();
            }
            else
            {
                this.sqlLogicalInterfaceInsert.Transaction = transaction;
            }

            foreach (CompactInterface iface in site.Interfaces)
            {
                if (iface.PersistenceState.IsDirty)
                {
                    // IsVolatile is cleared before the insert runs, so it stays cleared even if
                    // the transaction is later rolled back.
                    iface.IsVolatile = false;

                    this.sqlLogicalInterfaceInsert.Parameters ["@IDSites"].Value = iface.Site.PersistenceState.Id;
                    this.sqlLogicalInterfaceInsert.Parameters ["@Origin"].Value = iface.Origin;
                    this.sqlLogicalInterfaceInsert.Parameters ["@Coordinates"].Value = iface.Coordinates.ToString ();
                    var physicalIface = iface as PhysicalInterface;
                    // A physical interface stores its settings as XML and its fieldbus settings as
                    // a small integer. A logical one stores DBNull in both, and the loaders read
                    // these columns only for physical rows.
                    this.sqlLogicalInterfaceInsert.Parameters ["@Settings"].Value = physicalIface != null ? (object)SettingsXmlCodec.ToXml (((CompactInterface)physicalIface).Settings) : DBNull.Value;
                    this.sqlLogicalInterfaceInsert.Parameters ["@FieldbusSettings"].Value = physicalIface != null ? (object)((CompactInterface)physicalIface).FieldBusSettings : DBNull.Value;

                    int rowsAffected = this.sqlLogicalInterfaceInsert.ExecuteNonQuery ();
                    // Consolidation uses ExecuteCommand's result for the transaction, as for
                    // devices and resources.
                    iface.PersistenceState.Consolidate (this.ExecuteCommand (transaction));
                }
            }
        }

        /// <summary>
        /// Inserts a new [Resources] row for each dirty resource of the site and skips clean ones.
        /// The command is prepared once, and later calls only change its transaction.
        /// </summary>
        private void SaveResources (ILogicalSpace<CompactInterface, CompactDevice, CompactResource> site, SqlTransaction transaction)
        {
            if (ReferenceEquals (this.sqlResourceInsert, null))
            {
                this.sqlResourceInsert = new SqlCommand (@"INSERT INTO [Resources] ([IDSites], [Origin], [Coordinates], [NameCode], [ResourceType], [DataValueType], [ShortName], [MeasurementUnitCode], [IsOnline], [Labels], [HasToBeSaved], [HistoricalValueTypeLength], [HistoricalDecimalPosition], [HistoricalIsSigned], [UserDefinedLongName], [UserDefinedShortName], [UserDefinedAlarmDelay], [UserDefinedIsPreferred], [UserDefinedColor], [UserDefinedHighThreshold], [UserDefinedLowThreshold])
                               VALUES (@IDSites,  @Origin,  @Coordinates,  @NameCode,  @ResourceType,  @DataValueType,  @ShortName,  @MeasurementUnitCode,  @IsOnline,  @Labels,  @HasToBeSaved,  @HistoricalValueTypeLength,  @HistoricalDecimalPosition,  @HistoricalIsSigned,  @UserDefinedLongName,  @UserDefinedShortName,  @UserDefinedAlarmDelay,  @UserDefinedIsPreferred, @UserDefinedColor, @UserDefinedHighThreshold, @UserDefinedLowThreshold)");
                this.sqlResourceInsert.Connection = transaction != null ? transaction.Connection : this.Connection;
                this.sqlResourceInsert.CommandType = CommandType.Text;
                this.sqlResourceInsert.CommandText = @"INSERT INTO [Resources] ([IDSites], [Origin], [Coordinates], [NameCode], [ResourceType], [DataValueType], [ShortName], [MeasurementUnitCode], [IsOnline], [Labels], [HasToBeSaved], [HistoricalValueTypeLength], [HistoricalDecimalPosition], [HistoricalIsSigned], [UserDefinedLongName], [UserDefinedShortName], [UserDefinedAlarmDelay], [UserDefinedIsPreferred], [UserDefinedColor], [UserDefinedHighThreshold], [UserDefinedLowThreshold])
                               VALUES (@IDSites,  @Origin,  @Coordinates,  @NameCode,  @ResourceType,  @DataValueType,  @ShortName,  @MeasurementUnitCode,  @IsOnline,  @Labels,  @HasToBeSaved,  @HistoricalValueTypeLength,  @HistoricalDecimalPosition,  @HistoricalIsSigned,  @UserDefinedLongName,  @UserDefinedShortName,  @UserDefinedAlarmDelay,  @UserDefinedIsPreferred, @UserDefinedColor, @UserDefinedHighThreshold, @UserDefinedLowThreshold)";
                this.sqlResourceInsert.Transaction = transaction;

                SqlParameter IDSites                     = this.sqlResourceInsert.Parameters.Add("@IDSites", SqlDbType.Int);
                SqlParameter Origin                      = this.sqlResourceInsert.Parameters.Add("@Origin", SqlDbType.SmallInt);
                SqlParameter Coordinates                 = this.sqlResourceInsert.Parameters.Add("@Coordinates", SqlDbType.NText, -1);
                SqlParameter NameCode                    = this.sqlResourceInsert.Parameters.Add("@NameCode", SqlDbType.NText, -1);
                SqlParameter ResourceType                = this.sqlResourceInsert.Parameters.Add("@ResourceType", SqlDbType.SmallInt);
                SqlParameter DataValueType               = this.sqlResourceInsert.Parameters.Add("@DataValueType", SqlDbType.SmallInt);
                SqlParameter ShortName                   = this.sqlResourceInsert.Parameters.Add("@ShortName", SqlDbType.NText, -1);
                // MeasurementUnitCode is declared as a fixed NChar of 8 characters.
                SqlParameter MeasurementUnitCode         = this.sqlResourceInsert.Parameters.Add("@MeasurementUnitCode", SqlDbType.NChar, 8);
                SqlParameter IsOnline                    = this.sqlResourceInsert.Parameters.Add("@IsOnline", SqlDbType.Bit);
                SqlParameter Labels                      = this.sqlResourceInsert.Parameters.Add("@Labels", SqlDbType.NText, -1);
                SqlParameter HasToBeSaved                = this.sqlResourceInsert.Parameters.Add("@HasToBeSaved", SqlDbType.Bit);
                SqlParameter HistoricalValueTypeLength   = this.sqlResourceInsert.Parameters.Add("@HistoricalValueTypeLength", SqlDbType.Int);
                SqlParameter HistoricalDecimalPosition   = this.sqlResourceInsert.Parameters.Add("@HistoricalDecimalPosition", SqlDbType.Int);
                SqlParameter HistoricalIsSigned          = this.sqlResourceInsert.Parameters.Add("@HistoricalIsSigned", SqlDbType.Bit);
                SqlParameter UserDefinedLongName         = this.sqlResourceInsert.Parameters.Add("@UserDefinedLongName", SqlDbType.NText, -1);
                SqlParameter UserDefinedShortName        = this.sqlResourceInsert.Parameters.Add("@UserDefinedShortName", SqlDbType.NText, -1);
                SqlParameter UserDefinedAlarmDelay       = this.sqlResourceInsert.Parameters.Add("@UserDefinedAlarmDelay", SqlDbType.Int);
                SqlParameter UserDefinedIsPreferred      = this.sqlResourceInsert.Parameters.Add("@UserDefinedIsPreferred", SqlDbType.Bit);
                SqlParameter UserDefinedColor            = this.sqlResourceInsert.Parameters.Add("@UserDefinedColor", SqlDbType.NText, -1);
                SqlParameter UserDefinedHighThreshold    = this.sqlResourceInsert.Parameters.Add("@UserDefinedHighThreshold", SqlDbType.Decimal, -1);
                SqlParameter UserDefinedLowThreshold     = this.sqlResourceInsert.Parameters.Add("@UserDefinedLowThreshold", SqlDbType.Decimal, -1);
                // Both thresholds are declared as decimal with precision 18 and scale 4, which
                // allows 14 digits before the point and 4 after, such as 12345678901234.5678.
                UserDefinedHighThreshold.Precision = UserDefinedLowThreshold.Precision = 18; 
                UserDefinedHighThreshold.Scale = UserDefinedLowThreshold.Scale = 4;

                this.sqlResourceInsert.Prepare ();
            }
            else
            {
                this.sqlResourceInsert.Transaction = transaction;
            }

            foreach (CompactResource resource in site.Resources)
            {
                if (resource.PersistenceState.IsDirty)
                {
                    // Insert the Resource
                    this.sqlResourceInsert.Parameters["@IDSites"].Value = resource.Site.PersistenceState.Id;
                    this.sqlResourceInsert.Parameters["@Origin"].Value = resource.Origin;
                    this.sqlResourceInsert.Parameters["@Coordinates"].Value = resource.Coordinates.ToString();
                    // The description is serialized to text and then passed through ToDbValue.
                    // Labels, a few lines below, is serialized without ToDbValue.
                    this.sqlResourceInsert.Parameters["@NameCode"].Value = ValueConverter.ToDbValue(TranslatableDescription.Serialize(resource.Description));
                    this.sqlResourceInsert.Parameters["@ResourceType"].Value = resource.ResourceType;
                    this.sqlResourceInsert.Parameters["@DataValueType"].Value = resource.ValueType;
                    this.sqlResourceInsert.Parameters["@ShortName"].Value = resource.ShortName;
                    this.sqlResourceInsert.Parameters["@MeasurementUnitCode"].Value = resource.MeasurementUnitCode;
                    this.sqlResourceInsert.Parameters["@IsOnline"].Value = resource.IsOnline;
                    this.sqlResourceInsert.Parameters["@Labels"].Value = ResourceLabel.Serialize(resource.Labels);
                    this.sqlResourceInsert.Parameters["@HasToBeSaved"].Value = resource.HasToBeSaved;
                    this.sqlResourceInsert.Parameters["@HistoricalValueTypeLength"].Value = ValueConverter.ToDbValue(resource.HistoricalMetadata.ValueTypeLength);
                    this.sqlResourceInsert.Parameters["@HistoricalDecimalPosition"].Value = ValueConverter.ToDbValue(resource.HistoricalMetadata.DecimalPosition);
                    this.sqlResourceInsert.Parameters["@HistoricalIsSigned"].Value = ValueConverter.ToDbValue(resource.HistoricalMetadata.IsSigned);
                    this.sqlResourceInsert.Parameters["@UserDefinedLongName"].Value = ValueConverter.ToDbValue(resource.UserDefined.LongName);
                    this.sqlResourceInsert.Parameters["@UserDefinedShortName"].Value = ValueConverter.ToDbValue(resource.UserDefined.ShortName);
                    this.sqlResourceInsert.Parameters["@UserDefinedAlarmDelay"].Value = resource.UserDefined.AlarmDelay;
                    this.sqlResourceInsert.Parameters["@UserDefinedIsPreferred"].Value = resource.UserDefined.IsPreferred;
                    // Color goes through ValueConverter.Cast with true here, while UpdateResources
                    // uses ToDbValue for the same column.
                    this.sqlResourceInsert.Parameters["@UserDefinedColor"].Value = ValueConverter.Cast(resource.UserDefined.Color, true);
                    this.sqlResourceInsert.Parameters ["@UserDefinedHighThreshold"].Value = ValueConverter.ToDbValue(resource.UserDefined.HighThreshold);
                    this.sqlResourceInsert.Parameters ["@UserDefinedLowThreshold"].Value = ValueConverter.ToDbValue(resource.UserDefined.LowThreshold);

                    // Each dirty resource becomes a new row, and the row count is not checked.
                    // Consolidate is given ExecuteCommand's result for the transaction.
                    int rowsAffected = this.sqlResourceInsert.ExecuteNonQuery ();
                    resource.PersistenceState.Consolidate (this.ExecuteCommand (transaction));
                }
            }
        }

        /// <summary>
        /// Rewrites the user-defined columns of existing device rows, matched by ID, for each dirty
        /// device. SaveSiteChildren calls it.
        /// </summary>
        private void UpdateDevices (IEnumerable<CompactDevice> devices, SqlTransaction transaction)
        {
            // Unlike the insert commands, the update is always bound to the repository connection.
            // Only its transaction is reassigned on each call.
            if (ReferenceEquals (this.sqlDeviceUpdate, null))
            {
                this.sqlDeviceUpdate = new SqlCommand (DeviceUpdateCommandText);
                this.sqlDeviceUpdate.Connection = this.Connection;
                this.sqlDeviceUpdate.CommandType = CommandType.Text;
                this.sqlDeviceUpdate.Transaction = transaction;

                this.sqlDeviceUpdate.Parameters.Add ("@ID", SqlDbType.Int);
                this.sqlDeviceUpdate.Parameters.Add ("@UserDefinedLongName", SqlDbType.NText, -1);
                this.sqlDeviceUpdate.Parameters.Add ("@UserDefinedShortName", SqlDbType.NText, -1);
                this.sqlDeviceUpdate.Parameters.Add ("@UserDefinedIsPreferred", SqlDbType.Bit);

                this.sqlDeviceUpdate.Prepare ();
            }
            else
            {
                this.sqlDeviceUpdate.Transaction = transaction;
            }

            foreach (CompactDevice device in devices)
            {
                if (device.PersistenceState.IsDirty)
                {
                    this.sqlDeviceUpdate.Parameters ["@ID"].Value = device.PersistenceState.Id;
                    this.sqlDeviceUpdate.Parameters ["@UserDefinedLongName"].Value = ValueConverter.ToDbValue (device.UserDefined.LongName);
                    this.sqlDeviceUpdate.Parameters ["@UserDefinedShortName"].Value = ValueConverter.ToDbValue (device.UserDefined.ShortName);
                    // IsPreferred goes through ToDbValue here, while the insert in SaveDevices
                    // passes the value directly.
                    this.sqlDeviceUpdate.Parameters ["@UserDefinedIsPreferred"].Value = ValueConverter.ToDbValue (device.UserDefined.IsPreferred);

                    int rowsAffected = this.sqlDeviceUpdate.ExecuteNonQuery ();
                    // Consolidate is called without the ExecuteCommand result used after the
                    // inserts.
                    device.PersistenceState.Consolidate ();
                }
            }
        }

        /// <summary>
        /// Rewrites the user-defined columns of existing resource rows, matched by ID, for each
        /// dirty resource. It is called after UpdateDevices in the same transaction.
        /// </summary>
        private void UpdateResources (IEnumerable<CompactResource> resources, SqlTransaction transaction)
        {
            if (ReferenceEquals (this.sqlResourceUpdate, null))
            {
                this.sqlResourceUpdate = new SqlCommand (ResourceUpdateCommandText);
                this.sqlResourceUpdate.Connection = this.Connection;
                this.sqlResourceUpdate.CommandType = CommandType.Text;
                this.sqlResourceUpdate.Transaction = transaction;

                this.sqlResourceUpdate.Parameters.Add ("@ID", SqlDbType.Int);
                this.sqlResourceUpdate.Parameters.Add ("@UserDefinedLongName", SqlDbType.NText, -1);
                this.sqlResourceUpdate.Parameters.Add ("@UserDefinedShortName", SqlDbType.NText, -1);
                this.sqlResourceUpdate.Parameters.Add ("@UserDefinedAlarmDelay", SqlDbType.Int);
                this.sqlResourceUpdate.Parameters.Add ("@UserDefinedIsPreferred", SqlDbType.Bit);
                this.sqlResourceUpdate.Parameters.Add ("@UserDefinedColor", SqlDbType.NText, -1);
                SqlParameter UserDefinedHighThreshold = this.sqlResourceUpdate.Parameters.Add ("@UserDefinedHighThreshold", SqlDbType.Decimal, -1);
                SqlParameter UserDefinedLowThreshold  = this.sqlResourceUpdate.Parameters.Add ("@UserDefinedLowThreshold", SqlDbType.Decimal, -1);
                // The same decimal(18,4) declaration as in SaveResources, so updated thresholds
                // use the same precision and scale as inserted ones.
                UserDefinedHighThreshold.Precision = UserDefinedLowThreshold.Precision = 18;
                UserDefinedHighThreshold.Scale = UserDefinedLowThreshold.Scale = 4;

                this.sqlResourceUpdate.Prepare ();
            }
            else
            {
                this.sqlResourceUpdate.Transaction = transaction;
            }

            foreach (CompactResource resource in resources)
            {
                if (resource.PersistenceState.IsDirty)
                {
                    this.sqlResourceUpdate.Parameters ["@ID"].Value = resource.PersistenceState.Id;
                    this.sqlResourceUpdate.Parameters ["@UserDefinedLongName"].Value = ValueConverter.ToDbValue (resource.UserDefined.LongName);
                    this.sqlResourceUpdate.Parameters ["@UserDefinedShortName"].Value = ValueConverter.ToDbValue (resource.UserDefined.ShortName);
                    this.sqlResourceUpdate.Parameters ["@UserDefinedAlarmDelay"].Value = ValueConverter.ToDbValue (resource.UserDefined.AlarmDelay);
                    this.sqlResourceUpdate.Parameters ["@UserDefinedIsPreferred"].Value = ValueConverter.ToDbValue (resource.UserDefined.IsPreferred);
                    this.sqlResourceUpdate.Parameters ["@UserDefinedColor"].Value = ValueConverter.ToDbValue (resource.UserDefined.Color);
                    this.sqlResourceUpdate.Parameters ["@UserDefinedHighThreshold"].Value = ValueConverter.ToDbValue (resource.UserDefined.HighThreshold);
                    this.sqlResourceUpdate.Parameters ["@UserDefinedLowThreshold"].Value = ValueConverter.ToDbValue (resource.UserDefined.LowThreshold);

                    int rowsAffected = this.sqlResourceUpdate.ExecuteNonQuery ();
                    // As in UpdateDevices, Consolidate is called without an argument once the
                    // UPDATE returns.
                    resource.PersistenceState.Consolidate ();
                }
            }
        }

        /// <summary>
        /// Builds a site from the [Sites] row with the highest ID, or returns null when the table
        /// has no rows.
        /// </summary>
        private CompactSite LoadMostRecentSite ()
        {
            using (var sqlCommand = new SqlCommand ())
            {
                sqlCommand.Connection = this.Connection;
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = @"SELECT [ID], [ValidStartTime], [ValidEndTime], [HasData], [HistoricalSerializerVersion]
                FROM [Sites]
            ORDER BY ID DESC";

                // This is the only method here that opens the connection when it is closed. The
                // connection is left open afterwards.
                if (sqlCommand.Connection.State == ConnectionState.Closed)
                {
                    sqlCommand.Connection.Open ();
                }

                using (var sqlReader = sqlCommand.ExecuteReader ())
                {
                    // no Site exists
                    if (!sqlReader.Read ())
                    {
                        return null;
                    }

                    // The site is filled from the first row only and closed with EndEdit before it
                    // is returned.
                    var site = new CompactSite (true);

                    site.PersistenceState.SetId (ValueConverter.ToInt32 (sqlReader ["ID"]));
                    site.ValidStartTime = ValueConverter.ToDateTime (sqlReader ["ValidStartTime"]);
                    // The stored end time is ignored, and the newest site always gets MaxSqlCeDate
                    // as its end.
                    site.ValidEndTime = DateTimeHelper.MaxSqlCeDate;
                    site.HasData = ValueConverter.ToBoolean (sqlReader ["HasData"]);
                    site.HistoricalSerializerVersion = ValueConverter.ToNullableInt32 (sqlReader ["HistoricalSerializerVersion"]);
                    site.EndEdit ();

                    return site;
                }
            }
        }

        /// <summary>
        /// Looks the site up by ID in this.sites and hands FetchNewSite to the cache as the loader
        /// for an ID it does not hold.
        /// </summary>
        private CompactSite GetCachedSite (int siteId)
        {
            return this.sites.Get (siteId, this.FetchNewSite);
        }

        /// <summary>
        /// Reads one [Sites] row by ID into a new CompactSite, or returns null when no row has that
        /// ID.
        /// </summary>
        private CompactSite FetchNewSite (int siteId)
        {
            CompactSite site;
            using (var sqlCommand = new SqlCommand ())
            {
                sqlCommand.Connection = this.Connection;
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = @"SELECT [ID], [ValidStartTime], [ValidEndTime], [HasData], [HistoricalSerializerVersion]
                FROM [Sites]
               WHERE [ID] = @ID";

                sqlCommand.Parameters.Add ("@ID", SqlDbType.Int).Value = siteId;

                using (var sqlReader = sqlCommand.ExecuteReader ())
                {
                    if (!sqlReader.Read ())
                    {
                        return null;
                    }

                    site = new CompactSite (true);
                    site.PersistenceState.SetId (ValueConverter.ToInt32 (sqlReader ["ID"]));
                    site.ValidStartTime = ValueConverter.ToDateTime (sqlReader ["ValidStartTime"]);
                    // A NULL [ValidEndTime] becomes MaxSqlCeDate, so open-ended sites come back
                    // with that date.
                    site.ValidEndTime = ValueConverter.ToDateTime (sqlReader ["ValidEndTime"], DateTimeHelper.MaxSqlCeDate);
                    site.HasData = ValueConverter.ToBoolean (sqlReader ["HasData"]);
                    // A NULL version stays null here. The transactional save later writes the
                    // latest serializer version in its place.
                    site.HistoricalSerializerVersion = ValueConverter.ToNullableInt32 (sqlReader ["HistoricalSerializerVersion"]);
                    site.EndEdit ();
                }
            }

            return site;
        }
        #endregion

        #region private fields

        /// <summary>
        /// Sites keyed by ID, with the cache built from a ten-minute time span. GetCachedSite reads
        /// it, and FetchNewSite supplies rows for IDs not held.
        /// </summary>
        private readonly Cache<int, CompactSite> sites = new Cache<int, CompactSite> (TimeSpan.FromMinutes (10));
        /// <summary>
        /// Each of these commands is created on first use and kept for the lifetime of the
        /// repository. It stays bound to the connection it received when it was built.
        /// </summary>
        private SqlCommand sqlDeviceInsert;
        private SqlCommand sqlPhysicalDeviceSelect;
        private SqlCommand sqlDeviceUpdate;
        private SqlCommand sqlLogicalInterfaceInsert;
        private SqlCommand sqlLogicalInterfaceSelect;
        private SqlCommand sqlResourceInsert;
        private SqlCommand sqlResourceSelect;
        private SqlCommand sqlResourceUpdate;

        #endregion

        #region Nested types

        /// <summary>Ordinals of the columns returned when loading resources.</summary>
        private enum ResourceColumn : int
        {
            /// <summary>
            /// Each value is the zero-based position of a column in ResourceSelectCommandText. They
            /// run from Id at 0 to UserDefinedLowThreshold at 21, covering all 22 selected columns.
            /// </summary>
            Id = 0,
            /// <summary>
            /// Listed only to keep the later ordinals aligned. LoadResources does not read this
            /// column.
            /// </summary>
            IdSites = 1,
            Origin = 2,
            Coordinates = 3,
            NameCode = 4,
            ResourceType = 5,
            DataValueType = 6,
            ShortName = 7,
            MeasurementUnitCode = 8,
            IsOnline = 9,
            Labels = 10,
            HasToBeSaved = 11,
            HistoricalValueTypeLength = 12,
            HistoricalDecimalPosition = 13,
            HistoricalIsSigned = 14,
            UserDefinedLongName = 15,
            UserDefinedShortName = 16,
            UserDefinedAlarmDelay = 17,
            UserDefinedIsPreferred = 18,
            UserDefinedColor = 19,
            UserDefinedHighThreshold = 20,
            UserDefinedLowThreshold = 21,
        }

        #endregion
    }
}
