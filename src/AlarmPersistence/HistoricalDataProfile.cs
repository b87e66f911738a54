/*
 * Reads, writes and deletes historical data profile rows in the [Profiles] table through the
 * connection of PersistenceComponent, rewrites stored profile data during schema upgrades, and
 * maps a LINQ to SQL context onto a maintenance stored procedure. Each repository method calls
 * ReportWarning with its activity status on entry and ReportValue with the same status in a
 * finally block, so the closing report runs even when the work fails. The three methods handle
 * failure differently: delete swallows the exception, save rethrows it, and load returns an empty
 * list. Each upgrade step declares a MinVersion to MaxVersion range and runs its SQL in Apply.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;

using Ixvoto;
using Ixvoto.Common;
using Ixvoto.Constants;
using Ixvoto.BusinessObjects;
using Ixvoto.Compact.Business;
using Ixvoto.Compact.Constants;
using Ixvoto.Compact.Persistence.Sql;

namespace AlarmPersistence
{
    /// <summary>
    /// Extends the sql data manager with methods, that are specific to profile instance related 
    /// message processing.
    /// </summary>
    internal sealed class HistoricalDataProfileSqlRepository : PersistenceComponent
    {
        private const string scmd_DeleteProfiles =
            @"DELETE [Profiles] WHERE [ID] = @ID";

        /// <summary>
        /// [ID] is not listed, so the database assigns it; SaveProfile binds every other column,
        /// with nulls for the fields that do not apply to the profile's mode.
        /// </summary>
        private const string scmd_InsertProfiles =
            @"INSERT INTO [Profiles] ([Name], [ResourceCoordinates], [IsHaccp], [IsReadOnly], [IsAbsolute], [FromDate], [ToDate], [IntervalType])
                              VALUES (@Name,  @ResourceCoordinates,  @IsHaccp,  @IsReadOnly,  @IsAbsolute,  @FromDate,  @ToDate,  @IntervalType)";

        /// <summary>
        /// Reads all profiles with no filter or ordering; LoadProfiles maps each column by name, so
        /// a renamed column here must be renamed there as well.
        /// </summary>
        private const string scmd_SelectProfiles =
            @"SELECT [ID], [Name], [ResourceCoordinates], [IsHaccp], [IsReadOnly], [IsAbsolute], [FromDate], [ToDate], [IntervalType]
                FROM [Profiles]";

        private const string scmd_UpdateProfiles =
            @"UPDATE [Profiles] 
                 SET [Name] =                @Name,
	                 [ResourceCoordinates] = @ResourceCoordinates,
                     [IsHaccp] =             @IsHaccp,
                     [IsReadOnly] =          @IsReadOnly,
	                 [IsAbsolute] =          @IsAbsolute,
	                 [FromDate] =            @FromDate,
	                 [ToDate] =              @ToDate,
	                 [IntervalType] =        @IntervalType
               WHERE [ID] = @ID";

        internal HistoricalDataProfileSqlRepository(PersistenceContext context)
            : base(context) { }

        /// <summary>
        /// Failures go to DebugHelper.Break and are not rethrown, so this method gives the caller
        /// no sign of whether the row was removed.
        /// </summary>
        public void DeleteProfile(HistoricalDataProfile oProfile)
        {
            try
            {
                // keep track of where we are
                ReportWarning(ConfigurationActivityStatus.DeleteProfile);

                // The profile and the delete statement go to PersistItem; no parameters are built
                // here.
                PersistItem(oProfile, null, scmd_DeleteProfiles);
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
            }
            finally
            {
                // keep track of where we are
                ReportValue(ConfigurationActivityStatus.DeleteProfile);
            }
        }

        public void SaveProfile(HistoricalDataProfile oProfile)
        {
            // Profiles that are not dirty are skipped. Because this return comes before the try,
            // no activity status is reported for them.
            if (!oProfile.PersistenceState.IsDirty) return;

            // A failure is reported and rethrown, so the caller sees that the row was not written.
            try
            {
                // keep track of where we are
                ReportWarning(ConfigurationActivityStatus.SaveProfile);

                // create command
                SqlCommand oCommand = new SqlCommand();
                oCommand.Connection = this.Connection;
                oCommand.CommandType = System.Data.CommandType.Text;
                // A new profile is inserted; one already persisted is updated by its id.
                oCommand.CommandText = (oProfile.PersistenceState.IsNew) ? scmd_InsertProfiles : scmd_UpdateProfiles;

                oCommand.Parameters.Add("@Name", System.Data.SqlDbType.NText).Value = oProfile.Name;
                oCommand.Parameters.Add("@ResourceCoordinates", System.Data.SqlDbType.NText).Value =
                    HistoricalDataProfile.Serialize((Set<ResourceCoordinates>)oProfile);
                oCommand.Parameters.Add("@IsHaccp", System.Data.SqlDbType.Bit).Value = oProfile.IsHaccp;
                oCommand.Parameters.Add("@IsReadOnly", System.Data.SqlDbType.Bit).Value = oProfile.IsReadOnly;
                oCommand.Parameters.Add("@IsAbsolute", System.Data.SqlDbType.Bit).Value = oProfile.IsAbsolute;
                // Absolute profiles store the fixed interval bounds and leave IntervalType null.
                // Relative profiles store the interval type and leave both dates null. Only one of
                // the two forms is filled in each row, and LoadProfiles reads back whichever one
                // IsAbsolute selects.
                oCommand.Parameters.Add("@FromDate", System.Data.SqlDbType.DateTime).Value = 
                    (oProfile.IsAbsolute) ? (object)oProfile.Interval.Since : (object)DBNull.Value;
                oCommand.Parameters.Add("@ToDate", System.Data.SqlDbType.DateTime).Value =
                    (oProfile.IsAbsolute) ? (object)oProfile.Interval.Until : (object)DBNull.Value;
                // The enum is stored as its integer value and LoadProfiles casts it back, so the
                // enum members must keep their numbers.
                oCommand.Parameters.Add("@IntervalType", System.Data.SqlDbType.Int).Value =
                    (oProfile.IsAbsolute) ? DBNull.Value : (object)((int)oProfile.HistoricalIntervalType);

                // append condition to update command
                if (!oProfile.PersistenceState.IsNew)
                {
                    // Only the update statement uses @ID, so the insert never gets this parameter.
                    oCommand.Parameters.Add("@ID", System.Data.SqlDbType.Int).Value = oProfile.PersistenceState.Id;
                }

                // execute command
                int iRowsEffected = oCommand.ExecuteNonQuery();

                // update id, if new
                if (oProfile.PersistenceState.IsNew)
                {
                    // Consolidate is given the result of ExecuteCommand on this command, the same
                    // call LoadProfiles makes with a row's ID.
                    oProfile.PersistenceState.Consolidate(ExecuteCommand(oCommand));
                }

                oCommand.Dispose();
            }
            catch (Exception ex) 
            { 
                DebugHelper.Break(ex);
                throw;
            }
            finally
            {
                // keep track of where we are
                ReportValue(ConfigurationActivityStatus.SaveProfile);
            }
        }

        /// <summary>
        /// Builds one profile per row of [Profiles]. On any failure the partial list is dropped and
        /// an empty list is returned, so an empty result can mean either an empty table or an
        /// error.
        /// </summary>
        public List<HistoricalDataProfile> LoadProfiles()
        {
            try
            {
                // keep track of where we are
                ReportWarning(ConfigurationActivityStatus.LoadProfiles);

                // create command
                SqlCommand oCommand = new SqlCommand();
                oCommand.Connection = this.Connection;
                oCommand.CommandType = System.Data.CommandType.Text;
                oCommand.CommandText = scmd_SelectProfiles;

                List<HistoricalDataProfile> listProfiles = new List<HistoricalDataProfile>();
                using (SqlDataReader oReader = oCommand.ExecuteReader())
                {
                    if (oReader != null)
                        while (oReader.Read())
                        {
                            // The initializer sets only the scalar fields. The coordinate set, the
                            // interval and the id are filled in afterwards, because they depend on
                            // IsAbsolute or on the profile's set and persistence state.
                            HistoricalDataProfile oProfile = new HistoricalDataProfile()
                            {
                                Name = SqlHelper.GetString(oReader["Name"]),
                                IsAbsolute = SqlHelper.GetBoolean(oReader["IsAbsolute"]),
                                IsHaccp = SqlHelper.GetBoolean(oReader["IsHaccp"]),
                                IsReadOnly = SqlHelper.GetBoolean(oReader["IsReadOnly"]),
                            };

                            ((Set<ResourceCoordinates>)oProfile).AddRange(
                                HistoricalDataProfile.Deserialize(SqlHelper.GetString(oReader["ResourceCoordinates"])));

                            // are we absolute or relative?
                            if (oProfile.IsAbsolute)
                            {
                                // Absolute profiles get their fixed range from the two date
                                // columns, which SaveProfile fills only in this mode.
                                oProfile.Absolute = new TimeInterval(
                                    SqlHelper.ToDateTime(oReader["FromDate"]),
                                    SqlHelper.ToDateTime(oReader["ToDate"]));
                            }
                            else
                            {
                                // Relative profiles read their interval type from the integer
                                // column and cast it straight back to the enum.
                                oProfile.HistoricalIntervalType = 
                                    (HistoricalIntervalType)(SqlHelper.GetInt32(oReader["IntervalType"]));
                            }
                            // update physical info
                            oProfile.PersistenceState.Consolidate(SqlHelper.GetInt32(oReader["ID"]));

                            // save object
                            listProfiles.Add(oProfile);
                        }
                }
                return listProfiles;
            }
            catch (Exception ex) 
            { 
                DebugHelper.Break(ex);

                return new List<HistoricalDataProfile>();
            }
            finally
            {
                // keep track of where we are
                ReportValue(ConfigurationActivityStatus.LoadProfiles);
            }
        }
    }

    // Migration Delegate to migrate PRISM 5.1 to 6.0.15 schema.
    internal class UpgradeFrom51To6015 : SchemaUpgradeStep
    {
        public UpgradeFrom51To6015()
        { }
        /// <summary>
        /// Together with MaxVersion, this marks the schema range the step upgrades, here 5.1 to
        /// 6.0.15.
        /// </summary>
        public override Version MinVersion
        {
            get { return new Version(5, 1, 0, 0); }
        }
        public override Version MaxVersion
        {
            get { return new Version(6, 0, 15, 0); }
        }
        /// <summary>
        /// Both statements run even when the first one fails, because &amp;= always evaluates its
        /// right side; the step returns true only if both return true.
        /// </summary>
        public override bool Apply(UpgradeContext context)
        {
            bool success = true;

            success &= SqlHelper.ExecuteNonQuery(
                                @"UPDATE Profiles
                                 SET [ResourceCoordinates] = REPLACE([ResourceCoordinates],N'skEvent=',N'skRelation=""skEvent"",skRecordset="""",skRecord="""",skField=',skResource='')
                                 WHERE ResourceCoordinates like N'%skEvent=%'");

            // Renames profiles whose name is MG01 followed by at least one character to a fixed
            // prefix plus their id; the row with ID 42, for example, becomes @PRISM.MG01_42. In
            // LIKE the underscore is a single-character wildcard, not a literal underscore.
            success &= SqlHelper.ExecuteNonQuery(
                                @"UPDATE [Profiles]
                                 SET Name = CONVERT(nvarchar(MAX),N'@PRISM.MG01_') + CONVERT(nvarchar(MAX), [ID])
                                 WHERE Name like N'MG01_%'");
            return success;
        }
    }

    //migration delegate to migrate PRISM 5.0 schema to PRISM 5.1 Schema.
    internal class UpgradeFrom50To51 : SchemaUpgradeStep
    {
        public UpgradeFrom50To51()
            : base() { }

        public override Version MinVersion
        {
            get { return new Version(5, 0, 0, 0); }
        }

        public override Version MaxVersion
        {
            get { return new Version(5, 1, 0, 0); }
        }

        public override bool Apply(UpgradeContext context)
        {
            bool success = true;

            // Replaces each skEvent= in a profile's coordinates with
            // skRelation="skEvent",skRecordset="",skRecord="",skField=, so the old skEvent value
            // becomes the skField value.
            success &= SqlHelper.ExecuteNonQuery(
                @"update [Profiles] set ResourceCoordinates=replace(ResourceCoordinates,'skEvent=','skRelation=" + '"' + "skEvent" + '"' + ",skRecordset=" + '"' + '"' + ",skRecord=" + '"' + '"' + ",skField=') where ResourceCoordinates like '%skEvent=%'");

            return success;
        }
    }
}

namespace Ixvoto.Compact.Persistence.Sql
{
    /// <summary>
    /// Maps this LINQ to SQL context onto the database named in the Database attribute; the
    /// constructors differ only in how the connection and mapping are supplied.
    /// </summary>
    [global::System.Data.Linq.Mapping.Database(Name = "Televis5")]
    public class LinqToSqlDataContext : System.Data.Linq.DataContext
    {
        /// <summary>
        /// One AttributeMappingSource is shared by all instances built without an explicit mapping,
        /// so the mapping is read from this type's attributes.
        /// </summary>
        private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
        /// <summary>
        /// Uses the connection string held in the application settings.
        /// </summary>
        public LinqToSqlDataContext() :
                base(global::Ixvoto.Compact.Persistence.Sql.Properties.Settings.Default.Televis5ConnectionString, mappingSource)
        {
        }

        public LinqToSqlDataContext(string connection) :
                base(connection, mappingSource)
        {
        }

        public LinqToSqlDataContext(System.Data.IDbConnection connection) :
                base(connection, mappingSource)
        {
        }

        public LinqToSqlDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) :
                base(connection, mappingSource)
        {
        }

        public LinqToSqlDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) :
                base(connection, mappingSource)
        {
        }

        /// <summary>
        /// Exposes the stored procedure dbo.ExpressMaint as a method; each parameter's DbType
        /// attribute sets the SQL type and size the argument is sent as.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.ExpressMaint")]
        public int ExpressMaint(
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(128)")] string database, 
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(7)")] string optype, 
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(500)")] string backupwith,
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(200)")] string backupfldr,
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(200)")] string reportfldr,
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> verify,
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(500)")] string verifywith,
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(10)")] string dbretainunit,
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> dbretainval,
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> report,
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(10)")] string rptretainunit,
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> rptretainval,
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> checkattrib,
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> delfirst,
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> debug,
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> compression)
        {
            // ExecuteMethodCall reads the function and parameter attributes from this method's
            // MethodInfo, so the arguments must be passed in the same order as the declared
            // parameters.
            IExecuteResult result = 
                this.ExecuteMethodCall(
                    this, 
                    ((MethodInfo)(MethodInfo.GetCurrentMethod())), 
                    database, 
                    optype, 
                    backupwith, 
                    backupfldr, 
                    reportfldr, 
                    verify, 
                    verifywith, 
                    dbretainunit, 
                    dbretainval, 
                    report, 
                    rptretainunit, 
                    rptretainval, 
                    checkattrib, 
                    delfirst, 
                    debug,
                    compression);
            // The procedure's return value is cast directly to int.
            return ((int)(result.ReturnValue));
        }
    }
}
