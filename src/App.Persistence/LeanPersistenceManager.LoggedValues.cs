/*
 * Reads stored logged values for a profile of resources into a batch, and writes queued logged
 * values back to the database from a background queue. ReadBatch runs one text query over a time
 * window, skips rows it cannot use, and adds each value to the batch as a variation or a sync
 * value. On the write side, PendingQueue lazily starts a SyncQueue whose handler,
 * ProcessQueueItem, calls FlushWithRetries, which calls FlushQueue repeatedly. FlushQueue inserts
 * pending values one at a time through InsertLoggedValue and moves each to the sent list only
 * after it succeeds. An item that still has pending values goes back on the queue until its
 * Retries count runs out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using Dalvato.Go.Business.Data.Historical;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Persistence.Manager.Lean;
using Set = Dalvato.Go.Common.DataTypes.Set<Dalvato.Go.BusinessObjects.Ids.ResourceCoordinates>;

namespace App.Persistence
{
    internal sealed partial class LeanPersistenceManager : PersistenceBase, ILeanPersistenceManager
    {
        /// <summary>
        /// Returns null when the profile is empty or when anything throws while querying or
        /// reading, so a caller never gets a partly filled batch from a failed read. A batch cut
        /// short by EndingCondition is still returned.
        /// </summary>
        private LeanDataBatch ReadBatch(LeanDataQueryArguments arguments )
        {
            // An empty profile returns before any connection is opened.
            if (arguments .Profile .Count == 0)
                return null;

            var batch = new LeanDataBatch (arguments );
            var start = arguments .QueryInterval .Since .ToUniversalTime ();
            // The window ends at the earlier of the query's Until and the profile's Until, both in
            // UTC. For example, a query until 18:00 and a profile until 16:00 give 16:00. Since is
            // not clamped.
            var until = DateTimeHelper .Min (new[]
                                                                   {
                                                                       arguments .QueryInterval .Until .ToUniversalTime (),
                                                                       arguments .Profile .Interval .Until .ToUniversalTime ()
                                                                   });

            var all = true;

            // With all set to true, the profile's resources are listed as storage id strings
            // inside the query text, and the per-row Profile.Contains check further down is
            // skipped.
            var variables = (all ? StringTable.Get(55007) + StringHelper .Listing (arguments .Profile, ResourceCoordinates .ToStorageIdString ) + StringTable.Get(55241) : "");
            // LoadVariations selects which fragment goes into the query.
            var variationsClause = (arguments .LoadVariations ? StringTable.Get(55305) : StringTable.Get(55262));

            using ( var command = new SqlCommand () )
            using ( var connection = new SqlConnection ( PersistenceBase .ConnectionString ) )
            {
                connection .Open ();
                command .Transaction = null;
                command .Connection = connection;
                command .CommandType = CommandType .Text;
                // The start and end of the window go into the text as SQL literals through
                // ValueConverter.ToSqlLiteral, in UTC, between fixed fragments.
                command .CommandText =  StringTable.Get(55394) + ValueConverter .ToSqlLiteral (start ) + StringTable.Get(55750) + ValueConverter .ToSqlLiteral (
                                                                 until ) + StringTable.Get(55789) + variationsClause + StringTable.Get(55789) + variables + StringTable.Get(55794);
                command .Prepare ();
                try
                {
                    // CloseConnection closes the connection when the reader is disposed, in
                    // addition to the Close in the finally block.
                    using ( var reader = command .ExecuteReader ( CommandBehavior .CloseConnection ) )
                    {
                       // Column ordinals are looked up once, before the loop, so each row is read
                       // by index.
                       var sinceRef = reader.GetOrdinal (StringTable.Get(4280));
                        var valueRef = reader.GetOrdinal (StringTable.Get(55839));
                        var extendedValueRef = reader.GetOrdinal (StringTable.Get(55850));
                        var errorRef = reader.GetOrdinal (StringTable.Get(55877));
                        var variationRef = reader.GetOrdinal (StringTable.Get(55896));
                        var defrostingRef = reader.GetOrdinal (StringTable.Get(55923));
                        var sampleRef = reader.GetOrdinal (StringTable.Get(55942));
                        var shortLivedRef = reader.GetOrdinal (StringTable.Get(55965));
                        var alertingRef = reader.GetOrdinal (StringTable.Get(55986));
                        var resourceRef = reader.GetOrdinal (StringTable.Get(47712));
                        while ( reader.Read () )
                        {
                            // EndingCondition is checked before each row. When it returns true,
                            // reading stops and the rows gathered so far are returned.
                            if ( arguments .EndingCondition ( ) )
                                break;

                            var isError = ValueConverter .GetBoolean (reader ,
                                                                           errorRef , false );
                            var isVariation =
                                ValueConverter .GetBoolean (reader ,
                                                                     variationRef , false );

                            // Error rows are kept only when they are also variations. A missing
                            // flag reads as false because of the default passed to GetBoolean.
                            if ( isError && !isVariation )
                                continue;

                            var rt = reader .GetInt32 (resourceRef );
                            // A stored integer resource id with no known coordinates drops the
                            // row.
                            var coordinates = GetResourceCoordinates (rt );
                            if ( coordinates == null )
                                continue;

                            if ( !all && 
                                 !arguments .Profile .Contains (
                                     coordinates ) )
                                continue;

                            // Rows are also dropped when the hierarchy has no resource for the
                            // coordinates, because InferValue needs the resource.
                            var resource =
                                arguments .Hierarchy .GetResource (
                                    coordinates );
                            if ( resource == null )
                                continue;

                            // Stored times are read back and converted to local time. This matches
                            // the window, which was built in UTC.
                            var since = reader .GetDateTime (sinceRef ).ToLocalTime ();
                            var nullable = ValueConverter .GetNullableDecimal (
                                reader , valueRef );
                            var extendedValue = ValueConverter .GetNullableString (
                                reader , extendedValueRef );
                            var isSample = ValueConverter .GetBoolean (reader ,
                                                                                sampleRef , false );
                            var isDefrosting =
                                ValueConverter .GetBoolean (reader ,
                                                                     defrostingRef , false );
                            var isAlerting =
                                ValueConverter .GetBoolean (reader ,
                                                                     alertingRef , false );
                            var isShortLived =
                                ValueConverter .GetBoolean (reader ,
                                                                     shortLivedRef , false );

                            // The six flags are packed into metadata. Its State becomes the
                            // internal status, and its Asterisk goes into the Defrost slot of the
                            // value's metadata.
                            var metadata =
                                LoggedValueMetadata .New ( isError , isVariation , isAlerting , isDefrosting , isSample , isShortLived );
                            var historicalValue = new HistoricalResourceValue ()
                            {
                                Value = LoggedValueConverter .InferValue (resource , nullable , extendedValue ) ,
                                FatalError = false ,
                                Historical = HistoricalStatus .Valid ,
                                Internal = ValueStatusHelper .ToValueStatus ( metadata .State ) ,
                                Metadata =
                                                                      {
                                                                          Defrost = metadata
                                                                                     .Asterisk
                                                                      }
                            };

                            // The variation flag alone decides which of the batch's two
                            // collections receives the value.
                            if ( isVariation )
                                batch .AddVariation ( coordinates , historicalValue ,
                                                                                 since );
                            else
                                batch .AddSync ( coordinates , historicalValue , since );
                        }
                        return batch ;
                    }
                }
                catch (Exception )
                {
                    // Any exception discards the batch being built.
                    return null;
                }
                finally
                {
                    // The finally block runs on both the success and failure paths. It cancels the
                    // command and closes the connection after the reader's using block has ended.
                    if ( command != null )
                        command .Cancel ();
                    if ( connection != null )
                        connection .Close ();
                }
            }
        }

        /// <summary>
        /// Holds the values to be written with one shared Timestamp. Values move from pendingValues
        /// to sentValues one at a time, and every change to the pending queue happens under
        /// syncRoot. Retries starts at 5, and ProcessQueueItem lowers it by one after each failed
        /// flush.
        /// </summary>
        private class LoggedValueQueue
        {
            private int retryLimit = 5;

            private readonly object syncRoot = new object ();
            private List<LoggedValue> sentValues = new List<LoggedValue> ();

            /// <summary>
            /// FlushQueue writes this same timestamp for every value in the queue.
            /// </summary>
            public DateTime Timestamp;
            private Queue<LoggedValue> pendingValues = new Queue<LoggedValue> ();

            public LoggedValueQueue ()
            {
            }

            public int PendingCount
            {
                get
                {
                    lock ( syncRoot )
                        return pendingValues .Count;
                }
            }

            public int Retries {
                get { return retryLimit; }
                set { retryLimit = value; }
            }

            /// <summary>
            /// Replaces the whole pending queue with a new one built from values, so earlier
            /// pending values are dropped. sentValues is left unchanged.
            /// </summary>
            public void ReplacePending (
                IEnumerable<LoggedValue> values )
            {
                lock ( syncRoot )
                    pendingValues = new Queue<LoggedValue> (
                        values );
            }

            /// <summary>
            /// Does nothing when nothing is pending. FlushQueue calls it only after the peeked
            /// value was inserted, so a failed value stays at the head and the next pass retries it
            /// first.
            /// </summary>
            public void MoveFirstToSent ()
            {
                lock ( syncRoot )
                    if ( pendingValues .Count > 0 )
                        sentValues .Add (
                            pendingValues .Dequeue () );
            }

            /// <summary>
            /// Returns null when nothing is pending, without removing anything.
            /// </summary>
            public LoggedValue PeekPending ()
            {
                lock ( syncRoot )
                    return pendingValues != null &&
                                          pendingValues .Count > 0
                        ? pendingValues .Peek ()
                        : null;
            }
        }

        [Serializable]
        private sealed partial class Callbacks
        {
            /// <summary>
            /// Static delegate slots whose signatures match the instance helpers below. Instance
            /// gives a shared object for calling those helpers directly, as FlushQueue does with
            /// ConfigureInsertCommand.
            /// </summary>
            public static Func<LoggedValue, bool> ValueIsPresent;
            public static Func<LeanDevice, LeanDevice, bool> DeviceComparer;
            public static Func<LeanEquipment, LeanEquipment, bool> EquipmentComparer;
            public static Func<LeanNetworkDefinition, LeanNetworkDefinition, bool> NetworkComparer;
            public static Action<SqlCommand> ConfigureInsert;
            public static Func<DeviceCoordinates, string> DeviceNameSelector;
            public static Func<InterfaceCoordinates, string> InterfaceNameSelector;
            public static Action<SqlCommand> ConfigureCommand;
            public static Func<IHistoricalCoalescence, bool> CoalescenceFilter;
            public static Func<LeanResourcePoint, ResourceCoordinates> ResourceCoordinatesSelector;
            public static Func<ResourceCoordinates, DeviceCoordinates> ToDeviceCoordinates;
            public static Func<DeviceCoordinates, InterfaceCoordinates> ToInterfaceCoordinates;
            public static Func<InterfaceCoordinates, string> InterfaceKeySelector;
            public static Func<DeviceCoordinates, string> DeviceKeySelector;
            public static Func<ResourceCoordinates, string> ResourceKeySelector;
            public static Action<SqlCommand> ConfigureReader;
            public static readonly Callbacks Instance = new Callbacks ();

            public Callbacks ()
            {
            }

            internal bool HasValue ( LoggedValue value )
            {
                return value != null;
            }

            /// <summary>
            /// Devices compare equal when their Coordinates are equal. Other fields play no part.
            /// </summary>
            internal bool SameDeviceCoordinates ( LeanDevice left , LeanDevice right )
            {
                return left .Coordinates == right .Coordinates;
            }

            /// <summary>
            /// Returns true for every pair, including two different pieces of equipment.
            /// </summary>
            internal bool AlwaysEqual ( LeanEquipment left , LeanEquipment right )
            {
                return true;
            }

            internal bool SameNetworkCoordinates ( LeanNetworkDefinition left , LeanNetworkDefinition right )
            {
                return left .Coordinates == right .Coordinates;
            }

            /// <summary>
            /// Sets the command text to an upsert built by ValueConverter.BuildUpsertText from a
            /// table, a key column and one value column. It then adds an Int parameter and an
            /// NVarChar(250) parameter.
            /// </summary>
            internal void ConfigureInsertCommand ( SqlCommand command )
            {
                command .CommandType = CommandType .Text;
                command .CommandText =
                    ValueConverter .BuildUpsertText (StringTable.Get(52408) ,
                                                     StringTable.Get(47712) , new[] { StringTable.Get(29261) } );
                command .Parameters .Add (StringTable.Get(43116) ,
                                                                     SqlDbType .Int );
                var nameParameter = command .Parameters .Add (
                    StringTable.Get(24462) , SqlDbType .NVarChar ,
                    250 );
            }

            /// <summary>
            /// The device key and the interface key use the same format string, with the
            /// coordinates as its only argument.
            /// </summary>
            internal string FormatDeviceKey ( DeviceCoordinates coordinates )
            {
                return string.Format ( StringTable.Get(108433) , coordinates );
            }

            internal string FormatInterfaceKey ( InterfaceCoordinates coordinates )
            {
                return string.Format ( StringTable.Get(108433) , coordinates );
            }
        }

        private SyncQueue<LoggedValueQueue> syncQueue ;

        /// <summary>
        /// The first access creates the SyncQueue with ProcessQueueItem as its handler and starts
        /// it. Later accesses return the same instance.
        /// </summary>
        private SyncQueue<LoggedValueQueue> PendingQueue
        {
            get
            {
                if ( syncQueue != null )
                    return syncQueue;

                syncQueue =
                    new SyncQueue<LoggedValueQueue> (
                    ProcessQueueItem );
                syncQueue .Start ();
                return syncQueue ;
            }
        }

        private readonly LeanDataAccess database ;

        /// <summary>
        /// Returns false at once for a null queue or a queue with no retries left. Otherwise it
        /// flushes until nothing is pending or the attempt limit is reached, waiting half a second
        /// between passes. Tracing the loop: attempt goes 1, 2, 3, 4, 5, and the condition attempt
        /// &lt; maxTries stops it at 5, so at most four FlushQueue calls run.
        /// </summary>
        private bool FlushWithRetries (
            LoggedValueQueue queue ,
            SqlTransaction transaction = null )
        {
            if ( queue == null )
                return false;
            if ( queue .Retries <= 0 )
                return false;

            int attempt = 1;
            var maxTries = 5;
            int remaining;
            do
            {
                remaining = FlushQueue (queue ,
                                                                   transaction );
                // In a do-while, continue jumps to the condition, and remaining == 0 then ends the
                // loop without logging or sleeping.
                if ( remaining == 0 )
                    continue;

                PersistenceBase .LogInfo (
                    string.Format (StringTable.Get(56011),
                                    attempt , maxTries , remaining ) );
                Thread.Sleep (TimeSpan .FromSeconds (0.5 ) );
                attempt += 1;
            }
            while ( remaining > 0 && attempt < maxTries );
            // Logged only when values are still pending after the last pass. The queue keeps them
            // for ProcessQueueItem to retry.
            if ( remaining > 0 )
                PersistenceBase .LogInfo (
                    string.Format (StringTable.Get(56138), remaining ,
                                    maxTries ) );

            return remaining == 0;
        }

        /// <summary>
        /// Fills the parameters of dataAccess.Command by name and runs it once. It returns false
        /// when no row is affected or the call throws, so FlushQueue can stop at this value.
        /// </summary>
        private bool InsertLoggedValue (
            LeanDataAccess dataAccess ,
            DateTime timestamp , LoggedValue value )
        {
            // The id goes into the same parameter name that ConfigureInsertCommand adds as Int.
            var id = GetResourceId (value .Coordinates );

            // The queue's timestamp is used rather than one from the value, so every value in one
            // queue is stored at the same time.
            dataAccess .Command .Parameters [StringTable.Get(6089)]
                .Value = ValueConverter .ToDbDateTime (timestamp ,
                                                                 false);
            dataAccess .Command .Parameters [StringTable.Get(43116)]
                .Value = id;
            dataAccess .Command .Parameters [StringTable.Get(48701)]
                .Value = ValueConverter .ToDbValue (value .Value );
            dataAccess .Command .Parameters [StringTable.Get(56223)]
                .Value = ValueConverter .ToDbValue (value .ExtendedValue );

            // Error, Alerting and Defrosting all come from the single State, so at most one of the
            // three is true.
            dataAccess .Command .Parameters [StringTable.Get(56252)]
                .Value = value .Metadata .State == AcquiredValueState .Error;
            dataAccess .Command .Parameters [StringTable.Get(56273)]
                .Value = value .Metadata .State == AcquiredValueState .Alerting;
            dataAccess .Command .Parameters [StringTable.Get(56298)]
                .Value = value .Metadata .State == AcquiredValueState .Defrosting;

            dataAccess .Command .Parameters [StringTable.Get(56321)]
                .Value = value .Metadata .Asterisk;
            dataAccess .Command .Parameters [StringTable.Get(56348)]
                .Value = value .Metadata .ShortLived;
            dataAccess .Command .Parameters [StringTable.Get(56369)]
                .Value = value .Metadata .IsVariation;


            try
            {
                var affected = dataAccess .Command .ExecuteNonQuery (
                    );
                if ( affected <= 0 )
                    return false;
            }
            catch (Exception )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns how many values are still pending: 0 means everything was written. TryExecute
        /// opens the command with ConfigureInsertCommand, and values are then inserted from the
        /// head in order. For example, with 10 pending and the 7th insert failing, 6 move to sent
        /// and 4 is returned.
        /// </summary>
        private int FlushQueue (LoggedValueQueue queue ,
            SqlTransaction transaction = null )
        {
            bool inserted;
            int result;
            try
            {
                ReopenConnection (
                    LeanPersistenceManager .LeanActivityStatus .LogValues );
                var dataAccess = database ;
                if ( dataAccess .TryExecute (
                        Connection , transaction , 
                        Callbacks .Instance .ConfigureInsertCommand ) )
                {
                    inserted = true;
                    // The loop stops at the first failed insert, so values are written in queue
                    // order and never skip past a failed one.
                    while ( inserted && queue .PendingCount > 0 )
                    {
                        var value =
                            queue .PeekPending ();
                        inserted = InsertLoggedValue (database ,
                                                                        queue .Timestamp ,
                                                                        value );
                        if ( inserted )
                            queue .MoveFirstToSent ();
                    }
                    result = queue .PendingCount;
                }
                else
                {
                    // When the command cannot be set up, nothing is written and the full pending
                    // count is returned, so the caller retries.
                    result = queue .PendingCount;
                }
            }
            catch (Exception )
            {
                // An exception resets the command, and the current pending count still goes back
                // to the caller.
                database .ResetCommand ();
                result = queue .PendingCount;
            }
            finally
            {
                // Release and ReleaseState run on every path. This pairs them with the
                // ReopenConnection call at the start, even when it throws.
                database .Release ();
                ReleaseState (
                    LeanPersistenceManager .LeanActivityStatus .LogValues );
            }
            return result;
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        internal static bool IsSyncDisabled ()
        {
            return false;
        }

        /// <summary>
        /// Each of these three Sync methods saves the given definition through SaveDefinition and
        /// does not use the returned value.
        /// </summary>
        private void SyncDevice ( LeanDevice device )
        {
            var saved = SaveDefinition ( device , null );
        }

        private void SyncEquipment ( LeanEquipment equipment )
        {
            var saved = SaveDefinition ( equipment );
        }

        private void SyncNetworkDefinition ( LeanNetworkDefinition definition )
        {
            var saved = SaveDefinition ( definition , null );
        }

        /// <summary>
        /// Called from the sync queue. An item whose values still failed after the retries goes
        /// back to the queue until its Retries are used up.
        /// </summary>
        private void ProcessQueueItem ( LoggedValueQueue item )
        {
            var flushed =
                FlushWithRetries ( item , null );
            // Tracing Retries from 5: the item is re-enqueued as the count drops to 4, 3, 2 and
            // then 1, and it is dropped when a fifth failed run takes it to 0. So the item gets at
            // most five runs, each of at most four flush passes.
            if ( !flushed && --item .Retries > 0 )
                PendingQueue .Enqueue ( item );
        }
    }
}
