/*
 * Stores sites and their interfaces, devices and resources in SQL tables and reads them back,
 * keeping loaded sites in a cache built with a ten-minute span. Loading runs as a chain: LoadSite
 * reads the Sites row, then LoadInterfaces, LoadDevices and LoadResources run in turn, each
 * deciding from the LoadSiteOptions value whether to call the next. SaveSite writes the site row
 * first and then its dirty children, inside one transaction when GenericSettings.UseTransactions
 * is set, repeating the attempt until one finishes without an exception. Prepared commands are
 * kept in fields and rebound to each call's transaction. Most public operations bracket their work
 * with ReportWarning and ReportValue on a ConfigurationActivityStatus.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using Ixvoto.BusinessObjects;
using Ixvoto.Common;
using Ixvoto.Compact.Business;
using Ixvoto.Compact.Common;
using Ixvoto.Compact.Persistence;
using Ixvoto.Compact.Persistence.Sql;
using Ixvoto.Constants;
using Ixvoto.Trace;

namespace AlarmPersistence
{
   /// <summary>
   /// Members used here but not declared in this class, such as Connection, PersistItem,
   /// ExecuteCommand, ReportWarning and ReportValue, come from PersistenceComponent. The SQL text
   /// is kept in constants, and each statement that runs once per child row has a command field
   /// that is built and prepared once, then reused.
   /// </summary>
   internal sealed class SqlSitePersistence : PersistenceComponent
   {
      /// <summary>
      /// Inserts one device row. SaveDevices sets the driver status and the four identification
      /// columns to DBNull whenever the device is not a PhysicalDevice, so logical devices leave
      /// those columns empty.
      /// </summary>
      const String INSERT_DEVICE = @"INSERT INTO [Devices]  ([IDSites], [Origin], [Coordinates], [ModelName], [IsOnline], [DriverStatus], [IdentificationFirmwareMaskNumber], [IdentificationFirmwareRevision], [IdentificationModelNumber], [IdentificationPolycarbonateNumber], [UserDefinedLongName], [UserDefinedShortName], [UserDefinedIsPreferred])
                              VALUES (@IDSites,  @Origin,  @Coordinates,  @ModelName,  @IsOnline,  @DriverStatus,  @IdentificationFirmwareMaskNumber,  @IdentificationFirmwareRevision,  @IdentificationModelNumber,   @IdentificationPolycarbonateNumber,  @UserDefinedLongName,  @UserDefinedShortName,  @UserDefinedIsPreferred)";

      /// <summary>
      /// Changes only the three user-defined columns of a row that already exists, found by ID.
      /// SaveSiteContents uses it to change names and the preferred flag without rewriting the
      /// columns that were filled at insert time.
      /// </summary>
      const String UPDATE_DEVICE = @"UPDATE [Devices]
                 SET [UserDefinedLongName]    = @UserDefinedLongName,
                     [UserDefinedShortName]   = @UserDefinedShortName,
                     [UserDefinedIsPreferred] = @UserDefinedIsPreferred
               WHERE [ID]                     = @ID";

      /// <summary>
      /// Settings holds the text that InterfaceSettingsSerializer produces, and FieldbusSettings
      /// holds the enum as a small integer. Both columns are DBNull for interfaces that are not
      /// PhysicalInterface.
      /// </summary>
      const String INSERT_INTERFACE = @"INSERT INTO [Interfaces] ([IDSites], [Origin], [Coordinates], [Settings], [FieldbusSettings])
                                VALUES (@IDSites,  @Origin,  @Coordinates,  @Settings,  @FieldbusSettings)";

      /// <summary>
      /// Resource insert with 18 columns. NameCode holds the serialized TranslatableDescription and
      /// Labels holds the text from ResourceLabel.Serialize; LoadResources turns both back into
      /// objects with the matching Deserialize calls.
      /// </summary>
      const String INSERT_RESOURCE = @"INSERT INTO [Resources] ([IDSites], [Origin], [Coordinates], [NameCode], [ResourceType], [DataValueType], [ShortName], [MeasurementUnitCode], [IsOnline], [Labels], [HasToBeSaved], [HistoricalValueTypeLength], [HistoricalDecimalPosition], [HistoricalIsSigned], [UserDefinedLongName], [UserDefinedShortName], [UserDefinedAlarmDelay], [UserDefinedIsPreferred])
                               VALUES (@IDSites,  @Origin,  @Coordinates,  @NameCode,  @ResourceType,  @DataValueType,  @ShortName,  @MeasurementUnitCode,  @IsOnline,  @Labels,  @HasToBeSaved,  @HistoricalValueTypeLength,  @HistoricalDecimalPosition,  @HistoricalIsSigned,  @UserDefinedLongName,  @UserDefinedShortName,  @UserDefinedAlarmDelay,  @UserDefinedIsPreferred)";

      /// <summary>
      /// Same pattern as UPDATE_DEVICE, with the alarm delay as a fourth user-defined column. Every
      /// other column of the resource row is left as it was inserted.
      /// </summary>
      const String UPDATE_RESOURCE = @"UPDATE [Resources]
                 SET [UserDefinedLongName]    = @UserDefinedLongName,
                     [UserDefinedShortName]   = @UserDefinedShortName,
                     [UserDefinedAlarmDelay]  = @UserDefinedAlarmDelay,
                     [UserDefinedIsPreferred] = @UserDefinedIsPreferred
               WHERE [ID]                     = @ID";

      /// <summary>
      /// Returns every device row for one site. LoadDevices reads the columns by name, so the order
      /// of this list does not matter to it.
      /// </summary>
      const String LOAD_DEVICES_BY_SITE_ID = @"SELECT [ID],
                 [IDSites],
                 [Origin],
                 [Coordinates],
                 [ModelName],
                 [IsOnline],
                 [DriverStatus],
                 [IdentificationFirmwareMaskNumber],
                 [IdentificationFirmwareRevision],
                 [IdentificationModelNumber],
                 [IdentificationPolycarbonateNumber],
                 [UserDefinedLongName],
                 [UserDefinedShortName],
                 [UserDefinedIsPreferred]
            FROM [Devices]
           WHERE [IDSites] = @IDSites";

      /// <summary>
      /// Returns every interface row for one site. Settings and FieldbusSettings are read only for
      /// rows whose Origin is Physical.
      /// </summary>
      const String LOAD_INTERFACES_BY_SITE_ID = @"SELECT [ID],
                 [IDSites],
                 [Origin],
                 [Coordinates],
                 [Settings],
                 [FieldbusSettings]
            FROM [Interfaces]
           WHERE [IDSites] = @IDSites";

      /// <summary>
      /// ResourceColumn numbers the columns in exactly this order. LoadResources reads Origin and
      /// Coordinates by those ordinals (2 and 3), so adding or moving a column ahead of them would
      /// make it read the wrong values.
      /// </summary>
      const String LOAD_RESOURCES_BY_SITE_ID = @"SELECT [ID],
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
                 [UserDefinedIsPreferred]
            FROM [Resources]
           WHERE [IDSites] = @IDSites";

      /// <summary>
      /// Writes only the binary DamConfiguration column, which LoadDamConfiguration reads back. The
      /// time and serializer columns of the site are left untouched.
      /// </summary>
      const String UPDATE_SITE_CONFIGURATION = @"UPDATE [Sites] 
                 SET [DamConfiguration] = @DamConfiguration
               WHERE [ID]               = @ID";

      const String DELETE_SITE = @"DELETE FROM [Sites] WHERE [ID] = @Id";

      /// <summary>
      /// Names no ID column, so the new row's ID is not chosen here. After running this statement,
      /// UpdateSite passes the result of ExecuteCommand to Consolidate.
      /// </summary>
      const String INSERT_SITE = @"INSERT INTO [Sites] ([ValidStartTime], [ValidEndTime], [HasData], [HistoricalSerializerVersion])
                           VALUES (@ValidStartTime,  @ValidEndTime,  @HasData,  @HistoricalSerializerVersion)";

      /// <summary>
      /// Used when the interval is TimeInterval.ALWAYS: every site with HasData set, whatever its
      /// validity times.
      /// </summary>
      const String LOAD_SITES = @"SELECT [ID], [ValidStartTime], [ValidEndTime], [HasData], [HistoricalSerializerVersion]
                FROM [Sites]
                WHERE [HasData] = 1";

      /// <summary>
      /// Keeps a site with HasData set unless it lies wholly outside the interval. With Since 10
      /// and Until 20: a site valid from 2 to 5 is dropped (it ends before 10), a site valid from
      /// 25 to 30 is dropped (it starts after 20), an open site (end NULL) starting at 25 is
      /// dropped, and an open site starting at 15 is kept. Each placeholder has its own parameter,
      /// bound from Since or Until.
      /// </summary>
      const String LOAD_SITES_FOR_TIME = @"SELECT [ID], [ValidStartTime], [ValidEndTime], [HasData], [HistoricalSerializerVersion]
                FROM [Sites]
               WHERE [HasData] = 1 AND
                     NOT (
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
                         )";

      /// <summary>
      /// Unlike the two listing queries, this one does not filter on HasData, so a site is found by
      /// ID whatever that flag holds.
      /// </summary>
      const String LOAD_SITE_BY_ID = @"SELECT [ID], [ValidStartTime], [ValidEndTime], [HasData], [HistoricalSerializerVersion]
                FROM [Sites]
               WHERE [ID] = @ID";

      const String LOAD_DAM_CONFIGURATION_BY_SITE = @"SELECT [DamConfiguration] FROM [Sites] WHERE [ID] = @ID";

      /// <summary>
      /// Sorts newest ID first. LoadNextAvailableSite reads only the first row, which is the
      /// highest ID, and HasData is not checked.
      /// </summary>
      const String LOAD_NEXT_ID = @"SELECT [ID], [ValidStartTime], [ValidEndTime], [HasData], [HistoricalSerializerVersion]
                FROM [Sites]
            ORDER BY ID DESC";

      /// <summary>
      /// Rewrites the four site columns in place. UpdateSiteRow sends NULL for ValidEndTime when
      /// the site's end is DateTime.MaxValue, which is the open-ended form that LOAD_SITES_FOR_TIME
      /// checks with IS NULL.
      /// </summary>
      const String UPDATE_SITE = @"UPDATE [Sites] 
                 SET [ValidStartTime] = @ValidStartTime,
                     [ValidEndTime]   = @ValidEndTime,
                     [HasData]        = @HasData,
                     [HistoricalSerializerVersion] = @HistoricalSerializerVersion
               WHERE [ID]             = @ID";

      /// <summary>
      /// Insert commands cached across calls. Each one is bound to the transaction of the current
      /// SaveSite attempt before it runs.
      /// </summary>
      SqlCommand _insertDeviceCommand;
      SqlCommand _insertInterfaceCommand;
      SqlCommand _insertDataResourceCommand;
      SqlCommand _updateDeviceCommand;

      /// <summary>
      /// Used by UpdateResources, next to _updateDeviceCommand, for SaveSiteContents.
      /// </summary>
      SqlCommand _updateResourcesCommand;

      SqlCommand _loadDevicesCommand;
      SqlCommand _loadInterfacesCommand;
      SqlCommand _loadResourcesCommand;

      /// <summary>
      /// Holds the loaded site objects by ID. LoadSite(int) asks it for a site and passes
      /// ForceLoadSite as the loader, so the same CompactSite instance can be handed back to
      /// several callers.
      /// </summary>
      readonly Cache<Int32, CompactSite> _sites = new Cache<Int32, CompactSite>(TimeSpan.FromMinutes(10));

      internal SqlSitePersistence(PersistenceContext context)
         : base(context)
      {
      }

      /// <summary>
      /// Deletes the site row through PersistItem. Any exception goes to DebugHelper.Break and is
      /// not rethrown, so the method returns normally whether or not the delete succeeded.
      /// </summary>
      public void DeleteSite(CompactSite site)
      {
         SqlTransaction transaction = null;

         try
         {
            base.ReportWarning(ConfigurationActivityStatus.DeleteSite);
            // When GenericSettings.UseTransactions is false, the transaction stays null,
            // PersistItem runs without one and there is nothing to roll back.
            transaction = GenericSettings.UseTransactions ? Connection.BeginTransaction() : null;
            PersistItem(site, transaction, DELETE_SITE);
            if (transaction != null)
               transaction.Commit();
         }
         catch (Exception x)
         {
            if (transaction != null)
               transaction.Rollback();
            DebugHelper.Break(x);
         }
         finally
         {
            if (transaction != null)
               transaction.Dispose();
            // Runs in finally so that every ReportWarning above is matched by a ReportValue, even
            // when the delete fails.
            base.ReportValue(ConfigurationActivityStatus.DeleteSite);
         }
      }

      /// <summary>
      /// Returns at once for a site that is not dirty, so the dirty children of a clean site are
      /// not written by this call. The method has two phases: the transactional loop, then the
      /// UpdateSiteRow loop.
      /// </summary>
      public void SaveSite(CompactSite site)
      {
         if (!site.PersistenceState.IsDirty)
            return;

         SqlTransaction transaction = null;
         Boolean shouldContinue = false;
         // There is no attempt limit. The loop ends only when an attempt reaches shouldContinue =
         // true, with a 100 ms pause after each failure.
         while (!shouldContinue)
         {
            try
            {
               base.ReportWarning(ConfigurationActivityStatus.SaveSite);
               // KeepOpen is reported together with SaveSite, and both are cleared in finally
               // after each attempt, so every retry opens and closes its own pair.
               base.ReportWarning(ConfigurationActivityStatus.KeepOpen);

               // Asks for Serializable isolation, while DeleteSite and SaveSiteContents call
               // BeginTransaction() with no isolation level.
               transaction = GenericSettings.UseTransactions ? Connection.BeginTransaction(IsolationLevel.Serializable) : null;

               // The site row is written first because SaveInterfaces, SaveDevices and
               // SaveDataResources take @IDSites from each child's Site.PersistenceState.Id. Each
               // step writes only items that are dirty.
               UpdateSite(site, transaction);
               SaveInterfaces(site, transaction);
               SaveDevices(site, transaction);
               SaveDataResources(site, transaction);

               if (transaction != null)
                  transaction.Commit();

               // Runs only after Commit has returned, so the site is marked clean only once the
               // attempt has been committed.
               site.PersistenceState.Consolidate();

               shouldContinue = true;
            }
            catch (Exception x)
            {
               shouldContinue = false;
               // Without a transaction there is nothing to roll back, and no persistence state is
               // reset here.
               if (transaction != null)
               {
                  transaction.Rollback();
                  // The rollback drops every row this attempt wrote, so the site and the children it
                  // marked clean are marked dirty again, and the next attempt writes them anew.
                  site.PersistenceState.Stain();
                  foreach (CompactInterface iface in site.Interfaces)
                     iface.PersistenceState.Stain();
                  foreach (CompactDevice device in site.Devices)
                     device.PersistenceState.Stain();
                  foreach (CompactResource resource in site.Resources)
                     resource.PersistenceState.Stain();
               }
               DebugHelper.Break(x);

               // Waits 100 ms before the next attempt of the loop.
               Thread.Sleep(100);
            }
            finally
            {
               if (transaction != null)
                  transaction.Dispose();
               base.ReportValue(ConfigurationActivityStatus.SaveSite);
               base.ReportValue(ConfigurationActivityStatus.KeepOpen);
            }
         }

         // Runs UPDATE_SITE outside any transaction and retries every 100 ms until UpdateSiteRow
         // returns true. UpdateSiteRow returns true at once when the site is no longer dirty.
         while (!UpdateSiteRow(site))
         {
            Thread.Sleep(100);
         }
      }

      /// <summary>
      /// Returns the stored DamConfiguration bytes, or null when no Sites row has this ID. There is
      /// no catch and no activity report here, so SQL exceptions reach the caller.
      /// </summary>
      public Byte[] LoadDamConfiguration(CompactSite site)
      {
         using (SqlCommand command = new SqlCommand())
         {
            command.Connection = Connection;
            command.CommandType = CommandType.Text;
            command.CommandText = LOAD_DAM_CONFIGURATION_BY_SITE;

            command.Parameters.Add("@ID", SqlDbType.Int).Value = site.PersistenceState.Id;

            using (SqlDataReader reader = command.ExecuteReader())
            {
               // A null reader and an empty result both fall through to the null return at the end
               // of the method.
               if (reader != null && reader.Read())
               {
                  return SqlHelper.GetBytes(reader["DamConfiguration"]);
               }
            }
         }

         return null;
      }

      /// <summary>
      /// A null siteId loads the site with the highest ID through LoadNextAvailableSite. Any
      /// exception is traced at Alert level and turns into a null result. LoadSites passes false
      /// for configurationActivity, so sites loaded while listing do not report LoadSite.
      /// </summary>
      public CompactSite LoadSite(Int32? siteId, LoadSiteOptions options, Boolean configurationActivity)
      {
         try
         {
            if (configurationActivity)
               base.ReportWarning(ConfigurationActivityStatus.LoadSite);

            CompactSite site = siteId.HasValue ? LoadSite(siteId.Value) : LoadNextAvailableSite();

            if (site == null)
               return null;

            // BeginEdit reports whether the site was already being edited. EndEdit below runs only
            // when this call opened the edit, so an edit opened by an outer caller is left for
            // that caller to close.
            Boolean wasInEdit = site.BeginEdit();

            // With LoadSiteOptions.None the site is returned straight away, without reading any
            // child rows.
            if (options == LoadSiteOptions.None)
               return site;

            // Each deeper level is checked inside the loader before it: LoadInterfaces decides on
            // devices, and LoadDevices decides on resources. Resources are therefore read only
            // when all three comparisons hold.
            if (options >= LoadSiteOptions.Interfaces)
            {
               LoadInterfaces(site, options);
            }

            if (!wasInEdit)
               site.EndEdit();

            return site;
         }
         catch (Exception x)
         {
            Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Alert, TraceScopes.Persistence), "SiteRepository.Site()", x);
            DebugHelper.Break(x);

            return null;
         }
         finally
         {
            if (configurationActivity)
               base.ReportValue(ConfigurationActivityStatus.LoadSite);
         }
      }

      /// <summary>
      /// Loads every matching site, each through LoadSite and therefore through the cache. Sites
      /// that load as null are skipped. On an exception the method returns a new empty list and
      /// drops any sites collected so far.
      /// </summary>
      public List<CompactSite> LoadSites(TimeInterval timeInterval, LoadSiteOptions options)
      {
         List<CompactSite> sites = new List<CompactSite>();

         try
         {
            base.ReportWarning(ConfigurationActivityStatus.LoadSites);

            using (SqlCommand command = new SqlCommand())
            {
               // TimeInterval.ALWAYS is compared by equality and chooses the unfiltered LOAD_SITES
               // query, which takes no parameters.
               Boolean always = timeInterval == TimeInterval.ALWAYS;

               command.Connection = Connection;
               command.CommandType = CommandType.Text;

               command.CommandText = always ? LOAD_SITES : LOAD_SITES_FOR_TIME;

               if (!always)
               {
                  // Since fills both start-side placeholders and Until fills the three end-side
                  // ones. For example, with Since 10 and Until 20, @ValidStartTime and
                  // @ValidStartTime2 are 10, and the other three are 20.
                  command.Parameters.Add("@ValidStartTime", SqlDbType.DateTime).Value = timeInterval.Since;
                  command.Parameters.Add("@ValidStartTime2", SqlDbType.DateTime).Value = timeInterval.Since;
                  command.Parameters.Add("@ValidEndTime", SqlDbType.DateTime).Value = timeInterval.Until;
                  command.Parameters.Add("@ValidEndTime2", SqlDbType.DateTime).Value = timeInterval.Until;
                  command.Parameters.Add("@ValidEndTime3", SqlDbType.DateTime).Value = timeInterval.Until;
               }

               using (SqlDataReader reader = command.ExecuteReader())
               {
                  if (reader == null)
                     return sites;

                  while (reader.Read())
                  {
                     // Passes false for configurationActivity, so only this method's own LoadSites
                     // status is reported.
                     CompactSite site = LoadSite(SqlHelper.GetInt32(reader["ID"]), options, false);

                     if (site != null)
                        sites.Add(site);
                  }
               }
            }

            return sites;
         }
         catch (Exception x)
         {
            Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Alert, TraceScopes.Persistence), "SiteRepository.Site()", x);
            DebugHelper.Break(x);

            return new List<CompactSite>();
         }
         finally
         {
            base.ReportValue(ConfigurationActivityStatus.LoadSites);
         }
      }

      /// <summary>
      /// Writes the configuration bytes with a single UPDATE and no transaction. After that it
      /// marks the whole site state consolidated. Errors go to DebugHelper.Break and are not
      /// rethrown.
      /// </summary>
      public void SaveDamConfiguration(CompactSite site, Byte[] damConfiguration)
      {
         try
         {
            base.ReportWarning(ConfigurationActivityStatus.SaveSite);
            using (SqlCommand command = new SqlCommand())
            {
               command.Connection = Connection;
               command.CommandType = CommandType.Text;
               command.CommandText = UPDATE_SITE_CONFIGURATION;

               command.Parameters.Add("@ID", SqlDbType.Int).Value = site.PersistenceState.Id;
               // Binding null here, rather than DBNull, would leave the parameter without a value.
               // Callers pass an actual byte array.
               command.Parameters.Add("@DamConfiguration", SqlDbType.VarBinary).Value = damConfiguration;

               command.ExecuteNonQuery();

               site.PersistenceState.Consolidate();
            }
         }
         catch (Exception x)
         {
            DebugHelper.Break(x);
         }
         finally
         {
            base.ReportValue(ConfigurationActivityStatus.SaveSite);
         }
      }

      /// <summary>
      /// Returns false only when the UPDATE throws. This false result is what makes SaveSite's
      /// second loop retry. A clean site returns true without any database work.
      /// </summary>
      public Boolean UpdateSiteRow(CompactSite site)
      {
         if (!site.PersistenceState.IsDirty)
            return true;
         Boolean wasSuccessful = true;

         try
         {
            base.ReportWarning(ConfigurationActivityStatus.SaveSite);

            using (SqlCommand command = new SqlCommand())
            {
               command.Connection = Connection;
               command.CommandType = CommandType.Text;
               command.CommandText = UPDATE_SITE;

               command.Parameters.Add("@ID", SqlDbType.Int).Value = site.PersistenceState.Id;
               command.Parameters.Add("@ValidStartTime", SqlDbType.DateTime).Value = SqlHelper.ToDbValue(site.ValidStartTime, false);
               // DateTime.MaxValue is stored as NULL and marks an open end. Any other end time is
               // passed to SqlHelper.ToDbValue unchanged.
               command.Parameters.Add("@ValidEndTime", SqlDbType.DateTime).Value = SqlHelper.ToDbValue(site.ValidEndTime == DateTime.MaxValue ? null : (DateTime?)site.ValidEndTime, true);
               command.Parameters.Add("@HasData", SqlDbType.Bit).Value = site.HasData;
               // The version comes from site.HistoricalSerializer.Version here, while UpdateSite
               // inserts site.HistoricalSerializerVersion.
               command.Parameters.Add("@HistoricalSerializerVersion", SqlDbType.SmallInt).Value = site.HistoricalSerializer.Version;

               command.ExecuteNonQuery();

               site.PersistenceState.Consolidate();
            }
         }
         catch (Exception x)
         {
            DebugHelper.Break(x);
            wasSuccessful = false;
         }
         finally
         {
            base.ReportValue(ConfigurationActivityStatus.SaveSite);
         }

         return wasSuccessful;
      }

      /// <summary>
      /// Updates the user-defined columns of devices and resources whose rows already exist, keyed
      /// by their persisted IDs. Nothing is inserted. On failure the transaction, if any, is rolled
      /// back and the error goes only to DebugHelper.Break.
      /// </summary>
      public void SaveSiteContents(CompactSite site)
      {
         SqlTransaction transaction = null;

         try
         {
            base.ReportWarning(ConfigurationActivityStatus.SaveSite);

            transaction = GenericSettings.UseTransactions ? Connection.BeginTransaction() : null;
            // Devices are updated before resources. A failure in either one rolls back both when a
            // transaction is in use.
            UpdateDevices(site.Devices, transaction);
            UpdateResources(site.Resources, transaction);

            if (transaction != null)
               transaction.Commit();
         }
         catch (Exception x)
         {
            if (transaction != null)
               transaction.Rollback();
            DebugHelper.Break(x);
         }
         finally
         {
            if (transaction != null)
               transaction.Dispose();

            base.ReportValue(ConfigurationActivityStatus.SaveSite);
         }
      }

      /// <summary>
      /// Times the cache lookup, including any database load it triggers, and traces the elapsed
      /// time at Info level under the name "SiteRepository.LoadSite(id)".
      /// </summary>
      CompactSite LoadSite(int id)
      {
         IStopWatch watch = StopWatch.Get("SiteRepository.LoadSite(" + id + ")").Start();

         // When the cache has to load the site, it calls ForceLoadSite with the same id.
         CompactSite site = _sites.Get(id, ForceLoadSite);

         Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Info, TraceScopes.Persistence), watch.Name + " = " + watch.Stop());

         return site;
      }

      /// <summary>
      /// Builds a CompactSite from the Sites row with this ID, or returns null when there is no
      /// such row. EndEdit runs after all fields are set, once the object is fully filled.
      /// </summary>
      CompactSite ForceLoadSite(int id)
      {
         CompactSite site = null;

         using (SqlCommand command = new SqlCommand())
         {
            command.Connection = Connection;
            command.CommandType = CommandType.Text;

            command.CommandText = LOAD_SITE_BY_ID;

            command.Parameters.Add("@ID", SqlDbType.Int).Value = id;

            using (SqlDataReader reader = command.ExecuteReader())
            {
               if (reader != null && reader.Read())
               {
                  site = new CompactSite(true);
                  site.PersistenceState.SetId(SqlHelper.GetInt32(reader["ID"]));
                  site.ValidStartTime = SqlHelper.ToDateTime(reader["ValidStartTime"]);
                  // The second argument, DateTimeHelper.MAX_SQL_CE_DATE, is passed to
                  // SqlHelper.ToDateTime for the end column, which LOAD_SITES_FOR_TIME treats as
                  // nullable.
                  site.ValidEndTime = SqlHelper.ToDateTime(reader["ValidEndTime"], DateTimeHelper.MAX_SQL_CE_DATE);
                  site.HasData = SqlHelper.GetBoolean(reader["HasData"]);
                  site.HistoricalSerializerVersion = SqlHelper.GetNullableInt32(reader["HistoricalSerializerVersion"]);
                  site.EndEdit();
               }
            }
         }

         return site;
      }

      /// <summary>
      /// Reads the first row of LOAD_NEXT_ID, which is the highest site ID. The result is not put
      /// into _sites. Apart from the query, the mapping is the same as in ForceLoadSite.
      /// </summary>
      CompactSite LoadNextAvailableSite()
      {
         CompactSite site = null;

         using (SqlCommand command = new SqlCommand())
         {
            command.Connection = Connection;
            command.CommandType = CommandType.Text;

            command.CommandText = LOAD_NEXT_ID;

            // This is the only reader in the class that opens a closed connection before running.
            // The other readers run on Connection as they find it.
            if (command.Connection.State == ConnectionState.Closed)
               command.Connection.Open();

            using (SqlDataReader reader = command.ExecuteReader())
            {
               if (reader != null && reader.Read())
               {
                  site = new CompactSite(true);
                  site.PersistenceState.SetId(SqlHelper.GetInt32(reader["ID"]));
                  site.ValidStartTime = SqlHelper.ToDateTime(reader["ValidStartTime"]);
                  site.ValidEndTime = SqlHelper.ToDateTime(reader["ValidEndTime"], DateTimeHelper.MAX_SQL_CE_DATE);
                  site.HasData = SqlHelper.GetBoolean(reader["HasData"]);
                  site.HistoricalSerializerVersion = SqlHelper.GetNullableInt32(reader["HistoricalSerializerVersion"]);
                  site.EndEdit();
               }
            }
         }

         return site;
      }

      /// <summary>
      /// Runs INSERT_DEVICE for each dirty device of the site and skips clean ones, so every dirty
      /// device becomes a new row.
      /// </summary>
      void SaveDevices(ILogicalSpace<CompactInterface, CompactDevice, CompactResource> site, SqlTransaction transaction)
      {
         // SqlHelper.DisposeCommand decides whether the cached command is rebuilt. Only a false
         // result sets up the connection and a fresh Prepare; a reused command takes this call's
         // transaction.
         if (!SqlHelper.DisposeCommand(_insertDeviceCommand))
         {
            _insertDeviceCommand = new SqlCommand();
            // With a transaction, the command uses the transaction's connection. SqlClient
            // requires a command that is enlisted in a transaction to run on that same connection.
            _insertDeviceCommand.Connection = transaction == null ? Connection : transaction.Connection;
            _insertDeviceCommand.CommandType = CommandType.Text;
            _insertDeviceCommand.CommandText = INSERT_DEVICE;
            _insertDeviceCommand.Transaction = transaction;

            _insertDeviceCommand.Parameters.Add("@IDSites", SqlDbType.Int);
            _insertDeviceCommand.Parameters.Add("@Origin", SqlDbType.SmallInt);
            // Size -1 leaves the text parameters without a fixed length, so names and coordinate
            // strings of any length fit.
            _insertDeviceCommand.Parameters.Add("@Coordinates", SqlDbType.NText, -1);
            _insertDeviceCommand.Parameters.Add("@ModelName", SqlDbType.NText, -1);
            _insertDeviceCommand.Parameters.Add("@IsOnline", SqlDbType.Bit);
            _insertDeviceCommand.Parameters.Add("@DriverStatus", SqlDbType.SmallInt);
            _insertDeviceCommand.Parameters.Add("@IdentificationFirmwareMaskNumber", SqlDbType.Int);
            _insertDeviceCommand.Parameters.Add("@IdentificationFirmwareRevision", SqlDbType.Int);
            _insertDeviceCommand.Parameters.Add("@IdentificationModelNumber", SqlDbType.Int);
            _insertDeviceCommand.Parameters.Add("@IdentificationPolycarbonateNumber", SqlDbType.Int);
            _insertDeviceCommand.Parameters.Add("@UserDefinedLongName", SqlDbType.NText, -1);
            _insertDeviceCommand.Parameters.Add("@UserDefinedShortName", SqlDbType.NText, -1);
            _insertDeviceCommand.Parameters.Add("@UserDefinedIsPreferred", SqlDbType.Bit);

            _insertDeviceCommand.Prepare();
         }
         else
         {
            _insertDeviceCommand.Transaction = transaction;
         }

         foreach (CompactDevice device in site.Devices)
         {
            if (!device.PersistenceState.IsDirty)
               continue;

            _insertDeviceCommand.Parameters["@IDSites"].Value = device.Site.PersistenceState.Id;
            _insertDeviceCommand.Parameters["@Origin"].Value = device.Origin;
            _insertDeviceCommand.Parameters["@Coordinates"].Value = device.Coordinates.ToString();
            _insertDeviceCommand.Parameters["@ModelName"].Value = device.ModelName;
            _insertDeviceCommand.Parameters["@IsOnline"].Value = device.IsOnline;

            // The cast yields null for devices that are not PhysicalDevice. Each physical-only
            // parameter below then falls back to DBNull.Value.
            PhysicalDevice physicalDevice = device as PhysicalDevice;

            _insertDeviceCommand.Parameters["@DriverStatus"].Value = physicalDevice == null ? (Object)DBNull.Value : physicalDevice.DriverStatus;
            _insertDeviceCommand.Parameters["@IdentificationFirmwareMaskNumber"].Value = physicalDevice == null ? DBNull.Value : (Object)SqlHelper.ToDbNull(physicalDevice.IdentificationInformation.FirmwareMaskNumber);
            _insertDeviceCommand.Parameters["@IdentificationFirmwareRevision"].Value = physicalDevice == null ? DBNull.Value : (Object)SqlHelper.ToDbNull(physicalDevice.IdentificationInformation.FirmwareRevision);
            _insertDeviceCommand.Parameters["@IdentificationModelNumber"].Value = physicalDevice == null ? DBNull.Value : (Object)SqlHelper.ToDbNull(physicalDevice.IdentificationInformation.ModelNumber);
            _insertDeviceCommand.Parameters["@IdentificationPolycarbonateNumber"].Value = physicalDevice == null ? DBNull.Value : (Object)SqlHelper.ToDbNull(physicalDevice.IdentificationInformation.PolycarbonateNumber);
            _insertDeviceCommand.Parameters["@UserDefinedLongName"].Value = SqlHelper.ToDbNull(device.UserDefined.LongName);
            _insertDeviceCommand.Parameters["@UserDefinedShortName"].Value = SqlHelper.ToDbNull(device.UserDefined.ShortName);
            _insertDeviceCommand.Parameters["@UserDefinedIsPreferred"].Value = device.UserDefined.IsPreferred;

            // The insert runs first and ExecuteCommand runs after it on the same transaction.
            // Consolidate then takes that result for this device's persistence state.
            _insertDeviceCommand.ExecuteNonQuery();

            device.PersistenceState.Consolidate(ExecuteCommand(transaction));
         }
      }

      /// <summary>
      /// Same pattern as SaveDevices for the Interfaces table. The interface's Settings are turned
      /// into text by InterfaceSettingsSerializer before the insert.
      /// </summary>
      void SaveInterfaces(ILogicalSpace<CompactInterface, CompactDevice, CompactResource> site, SqlTransaction transaction)
      {
         if (!SqlHelper.DisposeCommand(_insertInterfaceCommand))
         {
            _insertInterfaceCommand = new SqlCommand();
            _insertInterfaceCommand.Connection = transaction == null ? Connection : transaction.Connection;
            _insertInterfaceCommand.CommandType = CommandType.Text;
            _insertInterfaceCommand.CommandText = INSERT_INTERFACE;
            _insertInterfaceCommand.Transaction = transaction;

            _insertInterfaceCommand.Parameters.Add("@IDSites", SqlDbType.Int);
            _insertInterfaceCommand.Parameters.Add("@Origin", SqlDbType.SmallInt);
            _insertInterfaceCommand.Parameters.Add("@Coordinates", SqlDbType.NText, -1);
            _insertInterfaceCommand.Parameters.Add("@Settings", SqlDbType.NText, -1);
            _insertInterfaceCommand.Parameters.Add("@FieldbusSettings", SqlDbType.SmallInt);

            _insertInterfaceCommand.Prepare();
         }
         else
         {
            _insertInterfaceCommand.Transaction = transaction;
         }

         foreach (CompactInterface iface in site.Interfaces)
         {
            if (!iface.PersistenceState.IsDirty)
               continue;

            // The interface is marked non-volatile before its row is written. LoadInterfaces sets
            // the same flag on every interface it reads.
            iface.IsVolatile = false;

            _insertInterfaceCommand.Parameters["@IDSites"].Value = iface.Site.PersistenceState.Id;
            _insertInterfaceCommand.Parameters["@Origin"].Value = iface.Origin;
            _insertInterfaceCommand.Parameters["@Coordinates"].Value = iface.Coordinates.ToString();

            PhysicalInterface physicalInterface = iface as PhysicalInterface;

            // Only a PhysicalInterface carries Settings and FieldbusSettings. Logical interfaces
            // store DBNull in both columns.
            _insertInterfaceCommand.Parameters["@Settings"].Value = physicalInterface == null ? DBNull.Value : (Object)InterfaceSettingsSerializer.SerializeInterfaceSettings(physicalInterface.Settings);
            _insertInterfaceCommand.Parameters["@FieldbusSettings"].Value = physicalInterface == null ? DBNull.Value : (Object)physicalInterface.FieldbusSettings;
            _insertInterfaceCommand.ExecuteNonQuery();

            iface.PersistenceState.Consolidate(ExecuteCommand(transaction));
         }
      }

      /// <summary>
      /// Same pattern as SaveDevices for the Resources table. Every dirty resource of the site is
      /// inserted as a new row.
      /// </summary>
      void SaveDataResources(ILogicalSpace<CompactInterface, CompactDevice, CompactResource> site, SqlTransaction transaction)
      {
         if (!SqlHelper.DisposeCommand(_insertDataResourceCommand))
         {
            _insertDataResourceCommand = new SqlCommand();
            _insertDataResourceCommand.Connection = transaction == null ? Connection : transaction.Connection;
            _insertDataResourceCommand.CommandType = CommandType.Text;
            _insertDataResourceCommand.CommandText = INSERT_RESOURCE;
            _insertDataResourceCommand.Transaction = transaction;

            _insertDataResourceCommand.Parameters.Add("@IDSites", SqlDbType.Int);
            _insertDataResourceCommand.Parameters.Add("@Origin", SqlDbType.SmallInt);
            _insertDataResourceCommand.Parameters.Add("@Coordinates", SqlDbType.NText, -1);
            _insertDataResourceCommand.Parameters.Add("@NameCode", SqlDbType.NText, -1);
            _insertDataResourceCommand.Parameters.Add("@ResourceType", SqlDbType.SmallInt);
            _insertDataResourceCommand.Parameters.Add("@DataValueType", SqlDbType.SmallInt);
            _insertDataResourceCommand.Parameters.Add("@ShortName", SqlDbType.NText, -1);
            // The measurement unit is sent as fixed-length NChar of 8 characters, while every
            // other text parameter here is NText with no fixed length.
            _insertDataResourceCommand.Parameters.Add("@MeasurementUnitCode", SqlDbType.NChar, 8);
            _insertDataResourceCommand.Parameters.Add("@IsOnline", SqlDbType.Bit);
            _insertDataResourceCommand.Parameters.Add("@Labels", SqlDbType.NText, -1);
            _insertDataResourceCommand.Parameters.Add("@HasToBeSaved", SqlDbType.Bit);
            _insertDataResourceCommand.Parameters.Add("@HistoricalValueTypeLength", SqlDbType.Int);
            _insertDataResourceCommand.Parameters.Add("@HistoricalDecimalPosition", SqlDbType.Int);
            _insertDataResourceCommand.Parameters.Add("@HistoricalIsSigned", SqlDbType.Bit);
            _insertDataResourceCommand.Parameters.Add("@UserDefinedLongName", SqlDbType.NText, -1);
            _insertDataResourceCommand.Parameters.Add("@UserDefinedShortName", SqlDbType.NText, -1);
            _insertDataResourceCommand.Parameters.Add("@UserDefinedAlarmDelay", SqlDbType.Int);
            _insertDataResourceCommand.Parameters.Add("@UserDefinedIsPreferred", SqlDbType.Bit);
            _insertDataResourceCommand.Prepare();
         }
         else
         {
            _insertDataResourceCommand.Transaction = transaction;
         }

         foreach (CompactResource resource in site.Resources)
         {
            if (!resource.PersistenceState.IsDirty)
               continue;

            _insertDataResourceCommand.Parameters["@IDSites"].Value = resource.Site.PersistenceState.Id;
            _insertDataResourceCommand.Parameters["@Origin"].Value = resource.Origin;
            _insertDataResourceCommand.Parameters["@Coordinates"].Value = resource.Coordinates.ToString();
            // The description is stored in the NameCode column as serialized text, and
            // LoadResources rebuilds it with TranslatableDescription.Deserialize.
            _insertDataResourceCommand.Parameters["@NameCode"].Value = SqlHelper.ToDbNull(TranslatableDescription.Serialize(resource.Description));
            _insertDataResourceCommand.Parameters["@ResourceType"].Value = resource.ResourceType;
            _insertDataResourceCommand.Parameters["@DataValueType"].Value = resource.ValueType;
            _insertDataResourceCommand.Parameters["@ShortName"].Value = resource.ShortName;
            _insertDataResourceCommand.Parameters["@MeasurementUnitCode"].Value = resource.MeasurementUnitCode;
            _insertDataResourceCommand.Parameters["@IsOnline"].Value = resource.IsOnline;
            _insertDataResourceCommand.Parameters["@Labels"].Value = ResourceLabel.Serialize(resource.Labels);
            _insertDataResourceCommand.Parameters["@HasToBeSaved"].Value = resource.HasToBeSaved;
            // The three historical values go through SqlHelper.ToDbNull. LoadResources later
            // combines the three columns into one DataValueStructure.
            _insertDataResourceCommand.Parameters["@HistoricalValueTypeLength"].Value = SqlHelper.ToDbNull(resource.HistoricalMetadata.ValueTypeLength);
            _insertDataResourceCommand.Parameters["@HistoricalDecimalPosition"].Value = SqlHelper.ToDbNull(resource.HistoricalMetadata.DecimalPosition);
            _insertDataResourceCommand.Parameters["@HistoricalIsSigned"].Value = SqlHelper.ToDbNull(resource.HistoricalMetadata.IsSigned);
            _insertDataResourceCommand.Parameters["@UserDefinedLongName"].Value = SqlHelper.ToDbNull(resource.UserDefined.LongName);
            _insertDataResourceCommand.Parameters["@UserDefinedShortName"].Value = SqlHelper.ToDbNull(resource.UserDefined.ShortName);
            _insertDataResourceCommand.Parameters["@UserDefinedAlarmDelay"].Value = resource.UserDefined.AlarmDelay;
            _insertDataResourceCommand.Parameters["@UserDefinedIsPreferred"].Value = resource.UserDefined.IsPreferred;

            _insertDataResourceCommand.ExecuteNonQuery();
            resource.PersistenceState.Consolidate(ExecuteCommand(transaction));
         }
      }

      /// <summary>
      /// When the site is dirty, writes it as a new Sites row with INSERT_SITE inside the caller's
      /// transaction. A clean site writes nothing.
      /// </summary>
      void UpdateSite(CompactSite site, SqlTransaction transaction)
      {
         if (!site.PersistenceState.IsDirty)
            return;

         using (SqlCommand command = new SqlCommand())
         {
            command.Connection = transaction == null ? Connection : transaction.Connection;
            command.CommandType = CommandType.Text;
            command.CommandText = INSERT_SITE;
            command.Transaction = transaction;

            // Both validity times are clamped to what the SQL DateTime type accepts before they
            // are bound, so extreme CLR dates such as DateTime.MaxValue can be stored.
            command.Parameters.Add("@ValidStartTime", SqlDbType.DateTime).Value = SqlHelper.ClampToSqlMinDate(new DateTime?(site.ValidStartTime));
            command.Parameters.Add("@ValidEndTime", SqlDbType.DateTime).Value = SqlHelper.ClampToSqlMaxDate(new DateTime?(site.ValidEndTime));
            command.Parameters.Add("@HasData", SqlDbType.Bit).Value = site.HasData;
            // A site with no serializer version recorded is stored with
            // HistoricalSerializerLibrary.LAST_SERIALIZER_VERSION. A recorded version is stored as
            // it is.
            command.Parameters.Add("@HistoricalSerializerVersion", SqlDbType.Int).Value = site.HistoricalSerializerVersion ?? HistoricalSerializerLibrary.LAST_SERIALIZER_VERSION;

            command.ExecuteNonQuery();

            site.PersistenceState.Consolidate(ExecuteCommand(transaction));

            command.Dispose();
         }
      }

      /// <summary>
      /// Adds an interface to the site for each interface row, then continues the chain to
      /// LoadDevices when options reach Devices.
      /// </summary>
      void LoadInterfaces(CompactSite site, LoadSiteOptions options)
      {
         if (!SqlHelper.DisposeCommand(_loadInterfacesCommand))
         {
            _loadInterfacesCommand = new SqlCommand();
            _loadInterfacesCommand.Connection = Connection;
            _loadInterfacesCommand.CommandType = CommandType.Text;
            _loadInterfacesCommand.CommandText = LOAD_INTERFACES_BY_SITE_ID;
            // The first call binds the value while building the command. Later calls reach the
            // else branch and only replace the value.
            _loadInterfacesCommand.Parameters.Add("@IDSites", SqlDbType.Int).Value = site.PersistenceState.Id;
            _loadInterfacesCommand.Prepare();
         }
         else
         {
            _loadInterfacesCommand.Parameters["@IDSites"].Value = site.PersistenceState.Id;
         }

         using (SqlDataReader reader = _loadInterfacesCommand.ExecuteReader())
         {
            if (reader == null)
               return;

            while (reader.Read())
            {
               OriginType origin = (OriginType)SqlHelper.GetInt16(reader["Origin"]);
               // Interface coordinates go through TryParse, while LoadDevices and LoadResources
               // use Parse for their own coordinate types.
               InterfaceCoordinates coordinates = InterfaceCoordinates.TryParse(SqlHelper.GetString(reader["Coordinates"]));

               CompactInterface iface;

               // Physical rows also read Settings and FieldbusSettings. Logical rows use only the
               // coordinates.
               switch (origin)
               {
                  case OriginType.Physical:
                     {
                        InterfaceSettings settings = InterfaceSettingsSerializer.DeserializeInterfaceSettings(SqlHelper.GetString(reader["Settings"]));
                        FieldBusCommunicationSettings fBusSettings = (FieldBusCommunicationSettings)SqlHelper.GetInt16(reader["FieldbusSettings"]);

                        iface = new PhysicalInterface(coordinates, settings, fBusSettings);
                        break;
                     }
                  case OriginType.Logical:
                     {
                        iface = new LogicalInterface(coordinates);
                        break;
                     }
                  default:
                     {
                        // An Origin value that is neither Physical nor Logical throws here. The
                        // exception reaches LoadSite's catch, which returns null for the whole
                        // site.
                        throw new ArgumentOutOfRangeException();
                     }
               }

               iface.Site = site;
               iface.IsVolatile = false;

               iface.PersistenceState.SetId(SqlHelper.GetInt32(reader["ID"]));
               site.Add(iface);
            }
         }

         // Both sides are cast to int, so the check compares the enum's numeric values.
         if ((int)options >= (int)LoadSiteOptions.Devices)
         {
            LoadDevices(site, options);
         }
      }

      /// <summary>
      /// Adds a device to the site for each device row, then continues the chain to LoadResources
      /// when options reach Resources.
      /// </summary>
      void LoadDevices(CompactSite site, LoadSiteOptions options)
      {
         if (!SqlHelper.DisposeCommand(_loadDevicesCommand))
         {
            _loadDevicesCommand = new SqlCommand();
            _loadDevicesCommand.Connection = Connection;
            _loadDevicesCommand.CommandType = CommandType.Text;

            _loadDevicesCommand.CommandText = LOAD_DEVICES_BY_SITE_ID;

            _loadDevicesCommand.Parameters.Add("@IDSites", SqlDbType.Int).Value = site.PersistenceState.Id;

            _loadDevicesCommand.Prepare();
         }
         else
         {
            _loadDevicesCommand.Parameters["@IDSites"].Value = site.PersistenceState.Id;
         }

         using (SqlDataReader reader = _loadDevicesCommand.ExecuteReader())
         {
            if (reader == null)
               return;

            while (reader.Read())
            {
               OriginType origin = (OriginType)SqlHelper.GetInt16(reader["Origin"]);
               DeviceCoordinates coordinates = DeviceCoordinates.Parse(SqlHelper.GetString(reader["Coordinates"]));

               CompactDevice device;

               switch (origin)
               {
                  case OriginType.Physical:
                     {
                        PhysicalDevice physicalDevice = new PhysicalDevice(coordinates);
                        device = physicalDevice;
                        // Only physical devices get the driver status and the four identification
                        // numbers. Each number is read through SqlHelper.GetUInt32 and stored as a
                        // nullable UInt32.
                        physicalDevice.DriverStatus = (DriverInfo)SqlHelper.GetInt16(reader["DriverStatus"]);
                        physicalDevice.IdentificationInformation.FirmwareMaskNumber = new UInt32?(SqlHelper.GetUInt32(reader["IdentificationFirmwareMaskNumber"]));
                        physicalDevice.IdentificationInformation.FirmwareRevision = new UInt32?(SqlHelper.GetUInt32(reader["IdentificationFirmwareRevision"]));
                        physicalDevice.IdentificationInformation.ModelNumber = new UInt32?(SqlHelper.GetUInt32(reader["IdentificationModelNumber"]));
                        physicalDevice.IdentificationInformation.PolycarbonateNumber = new UInt32?(SqlHelper.GetUInt32(reader["IdentificationPolycarbonateNumber"]));
                        break;
                     }
                  case OriginType.Logical:
                     {
                        device = new LogicalDevice(coordinates);
                        break;
                     }
                  default:
                     {
                        throw new ArgumentOutOfRangeException();
                     }
               }

               // The site is linked before the shared columns are assigned. The device is added to
               // the site only after all its fields are set.
               device.Site = site;
               device.PersistenceState.SetId(SqlHelper.GetInt32(reader["ID"]));

               device.ModelName = SqlHelper.GetString(reader["ModelName"]);
               device.IsOnline = SqlHelper.GetBoolean(reader["IsOnline"]);
               device.UserDefined.LongName = SqlHelper.GetString(reader["UserDefinedLongName"]);
               device.UserDefined.ShortName = SqlHelper.GetString(reader["UserDefinedShortName"]);
               device.UserDefined.IsPreferred = SqlHelper.GetBoolean(reader["UserDefinedIsPreferred"]);

               site.Add(device);
            }
         }

         if ((int)options >= (int)LoadSiteOptions.Resources)
         {
            LoadResources(site);
         }
      }

      /// <summary>
      /// Adds a resource to the site for each resource row. This is the last step of the loading
      /// chain.
      /// </summary>
      void LoadResources(CompactSite site)
      {
         if (!SqlHelper.DisposeCommand(_loadResourcesCommand))
         {
            _loadResourcesCommand = new SqlCommand();
            _loadResourcesCommand.Connection = Connection;
            _loadResourcesCommand.CommandType = CommandType.Text;

            _loadResourcesCommand.CommandText = LOAD_RESOURCES_BY_SITE_ID;

            _loadResourcesCommand.Parameters.Add("@IDSites", SqlDbType.Int).Value = site.PersistenceState.Id;

            _loadResourcesCommand.Prepare();
         }
         else
         {
            _loadResourcesCommand.Parameters["@IDSites"].Value = site.PersistenceState.Id;
         }

         using (SqlDataReader reader = _loadResourcesCommand.ExecuteReader())
         {
            if (reader == null)
               return;

            while (reader.Read())
            {
               // Origin and Coordinates are read by ResourceColumn ordinal, and every other column
               // by name, so only these two reads depend on the column order of
               // LOAD_RESOURCES_BY_SITE_ID.
               OriginType origin = (OriginType)SqlHelper.GetInt16(reader[(int)ResourceColumn.Origin]);
               String strCoordinates = SqlHelper.GetString(reader[(int)ResourceColumn.Coordinates]);
               ResourceCoordinates coordinates = ResourceCoordinates.Parse(strCoordinates);

               // An unparsable coordinate string is traced at Alert level together with the raw
               // text. The resource is still created with null coordinates.
               if (coordinates == null)
               {
                  Tracer.Trace((TraceScope)TraceLevel.Alert, "SiteRepository.LoadResources() - coordinates = null, reason: " + strCoordinates);
               }

               CompactResource resource = CompactResource.Create(origin, coordinates);

               // All field assignments happen between BeginEdit and EndEdit, so the resource sees
               // the whole set of loaded values as one edit.
               resource.BeginEdit();

               resource.Site = site;
               resource.PersistenceState.SetId(SqlHelper.GetInt32(reader["ID"]));

               resource.ResourceType = (ResourceType)SqlHelper.GetInt16(reader["ResourceType"]);
               resource.ValueType = (DataValueType)SqlHelper.GetInt16(reader["DataValueType"]);

               resource.Description = TranslatableDescription.Deserialize(SqlHelper.GetString(reader["NameCode"]));

               // The three historical columns are combined into one DataValueStructure: length,
               // decimal position and sign flag, in that order.
               resource.HistoricalMetadata = new DataValueStructure(SqlHelper.GetInt32(reader["HistoricalValueTypeLength"]), SqlHelper.GetInt32(reader["HistoricalDecimalPosition"]), SqlHelper.GetBoolean(reader["HistoricalIsSigned"]));
               resource.ShortName = SqlHelper.GetString(reader["ShortName"]);
               resource.MeasurementUnitCode = SqlHelper.GetString(reader["MeasurementUnitCode"]);
               resource.IsOnline = SqlHelper.GetBoolean(reader["IsOnline"]);
               resource.Labels = ResourceLabel.Deserialize(SqlHelper.GetString(reader["Labels"]));
               resource.HasToBeSaved = SqlHelper.GetBoolean(reader["HasToBeSaved"]);
               resource.UserDefined.LongName = SqlHelper.GetString(reader["UserDefinedLongName"]);
               resource.UserDefined.ShortName = SqlHelper.GetString(reader["UserDefinedShortName"]);
               resource.UserDefined.AlarmDelay = SqlHelper.GetInt32(reader["UserDefinedAlarmDelay"]);
               resource.UserDefined.IsPreferred = SqlHelper.GetBoolean(reader["UserDefinedIsPreferred"]);

               resource.EndEdit();

               site.Add(resource);
            }
         }
      }

      /// <summary>
      /// Writes the three user-defined columns of each dirty device through the cached update
      /// command. Each updated device is then marked consolidated, without an ID argument, since
      /// the row keeps its ID.
      /// </summary>
      void UpdateDevices(IEnumerable<CompactDevice> devices, SqlTransaction transaction)
      {
         if (!SqlHelper.DisposeCommand(_updateDeviceCommand))
         {
            _updateDeviceCommand = new SqlCommand();
            _updateDeviceCommand.Connection = Connection;
            _updateDeviceCommand.CommandType = CommandType.Text;
            _updateDeviceCommand.CommandText = UPDATE_DEVICE;
            _updateDeviceCommand.Transaction = transaction;

            _updateDeviceCommand.Parameters.Add("@ID", SqlDbType.Int);
            _updateDeviceCommand.Parameters.Add("@UserDefinedLongName", SqlDbType.NText, -1);
            _updateDeviceCommand.Parameters.Add("@UserDefinedShortName", SqlDbType.NText, -1);
            _updateDeviceCommand.Parameters.Add("@UserDefinedIsPreferred", SqlDbType.Bit);

            _updateDeviceCommand.Prepare();
         }
         else
         {
            _updateDeviceCommand.Transaction = transaction;
         }

         foreach (CompactDevice device in devices)
         {
            if (!device.PersistenceState.IsDirty)
               continue;

            _updateDeviceCommand.Parameters["@ID"].Value = device.PersistenceState.Id;
            _updateDeviceCommand.Parameters["@UserDefinedLongName"].Value = SqlHelper.ToDbNull(device.UserDefined.LongName);
            _updateDeviceCommand.Parameters["@UserDefinedShortName"].Value = SqlHelper.ToDbNull(device.UserDefined.ShortName);
            // The preferred flag goes through SqlHelper.ToDbNull here, while SaveDevices binds it
            // directly.
            _updateDeviceCommand.Parameters["@UserDefinedIsPreferred"].Value = SqlHelper.ToDbNull(device.UserDefined.IsPreferred);

            _updateDeviceCommand.ExecuteNonQuery();

            device.PersistenceState.Consolidate();
         }
      }

      /// <summary>
      /// Same pattern as UpdateDevices for resources, with the alarm delay as a fourth user-defined
      /// column.
      /// </summary>
      void UpdateResources(IEnumerable<CompactResource> resources, SqlTransaction transaction)
      {
         if (!SqlHelper.DisposeCommand(_updateResourcesCommand))
         {
            _updateResourcesCommand = new SqlCommand();
            _updateResourcesCommand.Connection = Connection;
            _updateResourcesCommand.CommandType = CommandType.Text;
            _updateResourcesCommand.CommandText = UPDATE_RESOURCE;
            _updateResourcesCommand.Transaction = transaction;

            _updateResourcesCommand.Parameters.Add("@ID", SqlDbType.Int);
            _updateResourcesCommand.Parameters.Add("@UserDefinedLongName", SqlDbType.NText, -1);
            _updateResourcesCommand.Parameters.Add("@UserDefinedShortName", SqlDbType.NText, -1);
            _updateResourcesCommand.Parameters.Add("@UserDefinedAlarmDelay", SqlDbType.Int);
            _updateResourcesCommand.Parameters.Add("@UserDefinedIsPreferred", SqlDbType.Bit);

            _updateResourcesCommand.Prepare();
         }
         else
         {
            _updateResourcesCommand.Transaction = transaction;
         }

         foreach (CompactResource resource in resources)
         {
            if (!resource.PersistenceState.IsDirty)
               continue;

            _updateResourcesCommand.Parameters["@ID"].Value = resource.PersistenceState.Id;
            _updateResourcesCommand.Parameters["@UserDefinedLongName"].Value = SqlHelper.ToDbNull(resource.UserDefined.LongName);
            _updateResourcesCommand.Parameters["@UserDefinedShortName"].Value = SqlHelper.ToDbNull(resource.UserDefined.ShortName);
            _updateResourcesCommand.Parameters["@UserDefinedAlarmDelay"].Value = SqlHelper.ToDbNull(resource.UserDefined.AlarmDelay);
            _updateResourcesCommand.Parameters["@UserDefinedIsPreferred"].Value = SqlHelper.ToDbNull(resource.UserDefined.IsPreferred);

            _updateResourcesCommand.ExecuteNonQuery();

            resource.PersistenceState.Consolidate();
         }
      }

      /// <summary>
      /// Ordinals 0 to 18 follow the SELECT list of LOAD_RESOURCES_BY_SITE_ID, so Origin is 2 and
      /// Coordinates is 3. This enum and that query must change together.
      /// </summary>
      enum ResourceColumn
      {
         Id,
         IdSites,
         Origin,
         Coordinates,
         NameCode,
         ResourceType,
         DataValueType,
         ShortName,
         MeasurementUnitCode,
         IsOnline,
         Labels,
         HasToBeSaved,
         HistoricalValueTypeLength,
         HistoricalDecimalPosition,
         HistoricalIsSigned,
         UserDefinedLongName,
         UserDefinedShortName,
         UserDefinedAlarmDelay,
         UserDefinedIsPreferred
      }
   }
}
