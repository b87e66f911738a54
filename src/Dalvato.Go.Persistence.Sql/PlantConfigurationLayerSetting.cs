/*
 * Stores historical data profiles in a Profiles table and recipient validations in a
 * RecipientValidations table, using the connection that inherited helpers open and close around
 * each call. Every public method opens with OpenConnection and closes in a finally block with
 * CloseConnection, both given the same ConfigurationActivityStatus value. Saves return early for
 * objects whose PersistenceState is not dirty, pick INSERT or UPDATE from IsNew, and call
 * Consolidate after the statement succeeds. Loads build objects from reader rows and Consolidate
 * them before handing them back.
 */
using App.Persistence;
using System;
using System.Data;
using System.Data.SqlClient;

using Dalvato.Go.Business.Profiles;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;


namespace Dalvato.Go.Persistence.Sql
{
    /// <summary>
    /// Saves, loads and deletes historical data profiles and recipient validations. Exceptions are
    /// passed to DebugHelper.Break and not rethrown, so callers get no error signal beyond the
    /// return value; only a failed profile save is rethrown.
    /// </summary>
    internal sealed class PlantConfigurationLayerSetting : SubsectionHandler
    {
        /// <summary>
        /// Passes parent to the base handler, which supplies the members used below: Connection,
        /// OpenConnection, CloseConnection, DeletePersistedObject and GetLastIdentity.
        /// </summary>
        internal PlantConfigurationLayerSetting(SectionHandler parent)
            : base(parent)
        {
        }

        #region Historical Profile


        /// <summary>
        /// Has no WHERE clause, so every profile row is loaded. The column names must match the
        /// Reader keys used in LoadProfiles.
        /// </summary>
        private const string ProfilesSqlSelect =
            @"SELECT [ID], [Name], [ResourceCoordinates], [IsHaccp], [IsReadOnly], [IsAbsolute], [FromDate], [ToDate], [IntervalType], [IsAutomatic]
                FROM [Profiles]";

        private const string ProfilesSqlUpdate =
            @"UPDATE [Profiles] 
                 SET [Name] =                @Name,
                     [ResourceCoordinates] = @ResourceCoordinates,
                     [IsHaccp] =             @IsHaccp,
                     [IsReadOnly] =          @IsReadOnly,
                     [IsAbsolute] =          @IsAbsolute,
                     [FromDate] =            @FromDate,
                     [ToDate] =              @ToDate,
                     [IntervalType] =        @IntervalType,
                     [IsAutomatic] =         @IsAutomatic
               WHERE [ID] = @ID";

        /// <summary>
        /// ID is neither listed nor bound. After the insert runs, the new key is read back through
        /// GetLastIdentity on the same command.
        /// </summary>
        private const string ProfilesSqlInsert =
            @"INSERT INTO [Profiles] ([Name], [ResourceCoordinates], [IsHaccp], [IsReadOnly], [IsAbsolute], [FromDate], [ToDate], [IntervalType], [IsAutomatic])
                              VALUES (@Name,  @ResourceCoordinates,  @IsHaccp,  @IsReadOnly,  @IsAbsolute,  @FromDate,  @ToDate,  @IntervalType, @IsAutomatic)";

        private const string ProfilesSqlDelete = "DELETE [Profiles] WHERE [ID] = @ID";


        public void DeleteProfile(HistoricalDataProfile profile)
        {
            try
            {
                this.OpenConnection(ConfigurationActivityStatus.DeleteProfile);

                // The delete runs on the connection opened just above.
                this.DeletePersistedObject(profile, null, PlantConfigurationLayerSetting.ProfilesSqlDelete);
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so the method returns normally whether or not the
                // row was removed.
                DebugHelper.Break(ex);
            }
            finally
            {
                this.CloseConnection(ConfigurationActivityStatus.DeleteProfile);
            }
        }

