/*
 * Saves plant-configuration sites, with their interfaces, devices and resources, to SQL tables and
 * loads them back. A save writes the Sites row first, because its identity becomes @IDSites for
 * every child row, and then writes interfaces, devices and resources inside one optional
 * serializable transaction that is retried until it commits. A load goes through a site cache and
 * then one level at a time: LoadInterfacesBySite calls LoadDevicesBySite, which calls
 * LoadResourcesBySite, as far as the requested LoadSiteOptions allows. The insert, load and
 * user-information update commands live in fields, are prepared once and are reused with new
 * parameter values, so every call on this handler shares them. Most public methods bracket their
 * work with OpenConnection and CloseConnection for a ConfigurationActivityStatus, while the
 * private loaders mostly use Connection as they find it.
 */
using App.Persistence;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Data.Serializers;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Logical;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Persistence.Sql
{
  /// <summary>
  /// Works as a subsection under a SectionHandler and keeps its own per-instance state: the site
  /// cache and the reusable prepared commands declared at the bottom of the class.
  /// </summary>
  internal sealed class PlantConfigurationLayerNetwork : SubsectionHandler
  {
    #region Constructors

    internal PlantConfigurationLayerNetwork(SectionHandler parent) : base(parent)
    {
    }

    #endregion

    #region Methods

    public void DeleteSite(CompactSite site)
    {
      SqlTransaction transaction = null;
      try
      {
        OpenConnection(ConfigurationActivityStatus.DeleteSite);

        // Transactions are optional. When GenericSettings.UseTransactions is off, transaction
        // stays null, and the commit, rollback and dispose steps below are all skipped.
        transaction = GenericSettings.UseTransactions ? Connection.BeginTransaction() : null;

        DeletePersistedObject(site,
                              transaction,
                              SitesSqlDelete);

        if (transaction != null)
          transaction.Commit();
      }
      catch (Exception ex)
      {
        if (transaction != null)
          transaction.Rollback();

        DebugHelper.Break(ex);
      }
      finally
      {
        if (transaction != null)
          transaction.Dispose();

        // Runs on success and on failure, so every OpenConnection above has a matching close.
        CloseConnection(ConfigurationActivityStatus.DeleteSite);
      }
    }

    /// <summary>
    /// Writes a new site and its dirty children, then its header. A site that is not dirty returns
    /// at once, and then none of its interfaces, devices or resources is written either, even dirty
    /// ones. The loop below has no attempt limit. It repeats the whole insert, pausing 100 ms after
    /// each failure, until an attempt commits. After that, UpdateSiteHeader is called every 100 ms
    /// until it returns true.
    /// </summary>
    public void InsertSite(CompactSite site)
    {
      if (!site.PersistenceState.IsDirty) return;

      SqlTransaction transaction = null;

      Boolean success = false;

      // Each attempt opens the connection, writes the site and then its children, commits, and
      // marks the site clean. Any exception falls to the catch, and the loop runs again.
      while (!success)
      {
        try
        {
          OpenConnection(ConfigurationActivityStatus.SaveSite);
          // Two statuses are opened here and both are closed in the finally block, SaveSite first
          // and then KeepOpen.
          OpenConnection(ConfigurationActivityStatus.KeepOpen);

          // Serializable isolation covers the site insert and every child insert in one unit. The
          // child rows depend on the site identity that this same transaction creates.
          transaction = GenericSettings.UseTransactions ? Connection.BeginTransaction(IsolationLevel.Serializable) : null;

          // The order matters. InsertSite stores the new site Id through Consolidate, and each
          // child insert reads it back as Site.PersistenceState.Id for @IDSites. Interfaces,
          // devices and resources follow in that order.
          InsertSite(site, transaction);
          InsertInterfaces(site, transaction);
          InsertDevices(site, transaction);
          InsertResources(site, transaction);

          if (transaction != null) transaction.Commit();

          // Marks the site clean only after the commit, so a failed commit leaves it dirty for the
          // next attempt.
          site.PersistenceState.Consolidate();

          success = true;
        }
        catch (Exception ex)
        {
          // Without a transaction nothing is rolled back and nothing is stained. Rows that were
          // already written and consolidated are then clean, and the IsDirty checks skip them on
          // the next attempt.
          success = false;

          if (transaction != null)
          {
            transaction.Rollback();
            // The rollback drops every row this attempt wrote, so the site and the children it
            // marked clean are marked dirty again, and the next attempt writes them anew.
            site.PersistenceState.Stain();
            foreach (CompactInterface i in site.Interfaces) i.PersistenceState.Stain();
            foreach (CompactDevice d in site.Devices) d.PersistenceState.Stain();
            foreach (CompactResource t in site.Resources) t.PersistenceState.Stain();
          }

          DebugHelper.Break(ex);
          // The 100 ms pause is the only spacing between retries.
          Thread.Sleep(100);
        }
        finally
        {
          // The transaction is disposed after each attempt, whether it committed or rolled back.
          // The next attempt begins a new one.
          if (transaction != null) transaction.Dispose();

          CloseConnection(ConfigurationActivityStatus.SaveSite);
          CloseConnection(ConfigurationActivityStatus.KeepOpen);
        }
      }

      // Insert succeeded: now update the site header.
      while (!UpdateSiteHeader(site)) Thread.Sleep(100);
    }

    /// <summary>
    /// Reads the DamConfiguration column of the site's row by PersistenceState.Id. It calls no
    /// OpenConnection, so Connection must already be open. It returns null when no row matches.
    /// </summary>
    public Byte[] LoadDamConfiguration(CompactSite site)
    {
      using (var command = new SqlCommand())
      {
        command.Connection = Connection;
        command.CommandType = CommandType.Text;
        command.CommandText = SitesSqlSelectConfigurationById;
        command.Parameters.Add("@ID", SqlDbType.Int).Value = site.PersistenceState.Id;

        using (SqlDataReader reader = command.ExecuteReader())
          if (reader.Read())
            return DataHelper.ToByteArray(reader["DamConfiguration"]);
      }

      return null;
    }

    /// <summary>
    /// Returns the site with siteId, or the latest site when siteId is null, filled to the depth
    /// that level asks for. Any exception is traced, goes to DebugHelper.Break and yields null. For
    /// this reason an unknown Origin value or a NULL in a cast column anywhere in the child loaders
    /// turns the whole load into null.
    /// </summary>
    public CompactSite LoadFullSite(Int32? siteId, LoadSiteOptions level, Boolean openConnection)
    {
      try
      {
        // LoadSites passes false here because it has already opened the connection for its whole
        // loop of loads.
        if (openConnection) OpenConnection(ConfigurationActivityStatus.LoadSite);

        // A null id takes the highest-ID row through LoadLastSite. A given id goes through the
        // cache first.
        CompactSite site = siteId.HasValue ? GetSite(siteId.Value) : LoadLastSite();

        if (site == null) return null;

        // BeginEdit's result decides whether this method closes the edit. When it returns true,
        // EndEdit is not called here and the edit session is left as it was.
        var editSession = site.BeginEdit();

        if (level == LoadSiteOptions.HeaderOnly)
        {
          if (!editSession) site.EndEdit();

          return site;
        }

        // Each level adds to the ones below it. Interfaces loads interfaces,
        // Devices adds devices, and Resources adds resources. The
        // comparisons rely on the numeric order of LoadSiteOptions.
        if (level >= LoadSiteOptions.Interfaces) LoadInterfacesBySite(site, level);

        // Same rule as in the HeaderOnly branch. EndEdit is called only when BeginEdit returned
        // false.
        if (!editSession) site.EndEdit();

        return site;
      }
      catch (Exception ex)
      {
        Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), "Error occurred.", ex);

        DebugHelper.Break(ex);
        return null;
      }
      finally
      {
        // Closes only what this call opened, so a caller that passed false keeps its connection
        // open.
        if (openConnection) CloseConnection(ConfigurationActivityStatus.LoadSite);
      }
    }

    /// <summary>
    /// Returns the sites whose validity overlaps interval, or every site for TimeInterval.Always.
    /// Each one is loaded to level and the list is sorted. On any error the result is an empty
    /// list, not the sites already loaded.
    /// </summary>
    public List<CompactSite> LoadSites(TimeInterval interval, LoadSiteOptions level, Int32 maxSites = 0)
    {
      var sites = new List<CompactSite>();

      // With maxSites 3, topToken is TOP(3) and orderByToken sorts by ValidStartTime descending,
      // so the query returns the three most recent starts. With 0 or less, both tokens are empty
      // and every matching row comes back in no stated order.
      String topToken = maxSites <= 0 ? "" : "TOP(" + maxSites + ")";
      String orderByToken = maxSites <= 0 ? "" : "ORDER BY [ValidStartTime] DESC";

      try
      {
        OpenConnection(ConfigurationActivityStatus.LoadSites);

        using (var command = new SqlCommand())
        {
          Boolean isAll = (interval == TimeInterval.Always);
          String commandText = isAll
                                 ? String.Format(SitesSqlSelectAllTopXOrderByY, topToken, orderByToken)
                                 : String.Format(SitesSqlSelectByDateTopXOrderByY, topToken, orderByToken);

          command.Connection = Connection;
          command.CommandType = CommandType.Text;
          command.CommandText = commandText;

          // The date query names each bound once, so the same Since value fills two parameters and
          // the same Until value fills three.
          if (!isAll)
          {
            command.Parameters.Add("@ValidStartTime", SqlDbType.DateTime).Value = interval.Since;
            command.Parameters.Add("@ValidStartTime2", SqlDbType.DateTime).Value = interval.Since;
            command.Parameters.Add("@ValidEndTime", SqlDbType.DateTime).Value = interval.Until;
            command.Parameters.Add("@ValidEndTime2", SqlDbType.DateTime).Value = interval.Until;
            command.Parameters.Add("@ValidEndTime3", SqlDbType.DateTime).Value = interval.Until;
          }

          // Each row reads only ID. The full site is then loaded through LoadFullSite with
          // openConnection false, which goes through the site cache. A site that fails to load
          // comes back as null and is skipped.
          using (SqlDataReader reader = command.ExecuteReader())
            while (reader.Read())
            {
              CompactSite site = LoadFullSite(DataHelper.ToInt32(reader["ID"]), level, false);

              if (site != null)
                sites.Add(site);
            }
        }

        // The list is sorted with CompactSite's own ordering, so for maxSites > 0 the descending
        // SQL order is replaced here.
        sites.Sort();

        return sites;
      }
      catch (Exception ex)
      {
        Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Persistence), "Error occurred.", ex);

        DebugHelper.Break(ex);
        // An empty list is also what a query with no matching rows gives, so callers cannot tell a
        // failure from no data.
        return new List<CompactSite>();
      }
      finally
      {
        CloseConnection(ConfigurationActivityStatus.LoadSites);
      }
    }

    /// <summary>
    /// Any exception goes to DebugHelper.Break and is rethrown, so the caller sees the failure.
    /// </summary>
    public void SaveDamConfiguration(CompactSite site, Byte[] configuration)
    {
      // Writes configuration into the DamConfiguration column of the site's row and then marks the
      // site clean through Consolidate.
      Boolean success = true;

      try
      {
        OpenConnection(ConfigurationActivityStatus.SaveSite);

        using (var command = new SqlCommand())
        {
          command.Connection = Connection;
          command.CommandType = CommandType.Text;
          command.CommandText = SitesSqlConfigurationUpdate;
          command.Parameters.Add("@ID", SqlDbType.Int).Value = site.PersistenceState.Id;
          // A null configuration array reaches the parameter as it is. Nothing here maps it to
          // DBNull.
          command.Parameters.Add("@DamConfiguration", SqlDbType.VarBinary).Value = configuration;

          command.ExecuteNonQuery();

          site.PersistenceState.Consolidate();
        }
      }
      catch (Exception ex)
      {
        DebugHelper.Break(ex);

        success = false;

        // The throw comes after DebugHelper.Break, and the finally block still closes the
        // connection.
        throw;
      }
      finally
      {
        CloseConnection(ConfigurationActivityStatus.SaveSite);
      }
    }

    /// <summary>
    /// Sorts sites and closes any open validity period that is not the last one. It then gives the
    /// newest site in the database an open end and saves every dirty site header. An empty list or
    /// a list of one skips the first loop, because Count - 1 is at most 0.
    /// </summary>
    public void SiteValidityIntervalsSortAndRepair(List<CompactSite> sites)
    {
      // The repair relies on this sort: each site's end time is derived from the start of the site
      // after it in the list.
      sites.Sort();

      // Sanity check: all the sites (but the last one) should have valid end time and it cannot be open.
      for (Int32 i = 0; i < sites.Count - 1; i++)
      {
        var editSession = sites[i].BeginEdit();

        if (DateTimeHelper.IsNever(sites[i].ValidEndTime))
        {
          // The end is set 1 ms before the next start. If one site starts at 10:00 with no end and
          // the next starts at 12:00, the first now ends at 11:59:59.999.
          sites[i].ValidEndTime = sites[i + 1].ValidStartTime - TimeSpan.FromMilliseconds(1.0);

          T("Site {0} ({1} to {2}) had an open validity period but it's not the last one. Now it has been fixed.", sites[i].PersistenceState.Id, sites[i].ValidStartTime, sites[i].ValidEndTime);
        }

        // As in LoadFullSite, EndEdit is called only when BeginEdit returned false.
        if (!editSession) sites[i].EndEdit();
      }

      // Sanity check 2: the last site should have an open validity period.
      try
      {
        // This reloads the highest-ID site from the database. Contains compares it with the list
        // through CompactSite's equality, and the edit below applies to the object LoadLastSite
        // returned.
        CompactSite site = LoadLastSite();

        if (site != null && sites.Contains(site) && !DateTimeHelper.IsNever(site.ValidEndTime))
        {
          site.BeginEdit();
          site.ValidEndTime = DateTimeHelper.MaxSqlCeDate;
          site.EndEdit();
        }
      }
      catch (Exception ex)
      {
        // A failure here is traced as a warning and does not stop the header saves below.
        Tracer.Trace(TraceLevel.Warning, "Error while 'opening' the validity interval of the last configuration.", ex);
      }

      // Now save all the sites...
      foreach (CompactSite site in sites)
        UpdateSiteHeader(site);
    }

    /// <summary>
    /// Writes the site's header columns and returns true when the write succeeded or when nothing
    /// was dirty. On an exception it returns false and does not rethrow. InsertSite uses that
    /// result to retry.
    /// </summary>
    public Boolean UpdateSiteHeader(CompactSite site)
    {
      if (!site.PersistenceState.IsDirty) return true;

      Boolean success = true;

      try
      {
        OpenConnection(ConfigurationActivityStatus.SaveSite);

        using (var command = new SqlCommand())
        {
          command.Connection = Connection;
          command.CommandType = CommandType.Text;
          command.CommandText = SitesSqlUpdate;
          command.Parameters.Add("@ID", SqlDbType.Int).Value = site.PersistenceState.Id;
          command.Parameters.Add("@ValidStartTime", SqlDbType.DateTime).Value = DataHelper.ToDbValue(site.ValidStartTime, false);
          // DateTime.MaxValue is stored as NULL. LoadSite turns a NULL end back into
          // DateTimeHelper.MaxSqlCeDate, not DateTime.MaxValue.
          command.Parameters.Add("@ValidEndTime", SqlDbType.DateTime).Value = DataHelper.ToDbValue(site.ValidEndTime == DateTime.MaxValue ? (DateTime?) null : site.ValidEndTime, true);
          command.Parameters.Add("@HasData", SqlDbType.Bit).Value = site.HasData;
          // The header update takes the version from site.HistoricalSerializer. The insert takes
          // it from HistoricalSerializerVersion, with a fallback.
          command.Parameters.Add("@HistoricalSerializerVersion", SqlDbType.SmallInt).Value = site.HistoricalSerializer.Version;

          command.ExecuteNonQuery();

          site.PersistenceState.Consolidate();
        }
      }
      catch (Exception ex)
      {
        DebugHelper.Break(ex);

        success = false;
      }
      finally
      {
        CloseConnection(ConfigurationActivityStatus.SaveSite);
      }

      return success;
    }

    /// <summary>
    /// Writes only the user-defined columns of the site's dirty devices and resources, devices
    /// first, in one optional transaction. A failure rolls both back, goes to DebugHelper.Break and
    /// is not rethrown.
    /// </summary>
    public void UpdateSiteUserDefinedInformation(CompactSite site)
    {
      SqlTransaction transaction = null;

      try
      {
        OpenConnection(ConfigurationActivityStatus.SaveSite);

        transaction = GenericSettings.UseTransactions ? Connection.BeginTransaction() : null;

        // Both helpers get the same transaction and reuse their cached commands. They bind that
        // transaction to the cached command on every call.
        UpdateDevicesUserInformation(site.Devices, transaction);
        UpdateResourcesUserInformation(site.Resources, transaction);

        if (transaction != null)
          transaction.Commit();
      }
      catch (Exception ex)
      {
        if (transaction != null)
          transaction.Rollback();

        DebugHelper.Break(ex);
      }
      finally
      {
        if (transaction != null)
          transaction.Dispose();

        CloseConnection(ConfigurationActivityStatus.SaveSite);
      }
    }

    /// <summary>
    /// LoadSite is passed as the loader, so the cache can fetch a site it does not hold. The cache
    /// is built with a ten-minute span.
    /// </summary>
    private CompactSite GetSite(Int32 siteId)
    {
      CompactSite site = _siteCache.Get(siteId, LoadSite);

      return site;
    }

    /// <summary>
    /// Inserts each dirty device of the site as one row through the cached, prepared
    /// _deviceInsertCommand. It then stores the identity that GetLastIdentity returns for the same
    /// transaction as the device's Id and marks the device clean.
    /// </summary>
    private void InsertDevices(ILogicalSpace<CompactInterface, CompactDevice, CompactResource> site, SqlTransaction transaction)
    {
      // The insert command is built and prepared once and reused while
      // DataHelper.DisposeIfClosed accepts it. Only the parameter values change per row.
      if (!DataHelper.DisposeIfClosed(_deviceInsertCommand))
      {
        // The command runs on the transaction's connection when there is one, and on Connection
        // otherwise.
        _deviceInsertCommand = new SqlCommand
        {
          Connection  = (transaction != null) ? transaction.Connection : Connection,
          CommandType = CommandType.Text,
          CommandText = DevicesSqlInsert,
          Transaction = transaction
        };

        _deviceInsertCommand.Parameters.Add("@IDSites", SqlDbType.Int);
        _deviceInsertCommand.Parameters.Add("@Origin", SqlDbType.SmallInt);
        // A size of -1 leaves the text parameters unbounded.
        _deviceInsertCommand.Parameters.Add("@Coordinates", SqlDbType.NText, -1);
        _deviceInsertCommand.Parameters.Add("@ModelName", SqlDbType.NText, -1);
        _deviceInsertCommand.Parameters.Add("@IsOnline", SqlDbType.Bit);
        _deviceInsertCommand.Parameters.Add("@DriverStatus", SqlDbType.SmallInt);
        _deviceInsertCommand.Parameters.Add("@IdentificationFirmwareMaskNumber", SqlDbType.Int);
        _deviceInsertCommand.Parameters.Add("@IdentificationFirmwareRevision", SqlDbType.Int);
        _deviceInsertCommand.Parameters.Add("@IdentificationModelNumber", SqlDbType.Int);
        _deviceInsertCommand.Parameters.Add("@IdentificationPolycarbonateNumber", SqlDbType.Int);
        _deviceInsertCommand.Parameters.Add("@UserDefinedLongName", SqlDbType.NText, -1);
        _deviceInsertCommand.Parameters.Add("@UserDefinedShortName", SqlDbType.NText, -1);
        _deviceInsertCommand.Parameters.Add("@UserDefinedIsPreferred", SqlDbType.Bit);

        _deviceInsertCommand.Prepare();
      }
      else
      {
        // A reused command takes this call's transaction, as in UpdateDevicesUserInformation.
        _deviceInsertCommand.Transaction = transaction;
      }

      // Clean devices are skipped. On a retry after a rollback, the Stain calls in InsertSite make
      // every device dirty again.
      foreach (CompactDevice d in site.Devices)
      {
        if (!d.PersistenceState.IsDirty) continue;

        // This reads the Id of the device's own Site, which InsertSite has just set through
        // Consolidate.
        _deviceInsertCommand.Parameters["@IDSites"].Value = d.Site.PersistenceState.Id;
        _deviceInsertCommand.Parameters["@Origin"].Value = d.Origin;
        _deviceInsertCommand.Parameters["@Coordinates"].Value = d.Coordinates.ToString();
        _deviceInsertCommand.Parameters["@ModelName"].Value = d.ModelName;
        _deviceInsertCommand.Parameters["@IsOnline"].Value = d.IsOnline;

        var pd = d as PhysicalDevice;

        // The cast to Object gives both branches of the conditional one type, so the boxed enum
        // and DBNull.Value can share it. Logical devices store NULL for the driver status and for
        // every identification number.
        _deviceInsertCommand.Parameters["@DriverStatus"].Value = (pd != null) ? (Object) pd.DriverStatus : DBNull.Value;
        _deviceInsertCommand.Parameters["@IdentificationFirmwareMaskNumber"].Value = (pd != null) ? DataHelper.OrDbNull(pd.IdentificationInformation.FirmwareMaskNumber) : DBNull.Value;
        _deviceInsertCommand.Parameters["@IdentificationFirmwareRevision"].Value = (pd != null) ? DataHelper.OrDbNull(pd.IdentificationInformation.FirmwareRevision) : DBNull.Value;
        _deviceInsertCommand.Parameters["@IdentificationModelNumber"].Value = (pd != null) ? DataHelper.OrDbNull(pd.IdentificationInformation.ModelNumber) : DBNull.Value;
        _deviceInsertCommand.Parameters["@IdentificationPolycarbonateNumber"].Value = (pd != null) ? DataHelper.OrDbNull(pd.IdentificationInformation.PolycarbonateNumber) : DBNull.Value;
        _deviceInsertCommand.Parameters["@UserDefinedLongName"].Value = DataHelper.OrDbNull(d.UserDefined.LongName);
        _deviceInsertCommand.Parameters["@UserDefinedShortName"].Value = DataHelper.OrDbNull(d.UserDefined.ShortName);
        // IsPreferred is passed as it is, while the two user-defined names become DBNull when
        // DataHelper.OrDbNull maps them.
        _deviceInsertCommand.Parameters["@UserDefinedIsPreferred"].Value = d.UserDefined.IsPreferred;

        _deviceInsertCommand.ExecuteNonQuery();

        // Consolidate takes the new identity, so the device's Id becomes valid only after its
        // insert has run.
        d.PersistenceState.Consolidate(GetLastIdentity(transaction));
      }
    }

    /// <summary>
    /// Inserts the site's dirty interfaces, one row each, through the cached
    /// _interfaceInsertCommand, and stores each new identity as that interface's Id.
    /// </summary>
    private void InsertInterfaces(ILogicalSpace<CompactInterface, CompactDevice, CompactResource> site, SqlTransaction transaction)
    {
      if (!DataHelper.DisposeIfClosed(_interfaceInsertCommand))
      {
        _interfaceInsertCommand = new SqlCommand
        {
          Connection = (transaction != null) ? transaction.Connection : Connection,
          CommandType = CommandType.Text,
          CommandText = InterfacesSqlInsert,
          Transaction = transaction
        };

        _interfaceInsertCommand.Parameters.Add("@IDSites", SqlDbType.Int);
        _interfaceInsertCommand.Parameters.Add("@Origin", SqlDbType.SmallInt);
        _interfaceInsertCommand.Parameters.Add("@Coordinates", SqlDbType.NText, -1);
        _interfaceInsertCommand.Parameters.Add("@Settings", SqlDbType.NText, -1);
        _interfaceInsertCommand.Parameters.Add("@FieldbusSettings", SqlDbType.SmallInt);

        _interfaceInsertCommand.Prepare();
      }
      else
      {
        // A reused command is bound to this call's transaction, which may be null when
        // transactions are off.
        _interfaceInsertCommand.Transaction = transaction;
      }

      foreach (CompactInterface i in site.Interfaces)
      {
        if (!i.PersistenceState.IsDirty) continue;

        // IsVolatile is cleared before the insert runs, so it stays false even if this attempt
        // later fails and rolls back.
        i.IsVolatile = false;

        _interfaceInsertCommand.Parameters["@IDSites"].Value = i.Site.PersistenceState.Id;
        _interfaceInsertCommand.Parameters["@Origin"].Value = i.Origin;
        _interfaceInsertCommand.Parameters["@Coordinates"].Value = i.Coordinates.ToString();

        var pi = i as PhysicalInterface;

        // Only physical interfaces carry settings. InterfaceSettingsSerializer turns them into
        // text for the column, and LoadInterfacesBySite turns that text back into settings.
        // Logical interfaces store NULL in both columns.
        _interfaceInsertCommand.Parameters["@Settings"].Value = (pi != null) ? (Object) InterfaceSettingsSerializer.Serialize(pi.Settings) : DBNull.Value;
        _interfaceInsertCommand.Parameters["@FieldbusSettings"].Value = (pi != null) ? (Object) pi.FieldBusSettings : DBNull.Value;

        _interfaceInsertCommand.ExecuteNonQuery();

        i.PersistenceState.Consolidate(GetLastIdentity(transaction));
      }
    }

    /// <summary>
    /// Inserts each dirty resource of the site through the cached _resourceInsertCommand, which has
    /// 21 parameters. It then stores the new identity as the resource's Id.
    /// </summary>
    private void InsertResources(ILogicalSpace<CompactInterface, CompactDevice, CompactResource> site, SqlTransaction transaction)
    {
      if (!DataHelper.DisposeIfClosed(_resourceInsertCommand))
      {
        _resourceInsertCommand = new SqlCommand
        {
          Connection = (transaction != null) ? transaction.Connection : Connection,
          CommandType = CommandType.Text,
          CommandText = ResourcesSqlInsert,
          Transaction = transaction
        };

        _resourceInsertCommand.Parameters.Add("@IDSites", SqlDbType.Int);
        _resourceInsertCommand.Parameters.Add("@Origin", SqlDbType.SmallInt);
        _resourceInsertCommand.Parameters.Add("@Coordinates", SqlDbType.NText, -1);
        _resourceInsertCommand.Parameters.Add("@NameCode", SqlDbType.NText, -1);
        _resourceInsertCommand.Parameters.Add("@ResourceType", SqlDbType.SmallInt);
        _resourceInsertCommand.Parameters.Add("@DataValueType", SqlDbType.SmallInt);
        _resourceInsertCommand.Parameters.Add("@ShortName", SqlDbType.NText, -1);
        // The measurement unit code is a fixed-length NChar of 8.
        _resourceInsertCommand.Parameters.Add("@MeasurementUnitCode", SqlDbType.NChar, 8);
        _resourceInsertCommand.Parameters.Add("@IsOnline", SqlDbType.Bit);
        _resourceInsertCommand.Parameters.Add("@Labels", SqlDbType.NText, -1);
        _resourceInsertCommand.Parameters.Add("@HasToBeSaved", SqlDbType.Bit);
        _resourceInsertCommand.Parameters.Add("@HistoricalValueTypeLength", SqlDbType.Int);
        _resourceInsertCommand.Parameters.Add("@HistoricalDecimalPosition", SqlDbType.Int);
        _resourceInsertCommand.Parameters.Add("@HistoricalIsSigned", SqlDbType.Bit);
        _resourceInsertCommand.Parameters.Add("@UserDefinedLongName", SqlDbType.NText, -1);
        _resourceInsertCommand.Parameters.Add("@UserDefinedShortName", SqlDbType.NText, -1);
        _resourceInsertCommand.Parameters.Add("@UserDefinedAlarmDelay", SqlDbType.Int);
        _resourceInsertCommand.Parameters.Add("@UserDefinedIsPreferred", SqlDbType.Bit);
        _resourceInsertCommand.Parameters.Add("@UserDefinedColor", SqlDbType.NText, -1);
        _resourceInsertCommand.Parameters.Add("@UserDefinedHighThreshold", SqlDbType.Decimal, -1);
        _resourceInsertCommand.Parameters.Add("@UserDefinedLowThreshold", SqlDbType.Decimal, -1);
        SqlParameter parameterUserDefinedHighThreshold =
        _resourceInsertCommand.Parameters["@UserDefinedHighThreshold"];
        SqlParameter parameterUserDefinedLowThreshold =
        _resourceInsertCommand.Parameters["@UserDefinedLowThreshold"];
        // Both thresholds are sent as decimal(18,4), which allows four digits after the point and
        // fourteen before it. The update command uses the same precision and scale.
        parameterUserDefinedHighThreshold.Precision =
        parameterUserDefinedLowThreshold.Precision = 18;
        parameterUserDefinedHighThreshold.Scale =
        parameterUserDefinedLowThreshold.Scale = 4;

        _resourceInsertCommand.Prepare();
      }
      else
      {
        _resourceInsertCommand.Transaction = transaction;
      }

      foreach (CompactResource t in site.Resources)
      {
        if (!t.PersistenceState.IsDirty) continue;

        _resourceInsertCommand.Parameters["@IDSites"].Value = t.Site.PersistenceState.Id;
        _resourceInsertCommand.Parameters["@Origin"].Value = t.Origin;
        _resourceInsertCommand.Parameters["@Coordinates"].Value = t.Coordinates.ToString();
        // The description goes through TranslatableDescription.Serialize before
        // DataHelper.OrDbNull. LoadResourcesBySite reverses this with Deserialize on the NameCode
        // column.
        _resourceInsertCommand.Parameters["@NameCode"].Value = DataHelper.OrDbNull(TranslatableDescription.Serialize(t.Description));
        _resourceInsertCommand.Parameters["@ResourceType"].Value = t.ResourceType;
        _resourceInsertCommand.Parameters["@DataValueType"].Value = t.ValueType;
        _resourceInsertCommand.Parameters["@ShortName"].Value = t.ShortName;
        _resourceInsertCommand.Parameters["@MeasurementUnitCode"].Value = t.MeasurementUnitCode;
        _resourceInsertCommand.Parameters["@IsOnline"].Value = t.IsOnline;
        // Labels are serialized with ResourceLabel.Serialize and read back with
        // ResourceLabel.Deserialize.
        _resourceInsertCommand.Parameters["@Labels"].Value = ResourceLabel.Serialize(t.Labels);
        _resourceInsertCommand.Parameters["@HasToBeSaved"].Value = t.HasToBeSaved;
        _resourceInsertCommand.Parameters["@HistoricalValueTypeLength"].Value = DataHelper.OrDbNull(t.HistoricalMetadata.ValueTypeLength);
        _resourceInsertCommand.Parameters["@HistoricalDecimalPosition"].Value = DataHelper.OrDbNull(t.HistoricalMetadata.DecimalPosition);
        _resourceInsertCommand.Parameters["@HistoricalIsSigned"].Value = DataHelper.OrDbNull(t.HistoricalMetadata.IsSigned);
        _resourceInsertCommand.Parameters["@UserDefinedLongName"].Value = DataHelper.OrDbNull(t.UserDefined.LongName);
        _resourceInsertCommand.Parameters["@UserDefinedShortName"].Value = DataHelper.OrDbNull(t.UserDefined.ShortName);
        _resourceInsertCommand.Parameters["@UserDefinedAlarmDelay"].Value = t.UserDefined.AlarmDelay;
        _resourceInsertCommand.Parameters["@UserDefinedIsPreferred"].Value = t.UserDefined.IsPreferred;
        // Color passes through DataHelper.ToDbValue with true. The update path uses
        // DataHelper.OrDbNull for the same column.
        _resourceInsertCommand.Parameters["@UserDefinedColor"].Value = DataHelper.ToDbValue(t.UserDefined.Color, true);
        _resourceInsertCommand.Parameters["@UserDefinedHighThreshold"].Value = DataHelper.OrDbNull(t.UserDefined.HighThreshold);
        _resourceInsertCommand.Parameters["@UserDefinedLowThreshold"].Value = DataHelper.OrDbNull(t.UserDefined.LowThreshold);

        _resourceInsertCommand.ExecuteNonQuery();

        t.PersistenceState.Consolidate(GetLastIdentity(transaction));
      }
    }

    /// <summary>
    /// Inserts the Sites row for a dirty site and stores the new identity as the site's Id. Every
    /// child insert after it relies on that Id. A clean site writes nothing and keeps its Id.
    /// </summary>
    private void InsertSite(CompactSite site, SqlTransaction transaction)
    {
      if (!site.PersistenceState.IsDirty) return;

      using (var command = new SqlCommand())
      {
        command.Connection = (transaction != null) ? transaction.Connection : Connection;
        command.CommandType = CommandType.Text;
        command.CommandText = SitesSqlInsert;
        command.Transaction = transaction;
        // Start and end times go through the DataHelper clamp helpers before they reach the
        // DateTime parameters.
        command.Parameters.Add("@ValidStartTime", SqlDbType.DateTime).Value = DataHelper.ClampToMinSqlDate(site.ValidStartTime);
        command.Parameters.Add("@ValidEndTime", SqlDbType.DateTime).Value = DataHelper.ClampToMaxSqlDate(site.ValidEndTime);
        command.Parameters.Add("@HasData", SqlDbType.Bit).Value = site.HasData;
        // A site with no HistoricalSerializerVersion is saved with
        // HistoricalSerializerLibrary.LastSerializerVersion.
        command.Parameters.Add("@HistoricalSerializerVersion", SqlDbType.Int).Value = site.HistoricalSerializerVersion ?? HistoricalSerializerLibrary.LastSerializerVersion;

        command.ExecuteNonQuery();

        site.PersistenceState.Consolidate(GetLastIdentity(transaction));
      }
    }

    /// <summary>
    /// Adds every device row of the site to the site and, when level reaches Resources, goes on to
    /// load the resources. LoadInterfacesBySite calls it after the interfaces are added.
    /// </summary>
    private void LoadDevicesBySite(CompactSite site, LoadSiteOptions level)
    {
      // The load command is rebuilt and prepared only when DataHelper.DisposeIfClosed rejects
      // the cached one. Otherwise only @IDSites is refreshed in the else branch.
      if (!DataHelper.DisposeIfClosed(_deviceLoadCommand))
      {
        _deviceLoadCommand = new SqlCommand
        {
          Connection     = Connection,
          CommandType    = CommandType.Text,
          CommandText    = SelectDevicesBySiteToken
        };

        // The first call binds @IDSites when it builds the command. Later calls only rebind it in
        // the else branch.
        _deviceLoadCommand.Parameters.Add("@IDSites", SqlDbType.Int).Value = site.PersistenceState.Id;

        _deviceLoadCommand.Prepare();
      }
      else
      {
        _deviceLoadCommand.Parameters["@IDSites"].Value = site.PersistenceState.Id;
      }

      using (SqlDataReader reader = _deviceLoadCommand.ExecuteReader())
        while (reader.Read())
        {
          // Origin picks the concrete type. Physical rows also read the driver status and
          // identification numbers, while logical rows use only the coordinates.
          var  origin      = (OriginType) DataHelper.ToInt16(reader["Origin"]);
          DeviceCoordinates coordinates =
            DeviceCoordinates.Parse(DataHelper.ToStringOrEmpty(reader["Coordinates"]));

          CompactDevice device;

          switch (origin)
          {
            case OriginType.Physical:
                PhysicalDevice pd = new PhysicalDevice(coordinates);
                device           = pd;

                pd.DriverStatus  = (DriverInfo) DataHelper.ToInt16(reader["DriverStatus"]);

                pd.IdentificationInformation.FirmwareMaskNumber = DataHelper.ToUInt32(reader["IdentificationFirmwareMaskNumber"]);
                pd.IdentificationInformation.FirmwareRevision   = DataHelper.ToUInt32(reader["IdentificationFirmwareRevision"]);
                pd.IdentificationInformation.ModelNumber        = DataHelper.ToUInt32(reader["IdentificationModelNumber"]);
                pd.IdentificationInformation.PolycarbonateNumber = DataHelper.ToUInt32(reader["IdentificationPolycarbonateNumber"]);
              break;
            case OriginType.Logical:
              device = new LogicalDevice(coordinates);
              break;
            default:
              // Any other origin throws here. The exception leaves the reader loop, and
              // LoadFullSite's catch turns it into null.
              throw new ArgumentOutOfRangeException();
          }

          device.Site                 = site;
          device.PersistenceState.SetId(DataHelper.ToInt32(reader["ID"]));
          // These direct casts need non-NULL columns. A DBNull in ModelName, IsOnline or
          // UserDefinedIsPreferred throws an InvalidCastException, which also ends in
          // LoadFullSite's catch.
          device.ModelName            = (String) reader["ModelName"];
          device.IsOnline             = (Boolean) reader["IsOnline"];

          device.UserDefined.LongName = DataHelper.ToStringOrEmpty(reader["UserDefinedLongName"]);
          device.UserDefined.ShortName = DataHelper.ToStringOrEmpty(reader["UserDefinedShortName"]);
          device.UserDefined.IsPreferred = (Boolean) reader["UserDefinedIsPreferred"];

          site.Add(device);
        }

      // The level check sits here and not in LoadFullSite, so resources load only after interfaces
      // and devices.
      if (level >= LoadSiteOptions.Resources) LoadResourcesBySite(site);
    }

    /// <summary>
    /// Adds every interface row of the site to the site and, when level reaches Devices, calls
    /// LoadDevicesBySite. It is the only entry point LoadFullSite uses for child loading.
    /// </summary>
    private void LoadInterfacesBySite(CompactSite site, LoadSiteOptions level)
    {
      if (!DataHelper.DisposeIfClosed(_interfaceLoadCommand))
      {
        _interfaceLoadCommand = new SqlCommand
        {
          Connection     = Connection,
          CommandType    = CommandType.Text,
          CommandText    = SelectInterfacesBySiteIdToken
        };

        _interfaceLoadCommand.Parameters.Add("@IDSites", SqlDbType.Int).Value = site.PersistenceState.Id;

        _interfaceLoadCommand.Prepare();
      }
      else
      {
        _interfaceLoadCommand.Parameters["@IDSites"].Value = site.PersistenceState.Id;
      }

      using (SqlDataReader reader = _interfaceLoadCommand.ExecuteReader())
        while (reader.Read())
        {
          var  origin      = (OriginType) DataHelper.ToInt16(reader["Origin"]);
          InterfaceCoordinates coordinates =
            InterfaceCoordinates.TryParse(DataHelper.ToStringOrEmpty(reader["Coordinates"]));

          CompactInterface i;

          switch (origin)
          {
            case OriginType.Physical:
              // Physical interfaces rebuild their settings from the Settings text with
              // InterfaceSettingsSerializer and their fieldbus settings from the smallint column.
              InterfaceSettings interfaceSettings =
                InterfaceSettingsSerializer.Deserialize(DataHelper.ToStringOrEmpty(reader["Settings"]));
              FieldBusCommunicationSettings fieldbusSettings =
                (FieldBusCommunicationSettings) DataHelper.ToInt16(reader["FieldbusSettings"]);

              i = new PhysicalInterface(coordinates, interfaceSettings, fieldbusSettings);
              break;
            case OriginType.Logical:
              i = new LogicalInterface(coordinates);
              break;
            default:
              throw new ArgumentOutOfRangeException();
          }

          i.Site            = site;
          // Loaded interfaces are marked non-volatile, the same state InsertInterfaces gives them
          // when they are saved.
          i.IsVolatile      = false;
          i.PersistenceState.SetId(DataHelper.ToInt32(reader["ID"]));

          site.Add(i);
        }

      // The chain continues here. Devices are added after the interfaces of the same site.
      if (level >= LoadSiteOptions.Devices) LoadDevicesBySite(site, level);
    }

    /// <summary>
    /// Returns the site with the highest ID, or null when the Sites table is empty. Unlike the
    /// other loaders, it opens Connection itself when it finds the connection closed.
    /// </summary>
    private CompactSite LoadLastSite()
    {
      CompactSite site = null;

      using (var command = new SqlCommand())
      {
        command.Connection = Connection;
        command.CommandType = CommandType.Text;
        command.CommandText = SitesSqlSelectLast;

        if (command.Connection.State == ConnectionState.Closed) command.Connection.Open();

        using (SqlDataReader reader = command.ExecuteReader())
          if (reader.Read())
          {
            site = new CompactSite(true);

            // Load full site.
            site.PersistenceState.SetId(DataHelper.ToInt32(reader["ID"]));
            site.ValidStartTime = DataHelper.ToDateTime(reader["ValidStartTime"]);
            // The end time is not read from the row. The latest site is always given
            // DateTimeHelper.MaxSqlCeDate, that is, an open validity period.
            site.ValidEndTime = DateTimeHelper.MaxSqlCeDate;
            site.HasData = DataHelper.ToBooleanOrFalse(reader["HasData"]);
            site.HistoricalSerializerVersion = DataHelper.ToNullableInt32(reader["HistoricalSerializerVersion"]);
            site.EndEdit();
          }
      }

      return site;
    }

    /// <summary>
    /// Adds every resource row of the site to the site. It reads columns by position through
    /// ResourcesField, so the enum must match the column order of SelectResourcesBySiteIdToken.
    /// </summary>
    private void LoadResourcesBySite(CompactSite site)
    {
      if (!DataHelper.DisposeIfClosed(_resourceLoadCommand))
      {
        _resourceLoadCommand = new SqlCommand
        {
          Connection     = Connection,
          CommandType    = CommandType.Text,
          CommandText    = SelectResourcesBySiteIdToken
        };

        _resourceLoadCommand.Parameters.Add("@IDSites", SqlDbType.Int).Value = site.PersistenceState.Id;

        _resourceLoadCommand.Prepare();
      }
      else
      {
        _resourceLoadCommand.Parameters["@IDSites"].Value = site.PersistenceState.Id;
      }

      using (SqlDataReader reader = _resourceLoadCommand.ExecuteReader())
        while (reader.Read())
        {
          var  origin      = (OriginType) DataHelper.ToInt16(reader[(Int32) ResourcesField.Origin]);
          String coordinatesString = DataHelper.ToStringOrEmpty(reader[(Int32) ResourcesField.Coordinates]);

          // Unparseable coordinates only produce an error trace. The null coordinates are still
          // handed to CompactResource.Create.
          ResourceCoordinates coordinates = ResourceCoordinates.Parse(coordinatesString);

          // Sanity check:
          if (coordinates == null)
            Tracer.Trace(TraceLevel.Error, "Wrong resource coordinates when loading a Resource: " + coordinatesString);

          // CompactResource.Create picks the resource type from origin and gets AlarmComputer.
          CompactResource resource = CompactResource.Create(origin,
                                                            coordinates, AlarmComputer);

          // All property sets happen inside one BeginEdit/EndEdit pair, before the resource is
          // added to the site.
          resource.BeginEdit();

          resource.Site = site;
          resource.PersistenceState.SetId(DataHelper.ToInt32(reader[(Int32) ResourcesField.ID]));

          // A boxed value can only be unboxed to its exact type, so the smallint columns are cast
          // to Int16 first, then widened to Int32 and then to the enum. A direct cast to Int32
          // would throw.
          resource.ResourceType = (ResourceType) (Int32) (Int16) reader[(Int32) ResourcesField.ResourceType];
          resource.ValueType =(DataValueType) (Int32) (Int16) reader[(Int32) ResourcesField.DataValueType];
          resource.Description = TranslatableDescription.Deserialize(DataHelper.ToStringOrEmpty(reader[(Int32) ResourcesField.NameCode]));
          // The three historical columns are rebuilt into one DataValueStructure, with a NULL
          // IsSigned read as false.
          resource.HistoricalMetadata =
            new DataValueStructure(DataHelper.ToInt32(reader[(Int32) ResourcesField.HistoricalValueTypeLength]),
                                   DataHelper.ToInt32(reader[(Int32) ResourcesField.HistoricalDecimalPosition]),
                                   DataHelper.ToBooleanOrFalse(reader[(Int32) ResourcesField.HistoricalIsSigned]));
          resource.ShortName = DataHelper.ToStringOrEmpty(reader[(Int32) ResourcesField.ShortName]);
          resource.MeasurementUnitCode = DataHelper.ToStringOrEmpty(reader[(Int32) ResourcesField.MeasurementUnitCode]);
          resource.IsOnline = DataHelper.ToBooleanOrFalse(reader[(Int32) ResourcesField.IsOnline]);
          resource.Labels = ResourceLabel.Deserialize(DataHelper.ToStringOrEmpty(reader[(Int32) ResourcesField.Label]));
          resource.HasToBeSaved = DataHelper.ToBooleanOrFalse(reader[(Int32) ResourcesField.HasToBeSaved]);

          resource.UserDefined.LongName = DataHelper.ToStringOrEmpty(reader[(Int32) ResourcesField.UserDefinedLongName]);
          resource.UserDefined.ShortName = DataHelper.ToStringOrEmpty(reader[(Int32) ResourcesField.UserDefinedShortName]);
          resource.UserDefined.AlarmDelay = DataHelper.ToInt32(reader[(Int32) ResourcesField.UserDefinedAlarmDelay]);
          resource.UserDefined.IsPreferred = DataHelper.ToBooleanOrFalse(reader[(Int32) ResourcesField.UserDefinedIsPreferred]);
          resource.UserDefined.Color = DataHelper.ToStringOrEmpty(reader[(Int32) ResourcesField.UserDefinedColor]);
          // A NULL threshold stays null, so no threshold is set, rather than zero.
          resource.UserDefined.HighThreshold = DataHelper.ToNullableDecimal(reader[(Int32) ResourcesField.UserDefinedHighThreshold]);
          resource.UserDefined.LowThreshold = DataHelper.ToNullableDecimal(reader[(Int32) ResourcesField.UserDefinedLowThreshold]);

          resource.EndEdit();

          site.Add(resource);
        }
    }

    /// <summary>
    /// Builds a site from its Sites row. The cache calls it through GetSite. It returns null when
    /// no row has siteId.
    /// </summary>
    private CompactSite LoadSite(Int32 siteId)
    {
      CompactSite site;

      using (var command = new SqlCommand())
      {
        command.Connection = Connection;
        command.CommandType = CommandType.Text;
        command.CommandText = SitesSqlSelectById;
        command.Parameters.Add("@ID", SqlDbType.Int).Value = siteId;

        using (SqlDataReader reader = command.ExecuteReader())
        {
          if (!reader.Read()) return null;

          site = new CompactSite(true);

          // Load full site.
          site.PersistenceState.SetId(DataHelper.ToInt32(reader["ID"]));
          site.ValidStartTime = DataHelper.ToDateTime(reader["ValidStartTime"]);
          // A NULL end time becomes DateTimeHelper.MaxSqlCeDate, which is how an open period
          // written by UpdateSiteHeader comes back.
          site.ValidEndTime = DataHelper.ToDateTime(reader["ValidEndTime"], DateTimeHelper.MaxSqlCeDate);
          site.HasData = DataHelper.ToBooleanOrFalse(reader["HasData"]);
          site.HistoricalSerializerVersion = DataHelper.ToNullableInt32(reader["HistoricalSerializerVersion"]);
          site.EndEdit();
        }
      }

      return site;
    }

    /// <summary>
    /// Updates the user-defined columns of each dirty device by Id, then marks the device clean
    /// without changing its Id.
    /// </summary>
    private void UpdateDevicesUserInformation(IEnumerable<CompactDevice> devices, SqlTransaction transaction)
    {
      if (!DataHelper.DisposeIfClosed(_deviceUserInfoUpdateCommand))
      {
        // Unlike the insert commands, this command is always bound to Connection and only takes
        // the transaction object.
        _deviceUserInfoUpdateCommand = new SqlCommand
        {
          Connection  = Connection,
          CommandType = CommandType.Text,
          CommandText = DevicesUserInformationSqlUpdate,
          Transaction = transaction
        };

        _deviceUserInfoUpdateCommand.Parameters.Add("@ID", SqlDbType.Int);
        _deviceUserInfoUpdateCommand.Parameters.Add("@UserDefinedLongName", SqlDbType.NText, -1);
        _deviceUserInfoUpdateCommand.Parameters.Add("@UserDefinedShortName", SqlDbType.NText, -1);
        _deviceUserInfoUpdateCommand.Parameters.Add("@UserDefinedIsPreferred", SqlDbType.Bit);

        _deviceUserInfoUpdateCommand.Prepare();
      }
      else
      {
        _deviceUserInfoUpdateCommand.Transaction = transaction;
      }

      foreach (CompactDevice device in devices)
      {
        if (!device.PersistenceState.IsDirty) continue;

        _deviceUserInfoUpdateCommand.Parameters["@ID"].Value = device.PersistenceState.Id;
        _deviceUserInfoUpdateCommand.Parameters["@UserDefinedLongName"].Value = DataHelper.OrDbNull(device.UserDefined.LongName);
        _deviceUserInfoUpdateCommand.Parameters["@UserDefinedShortName"].Value = DataHelper.OrDbNull(device.UserDefined.ShortName);
        // IsPreferred goes through DataHelper.OrDbNull here, while InsertDevices passes it as it
        // is.
        _deviceUserInfoUpdateCommand.Parameters["@UserDefinedIsPreferred"].Value = DataHelper.OrDbNull(device.UserDefined.IsPreferred);

        _deviceUserInfoUpdateCommand.ExecuteNonQuery();

        device.PersistenceState.Consolidate();
      }
    }

    /// <summary>
    /// Updates the user-defined columns of each dirty resource by Id, with the same decimal(18,4)
    /// thresholds as the insert, then marks the resource clean.
    /// </summary>
    private void UpdateResourcesUserInformation(IEnumerable<CompactResource> resources, SqlTransaction transaction)
    {
      if (!DataHelper.DisposeIfClosed(_resourceUserInfoUpdateCommand))
      {
        _resourceUserInfoUpdateCommand = new SqlCommand
        {
          Connection  = Connection,
          CommandType = CommandType.Text,
          CommandText = ResourcesUserInformationSqlUpdate,
          Transaction = transaction
        };

        _resourceUserInfoUpdateCommand.Parameters.Add("@ID", SqlDbType.Int);
        _resourceUserInfoUpdateCommand.Parameters.Add("@UserDefinedLongName", SqlDbType.NText, -1);
        _resourceUserInfoUpdateCommand.Parameters.Add("@UserDefinedShortName", SqlDbType.NText, -1);
        _resourceUserInfoUpdateCommand.Parameters.Add("@UserDefinedAlarmDelay", SqlDbType.Int);
        _resourceUserInfoUpdateCommand.Parameters.Add("@UserDefinedIsPreferred", SqlDbType.Bit);
        _resourceUserInfoUpdateCommand.Parameters.Add("@UserDefinedColor", SqlDbType.NText, -1);
        _resourceUserInfoUpdateCommand.Parameters.Add("@UserDefinedHighThreshold", SqlDbType.Decimal, -1);
        _resourceUserInfoUpdateCommand.Parameters.Add("@UserDefinedLowThreshold", SqlDbType.Decimal, -1);
        SqlParameter parameterUserDefinedHighThreshold = _resourceUserInfoUpdateCommand.Parameters["@UserDefinedHighThreshold"];
        SqlParameter parameterUserDefinedLowThreshold = _resourceUserInfoUpdateCommand.Parameters["@UserDefinedLowThreshold"];
        parameterUserDefinedHighThreshold.Precision = parameterUserDefinedLowThreshold.Precision = 18;
        parameterUserDefinedHighThreshold.Scale = parameterUserDefinedLowThreshold.Scale = 4;

        _resourceUserInfoUpdateCommand.Prepare();
      }
      else
      {
        _resourceUserInfoUpdateCommand.Transaction = transaction;
      }

      // Resources that were never inserted have no valid Id. For them the update matches no row,
      // yet they are still marked clean.
      foreach (CompactResource resource in resources)
      {
        if (!resource.PersistenceState.IsDirty) continue;

        _resourceUserInfoUpdateCommand.Parameters["@ID"].Value = resource.PersistenceState.Id;
        _resourceUserInfoUpdateCommand.Parameters["@UserDefinedLongName"].Value = DataHelper.OrDbNull(resource.UserDefined.LongName);
        _resourceUserInfoUpdateCommand.Parameters["@UserDefinedShortName"].Value = DataHelper.OrDbNull(resource.UserDefined.ShortName);
        _resourceUserInfoUpdateCommand.Parameters["@UserDefinedAlarmDelay"].Value = DataHelper.OrDbNull(resource.UserDefined.AlarmDelay);
        _resourceUserInfoUpdateCommand.Parameters["@UserDefinedIsPreferred"].Value = DataHelper.OrDbNull(resource.UserDefined.IsPreferred);
        _resourceUserInfoUpdateCommand.Parameters["@UserDefinedColor"].Value = DataHelper.OrDbNull(resource.UserDefined.Color);
        _resourceUserInfoUpdateCommand.Parameters["@UserDefinedHighThreshold"].Value = DataHelper.OrDbNull(resource.UserDefined.HighThreshold);
        _resourceUserInfoUpdateCommand.Parameters["@UserDefinedLowThreshold"].Value = DataHelper.OrDbNull(resource.UserDefined.LowThreshold);

        _resourceUserInfoUpdateCommand.ExecuteNonQuery();

        resource.PersistenceState.Consolidate();
      }
    }

    #endregion

    #region Fields

    /// <summary>
    /// Maps a site Id to its loaded CompactSite for GetSite. The cache is built with a ten-minute
    /// span and lives as long as this handler.
    /// </summary>
    private readonly Cache<Int32, CompactSite> _siteCache = new Cache<Int32, CompactSite>(TimeSpan.FromMinutes(10.0));

    #endregion

    #region Resources persistence constants

    // The columns in #ResourcesFields must
    // follow the SQL order

    /* ID, IDSites, Origin, Coordinates, NameCode, ResourceType, DataValueType, ShortName, MeasurementUnitCode, IsOnline, Labels, HasToBeSaved, HistoricalValueTypeLength, HistoricalDecimalPosition, HistoricalIsSigned, UserDefinedLongName, UserDefinedShortName, UserDefinedAlarmDelay, UserDefinedIsPreferred, UserDefinedColor, UserDefinedHighThreshold, UserDefinedLowThreshold */
    private enum ResourcesField
    {
      /// <summary>
      /// Each value is a column ordinal in SelectResourcesBySiteIdToken. For example, Label = 10
      /// reads the [Labels] column, the eleventh one selected. Adding or moving a column in that
      /// query means renumbering from that point on.
      /// </summary>
      ID = 0,
      IDSites = 1,
      Origin = 2,
      Coordinates = 3,
      NameCode = 4,
      ResourceType = 5,
      DataValueType = 6,
      ShortName = 7,
      MeasurementUnitCode = 8,
      IsOnline = 9,
      Label = 10,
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
    } ;

    #endregion

    #region Insert commands

    /// <summary>
    /// The insert statements list only the non-ID columns. Each new row's identity comes back
    /// through GetLastIdentity.
    /// </summary>
    private const String SitesSqlInsert = @"INSERT INTO [Sites] ([ValidStartTime], [ValidEndTime], [HasData], [HistoricalSerializerVersion])
                           VALUES (@ValidStartTime,  @ValidEndTime,  @HasData,  @HistoricalSerializerVersion)";

    private const String InterfacesSqlInsert = @"INSERT INTO [Interfaces] ([IDSites], [Origin], [Coordinates], [Settings], [FieldbusSettings])
                                VALUES (@IDSites,  @Origin,  @Coordinates,  @Settings,  @FieldbusSettings)";

    private const String DevicesSqlInsert = @"INSERT INTO [Devices]  ([IDSites], [Origin], [Coordinates], [ModelName], [IsOnline], [DriverStatus], [IdentificationFirmwareMaskNumber], [IdentificationFirmwareRevision], [IdentificationModelNumber], [IdentificationPolycarbonateNumber], [UserDefinedLongName], [UserDefinedShortName], [UserDefinedIsPreferred])
                              VALUES (@IDSites,  @Origin,  @Coordinates,  @ModelName,  @IsOnline,  @DriverStatus,  @IdentificationFirmwareMaskNumber,  @IdentificationFirmwareRevision,  @IdentificationModelNumber,   @IdentificationPolycarbonateNumber,  @UserDefinedLongName,  @UserDefinedShortName,  @UserDefinedIsPreferred)";

    private const String ResourcesSqlInsert = @"INSERT INTO [Resources] ([IDSites], [Origin], [Coordinates], [NameCode], [ResourceType], [DataValueType], [ShortName], [MeasurementUnitCode], [IsOnline], [Labels], [HasToBeSaved], [HistoricalValueTypeLength], [HistoricalDecimalPosition], [HistoricalIsSigned], [UserDefinedLongName], [UserDefinedShortName], [UserDefinedAlarmDelay], [UserDefinedIsPreferred], [UserDefinedColor], [UserDefinedHighThreshold], [UserDefinedLowThreshold])
                               VALUES (@IDSites,  @Origin,  @Coordinates,  @NameCode,  @ResourceType,  @DataValueType,  @ShortName,  @MeasurementUnitCode,  @IsOnline,  @Labels,  @HasToBeSaved,  @HistoricalValueTypeLength,  @HistoricalDecimalPosition,  @HistoricalIsSigned,  @UserDefinedLongName,  @UserDefinedShortName,  @UserDefinedAlarmDelay,  @UserDefinedIsPreferred, @UserDefinedColor, @UserDefinedHighThreshold, @UserDefinedLowThreshold)";

    #endregion

    #region Delete commands

    private const String SitesSqlDelete = @"DELETE FROM [Sites] WHERE [ID] = @Id";

    #endregion

    #region Select commands

    /// <summary>
    /// Ordering by ID descending puts the newest row first, and LoadLastSite reads only that first
    /// row.
    /// </summary>
    private const String SitesSqlSelectLast = @"SELECT [ID], [ValidStartTime], [ValidEndTime], [HasData], [HistoricalSerializerVersion]
                FROM [Sites]
            ORDER BY ID DESC";

    private const String SitesSqlSelectById = @"SELECT [ID], [ValidStartTime], [ValidEndTime], [HasData], [HistoricalSerializerVersion]
                FROM [Sites]
               WHERE [ID] = @ID";

    /// <summary>
    /// {0} receives topToken and {1} receives orderByToken from LoadSites. Both are empty when
    /// maxSites is 0 or less.
    /// </summary>
    private const String SitesSqlSelectAllTopXOrderByY = @"SELECT {0} [ID], [ValidStartTime], [ValidEndTime], [HasData], [HistoricalSerializerVersion]
                FROM [Sites]
                {1}";

    /// <summary>
    /// A row is excluded when it ends before Since, or when it starts after Until, whether its end
    /// is closed or open, so only rows that overlap the interval remain. For an interval from 10:00
    /// to 12:00, a site from 08:00 to 09:00 is excluded by the first branch. A site starting at
    /// 11:00 with a NULL end is kept, and one starting at 13:00 with a NULL end is excluded by the
    /// third branch.
    /// </summary>
    private const String SitesSqlSelectByDateTopXOrderByY = @"SELECT {0} [ID], [ValidStartTime], [ValidEndTime], [HasData], [HistoricalSerializerVersion]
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
               {1}";

    /// <summary>
    /// Interface and device columns are read by name, so their order here is free. Resources are
    /// read by position.
    /// </summary>
    const String SelectInterfacesBySiteIdToken = @"SELECT [ID],
                 [IDSites],
                 [Origin],
                 [Coordinates],
                 [Settings],
                 [FieldbusSettings]
            FROM [Interfaces]
           WHERE [IDSites] = @IDSites";

    const String SelectDevicesBySiteToken = @"SELECT [ID],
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

    const String SelectResourcesBySiteIdToken = @"SELECT [ID],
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

    /// <summary>
    /// Only LoadDamConfiguration reads this binary column. The Sites select statements above leave
    /// it out.
    /// </summary>
    private const String SitesSqlSelectConfigurationById = @"SELECT [DamConfiguration] FROM [Sites] WHERE [ID] = @ID";

    #endregion

    #region Update commands

    /// <summary>
    /// Rewrites all four header columns of one Sites row by ID. A NULL ValidEndTime marks an open
    /// period.
    /// </summary>
    private const String SitesSqlUpdate = @"UPDATE [Sites] 
                 SET [ValidStartTime] = @ValidStartTime,
                     [ValidEndTime]   = @ValidEndTime,
                     [HasData]        = @HasData,
                     [HistoricalSerializerVersion] = @HistoricalSerializerVersion
               WHERE [ID]             = @ID";

    /// <summary>
    /// Both user-information updates touch only the user-defined columns, so the rest of the row
    /// keeps the values it was inserted with.
    /// </summary>
    private const String DevicesUserInformationSqlUpdate = @"UPDATE [Devices]
                 SET [UserDefinedLongName]    = @UserDefinedLongName,
                     [UserDefinedShortName]   = @UserDefinedShortName,
                     [UserDefinedIsPreferred] = @UserDefinedIsPreferred
               WHERE [ID]                     = @ID";

    private const String ResourcesUserInformationSqlUpdate = @"UPDATE [Resources]
                 SET [UserDefinedLongName]    = @UserDefinedLongName,
                     [UserDefinedShortName]   = @UserDefinedShortName,
                     [UserDefinedAlarmDelay]  = @UserDefinedAlarmDelay,
                     [UserDefinedIsPreferred] = @UserDefinedIsPreferred,
                     [UserDefinedColor]       = @UserDefinedColor,
                     [UserDefinedHighThreshold]          = @UserDefinedHighThreshold,
                     [UserDefinedLowThreshold]           = @UserDefinedLowThreshold
               WHERE [ID]                     = @ID";
    private const String SitesSqlConfigurationUpdate = @"UPDATE [Sites] 
                 SET [DamConfiguration] = @DamConfiguration
               WHERE [ID]               = @ID";

    #endregion

    #region Commands

    /// <summary>
    /// Each of these commands is built and prepared once, then reused until
    /// DataHelper.DisposeIfClosed rejects it. Every call on this handler shares the same command
    /// and parameter objects, so calls running at the same time would overwrite each other's
    /// parameter values.
    /// </summary>
    private SqlCommand _deviceInsertCommand;
    private SqlCommand _interfaceInsertCommand;
    private SqlCommand _resourceInsertCommand;

    /// <summary>
    /// The load commands take no transaction. Each one is bound to Connection only when it is
    /// built.
    /// </summary>
    private SqlCommand _deviceLoadCommand;
    private SqlCommand _interfaceLoadCommand;
    private SqlCommand _resourceLoadCommand;
    private SqlCommand _deviceUserInfoUpdateCommand;
    private SqlCommand _resourceUserInfoUpdateCommand;

    #endregion
  }
}