        public void InsertOrUpdateProfile(HistoricalDataProfile profile)
        {
            // A clean profile returns before any connection is opened, so no SaveProfile activity
            // is reported for it.
            if (!profile.PersistenceState.IsDirty)
                return;

            try
            {
                this.OpenConnection(ConfigurationActivityStatus.SaveProfile);

                // IsNew picks the statement: a new profile is inserted, an existing one is updated
                // by ID.
                SqlCommand SqlCmd = new SqlCommand()
                {
                    Connection = this.Connection,
                    CommandType = CommandType.Text,
                    CommandText = profile.PersistenceState.IsNew ? ProfilesSqlInsert : ProfilesSqlUpdate,
                };

                SqlCmd.Parameters.Add("@Name", SqlDbType.NText).Value = profile.Name;
                // The coordinate set is stored as serialized text in one column. LoadProfiles
                // reverses this with Deserialize.
                SqlCmd.Parameters.Add("@ResourceCoordinates", SqlDbType.NText).Value = HistoricalDataProfile.Serialize(profile);
                SqlCmd.Parameters.Add("@IsHaccp", SqlDbType.Bit).Value = profile.IsHaccp;
                // The read-only flag is read through the Set<ResourceCoordinates> view of the
                // profile, the same view LoadProfiles writes it through.
                SqlCmd.Parameters.Add("@IsReadOnly", SqlDbType.Bit).Value = ((Set<ResourceCoordinates>)profile).IsReadOnly;
                SqlCmd.Parameters.Add("@IsAbsolute", SqlDbType.Bit).Value = profile.IsAbsolute;
                // Exactly one interval form is stored. With IsAbsolute true, FromDate and ToDate
                // get Interval.Since and Interval.Until, and IntervalType is NULL. With IsAbsolute
                // false, both dates are NULL and IntervalType holds the enum as an int.
                SqlCmd.Parameters.Add("@FromDate", SqlDbType.DateTime).Value = profile.IsAbsolute ? (object)profile.Interval.Since : DBNull.Value;
                SqlCmd.Parameters.Add("@ToDate", SqlDbType.DateTime).Value = profile.IsAbsolute ? (object)profile.Interval.Until : DBNull.Value;
                SqlCmd.Parameters.Add("@IntervalType", SqlDbType.Int).Value = profile.IsAbsolute ? (object)DBNull.Value : (int)profile.HistoricalIntervalType;
                SqlCmd.Parameters.Add("@IsAutomatic", SqlDbType.Bit).Value = profile.IsAutomatic;

                // The INSERT text has no @ID, so the ID is bound only for updates.
                if (!profile.PersistenceState.IsNew)
                    SqlCmd.Parameters.Add("@ID", SqlDbType.Int).Value = profile.PersistenceState.Id;

                SqlCmd.ExecuteNonQuery();

                // GetLastIdentity needs the command and its open connection, so it runs before the
                // finally block closes the connection. Consolidate then gives the profile its new
                // database ID.
                if (profile.PersistenceState.IsNew)
                    profile.PersistenceState.Consolidate(this.GetLastIdentity(SqlCmd));

                SqlCmd.Dispose();
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
                // The exception is rethrown so callers learn the save failed. The finally block
                // still closes the connection first.
                throw;
            }
            finally
            {
                this.CloseConnection(ConfigurationActivityStatus.SaveProfile);
            }
        }
              
        public System.Collections.Generic.List<HistoricalDataProfile> LoadProfiles()
        {
            try
            {
                this.OpenConnection(ConfigurationActivityStatus.LoadProfiles);

                SqlCommand SqlCmd = new SqlCommand()
                {
                    Connection = this.Connection,
                    CommandType = CommandType.Text,
                    CommandText = PlantConfigurationLayerSetting.ProfilesSqlSelect
                };

                System.Collections.Generic.List<HistoricalDataProfile> Collection = new System.Collections.Generic.List<HistoricalDataProfile>();

                using (SqlDataReader Reader = SqlCmd.ExecuteReader())
                {
                    while (Reader.Read())
                    {
                        // Only Name, IsAbsolute and IsHaccp are set in the initializer. The
                        // remaining fields are assigned one by one below.
                        HistoricalDataProfile Profile = new HistoricalDataProfile
                        {
                            Name = DataHelper.ToStringOrEmpty(Reader["Name"]),
                            IsAbsolute = DataHelper.ToBooleanOrFalse(Reader["IsAbsolute"]),
                            IsHaccp = DataHelper.ToBooleanOrFalse(Reader["IsHaccp"])
                        };

                        ((Set<ResourceCoordinates>)Profile).IsReadOnly = DataHelper.ToBooleanOrFalse(Reader["IsReadOnly"]);
                        Profile.IsAutomatic = DataHelper.ToBooleanOrFalse(Reader["IsAutomatic"]);

                        ((Set<ResourceCoordinates>)Profile).AddRange(HistoricalDataProfile.Deserialize(DataHelper.ToStringOrEmpty(Reader["ResourceCoordinates"])));

                        // IsAbsolute decides which columns are read, mirroring the save. Absolute
                        // rows build a TimeInterval from FromDate and ToDate. Other rows cast
                        // IntervalType back to HistoricalIntervalType.
                        if (Profile.IsAbsolute)
                            Profile.Absolute = new Dalvato.Go.Common.DataTypes.TimeInterval(DataHelper.ToDateTime(Reader["FromDate"]), DataHelper.ToDateTime(Reader["ToDate"]));
                        else
                            Profile.HistoricalIntervalType = (Dalvato.Go.Constants.Enums.HistoricalIntervalType)DataHelper.ToInt32(Reader["IntervalType"]);

                        // Runs after every property and coordinate has been set, and attaches the
                        // row's ID.
                        Profile.PersistenceState.Consolidate(DataHelper.ToInt32(Reader["ID"]));

                        Collection.Add(Profile);
                    }
                }

                return Collection;
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);

                // Any rows read before the failure are dropped, so callers get an empty list, the
                // same result as an empty table.
                return new System.Collections.Generic.List<HistoricalDataProfile>();
            }
            finally
            {
                this.CloseConnection(ConfigurationActivityStatus.LoadProfiles);
            }
        }

        #endregion

        #region Recipient Validation
        /// <summary>
        /// Caricamento validazioni recipient
        /// </summary>
        /// <param name="value">valore del recipient</param>
        /// <param name="type">tipo di validazione da caricare</param>
        /// <returns>RecipientValidation</returns>
        public RecipientValidation LoadRecipientValidation(string value, RecipientValidationType type)
        {
            try
            {
                OpenConnection(ConfigurationActivityStatus.LoadRecipientValidation);
                using (SqlCommand SqlCmd = new SqlCommand())
                {
                    SqlCmd.Connection = Connection;
                    SqlCmd.CommandType = CommandType.Text;
                    // A validation is identified by the pair of Recipient and ValidationType, with
                    // no separate ID.
                    SqlCmd.CommandText = "SELECT * FROM [RecipientValidations] WHERE [Recipient] = @Recipient AND [ValidationType] = @ValidationType";
                    SqlCmd.Parameters.Add("@Recipient", SqlDbType.NVarChar, 255).Value = value;
                    // The enum is stored as smallint, so it is cast to short here. It is cast back
                    // from Int16 when read.
                    SqlCmd.Parameters.Add("@ValidationType", SqlDbType.SmallInt).Value = (short)type;
                    
                    using (SqlDataReader Reader = SqlCmd.ExecuteReader())
                    {
                        // At most one row is used. Any further rows matching the pair are ignored.
                        if (Reader.Read())
                        {
                            string recipient = DataHelper.ToStringOrEmpty(Reader["Recipient"]);
                            short validationType = DataHelper.ToInt16(Reader["ValidationType"]);
                            DateTime? validated = DataHelper.ToNullableDateTime(Reader["Validated"]);
                            DateTime? lastFail = DataHelper.ToNullableDateTime(Reader["LastFail"]);
                            string randomCode = DataHelper.ToStringOrEmpty(Reader["RandomCode"]);
                            RecipientValidation recipientValidation = new RecipientValidation(recipient, (RecipientValidationType)validationType)
                            {
                                ValidatedAt = validated,
                                LastFailureAt = lastFail,
                                RandomCode = randomCode
                            };

                            // Called without an ID because the key is the Recipient and
                            // ValidationType pair already held by the object.
                            recipientValidation.PersistenceState.Consolidate();
                            return recipientValidation;
                        }
                        // No matching row gives null. A failed query also gives null, so callers
                        // cannot tell the two cases apart.
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                DebugHelper.Break(ex);
                return null;
            }
            finally
            {
                CloseConnection(ConfigurationActivityStatus.LoadRecipientValidation);
            }
        }

        /// <summary>
        /// Salvataggio validazioni recipient
        /// </summary>
        /// <param name="validation">RecipientValidation da salvare</param>
        public void SaveRecipientValidation(RecipientValidation validation)
        {
            // An unchanged validation returns before any connection is opened.
            if (!validation.PersistenceState.IsDirty)
                return;

            try
            {
                OpenConnection(ConfigurationActivityStatus.SaveRecipientValidation);

                SqlCommand SqlCmd = new SqlCommand()
                {
                    Connection = Connection,
                    CommandType = CommandType.Text,
                    CommandText = validation.PersistenceState.IsNew ? "INSERT INTO [RecipientValidations] ([Recipient], [ValidationType], [Validated], [LastFail], [RandomCode])" +
                                                                      "                                                  VALUES (@Recipient,  @ValidationType,  @Validated,  @LastFail,  @RandomCode)"
                                                                    : "UPDATE [RecipientValidations]" +
                                                                        "                        SET [Validated] = @Validated," +
                                                                        "                            [LastFail] = @LastFail," +
                                                                        "                            [RandomCode] = @RandomCode" +
                                                                        "                        WHERE [Recipient] = @Recipient AND" +
                                                                        "                            [ValidationType] = @ValidationType"
                };

                SqlCmd.Parameters.Add("@Recipient", SqlDbType.NVarChar, 255).Value = validation.Value;
                SqlCmd.Parameters.Add("@ValidationType", SqlDbType.SmallInt).Value = (short)validation.Type;
                // Unset nullable dates are written as DBNull, and LoadRecipientValidation reads
                // them back as null.
                SqlCmd.Parameters.Add("@Validated", SqlDbType.DateTime).Value = validation.ValidatedAt.HasValue ? validation.ValidatedAt.Value : (object)DBNull.Value;
                SqlCmd.Parameters.Add("@LastFail", SqlDbType.DateTime).Value = validation.LastFailureAt.HasValue ? validation.LastFailureAt.Value : (object)DBNull.Value;
                // The column parameter is declared NVarChar with size 10.
                SqlCmd.Parameters.Add("@RandomCode", SqlDbType.NVarChar, 10).Value = validation.RandomCode;

                SqlCmd.ExecuteNonQuery();
                SqlCmd.Dispose();
                // Reached only after ExecuteNonQuery succeeds. If the statement throws, the object
                // keeps its earlier PersistenceState, so a later call issues the same INSERT or
                // UPDATE again.
                validation.PersistenceState.Consolidate();
            }
            catch (Exception ex)
            {
                // The exception is swallowed, unlike in InsertOrUpdateProfile, so callers of this
                // void method get no sign of failure.
                DebugHelper.Break(ex);
            }
            finally
            {
                CloseConnection(ConfigurationActivityStatus.SaveRecipientValidation);
            }
        }
        #endregion
    }
}
