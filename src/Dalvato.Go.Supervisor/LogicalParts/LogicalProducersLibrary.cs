/*
 * Supplies the supervisor's built-in virtual signals as LogicalValueProducer objects. Each one
 * wraps a delegate that builds a ValueAndMetadata from live state: acquisition settings, the
 * persistence manager, free disk space, modem field strength, EWS request history and the current
 * network hierarchy. The named signals are held in static fields. The parameterised factories
 * build a new producer on each call, except for constants, which are cached per value. Producers
 * gathers the named signals by reflection, and GetProducerById maps a fixed set of resource ids
 * onto a subset of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Business;
using Dalvato.Go.Business.Connections;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Persistence.Manager;

namespace Dalvato.Go.Supervisor.LogicalParts
{
    /// <summary>
    /// Central source of the supervisor's built-in virtual signals. Each property builds its
    /// producer lazily on first read and then returns that same instance, so callers can compare
    /// producers by reference.
    /// </summary>
    internal static class LogicalProducersLibrary
    {
        private static LogicalValueProducer _acquisitionStopped;
        public static LogicalValueProducer AcquisitionStopped
        {
            get
            {
                // The delegate negates the acquisitions-running setting and reads it on every
                // evaluation, not once at creation. It reports true whenever acquisitions are
                // switched off. Unlike the disk and modem signals, it passes null rather than a
                // one-minute TimeSpan as the first argument.
                return _acquisitionStopped ??
                       (_acquisitionStopped =
                        new LogicalValueProducer(null, () => ValueAndMetadata.Initialized(!AreAcquisitionsRunning)));
            }
        }

        private static LogicalValueProducer _databaseError;
        public static LogicalValueProducer DatabaseError
        {
            get
            {
                // True when the persistence manager reports IsDummy. The explicit cast is made at
                // each evaluation, so a Persistence object that does not implement
                // IPersistenceManager makes the delegate throw InvalidCastException.
                return _databaseError ??
                       (_databaseError =
                        new LogicalValueProducer(null,
                                                 () =>
                                                 ValueAndMetadata.Initialized(
                                                     ((IPersistenceManager)TheSupervisor.Instance.Persistence).IsDummy)));
            }
        }

        private static LogicalValueProducer _diskFreeSpace;
        public static LogicalValueProducer DiskFreeSpaceGigaBytes
        {
            get
            {
                return _diskFreeSpace ??
                       (_diskFreeSpace =
                        new LogicalValueProducer(TimeSpan.FromMinutes(1),
                                                 () =>
                                                 {
                                                     // The path root of the binaries folder is used, so
                                                     // the reading is for the drive that holds the
                                                     // binaries.
                                                     var spaceData = SystemHelper.FreeSpace(System.IO.Path.GetPathRoot(Dalvato.Go.Common.Paths.BinFolder));
                                                     // The free byte count is cast to decimal before
                                                     // dividing, which keeps the fraction. The divisor is
                                                     // 2^30, so the result is in binary gigabytes. For
                                                     // example, 5368709120 free bytes gives 5.00.
                                                     // Math.Round on a decimal rounds midpoints to even.
                                                     return
                                                        ValueAndMetadata.Initialized(
                                                             Math.Round((decimal)spaceData.TotalNumberOfFreeBytes/1073741824,
                                                                        2));
                                                 }));
            }
        }

        private static LogicalValueProducer _diskOutOfSpace;
        public static LogicalValueProducer DiskOutOfSpace
        {
            get
            {
                // The comparison is made on raw bytes, so DiskOutOfSpaceThreshold is taken as a
                // byte count, not gigabytes. The test is strict: free space exactly equal to the
                // threshold is not out of space. Convert.ToUInt64 throws OverflowException for a
                // negative value.
                return _diskOutOfSpace ??
                       (_diskOutOfSpace =
                        new LogicalValueProducer(TimeSpan.FromMinutes(1),
                                                 () =>
                                                 ValueAndMetadata.Initialized(
                                                     Convert.ToUInt64(SystemHelper.FreeSpace(System.IO.Path.GetPathRoot(Dalvato.Go.Common.Paths.BinFolder)).TotalNumberOfFreeBytes) <
                                                     GenericSettings.DiskOutOfSpaceThreshold)));
            }
        }

        private static LogicalValueProducer _errorAnalogValue;
        public static LogicalValueProducer ErrorAnalogValue
        {
            get
            {
                // Ignores all state and always yields 0 with the Error status.
                return _errorAnalogValue ??
                       (_errorAnalogValue =
                        new LogicalValueProducer(null, () => new ValueAndMetadata(0, ValueStatus.Error)));
            }
        }

        private static LogicalValueProducer _ewsIncorrectIdRequested;
        public static LogicalValueProducer EwsIncorrectIdRequested
        {
            get
            {
                // True only while EWS is enabled and a wrong-id request has been recorded no
                // longer ago than the alarm period. For example, with a 10-minute period and a
                // last wrong request at 12:00, the value is true through 12:10 and false on the
                // first evaluation after that. The check uses DateTime.Now, so the recorded time
                // must be local time for this to hold.
                return _ewsIncorrectIdRequested ??
                       (_ewsIncorrectIdRequested =
                        new LogicalValueProducer(TimeSpan.FromMinutes(1),
                                                 () =>
                                                 ValueAndMetadata.Initialized((GenericSettings.EwsEnabled.Value &&
                                                                               (TheSupervisor.Instance.EwsLastWrongIdRequest
                                                                                    .HasValue &&
                                                                                DateTime.Now <=
                                                                                (TheSupervisor.Instance
                                                                                     .EwsLastWrongIdRequest +
                                                                                 GenericSettings.
                                                                                     EwsInvalidIdRequestAlarmPeriod))))));
            }
        }

        /// <summary>
        /// Backing field for FieldbusOverloaded.
        /// </summary>
        private static LogicalValueProducer _autoAcquisitionThresholdSurpassed;
        public static LogicalValueProducer FieldbusOverloaded
        {
            get
            {
                // False whenever acquisitions are stopped. Otherwise it is true when at least one
                // interface in the current hierarchy reports IsOverloaded. A null interface or
                // null loop info gives a null on the left of the comparison, and comparing null
                // with true gives false, so it counts as not overloaded.
                return _autoAcquisitionThresholdSurpassed ??
                       (_autoAcquisitionThresholdSurpassed =
                        new LogicalValueProducer(TimeSpan.FromMinutes(1),
                                                 () => ValueAndMetadata.Initialized(AreAcquisitionsRunning &&
                                                                                    TheSupervisor.Instance.GetCurrentHierarchy().Interfaces
                                                                                                      .Any(p =>
                                                                                                           p?.AcquisitionLoopInfo
                                                                                                            ?.IsOverloaded ==
                                                                                                           true)))
                       );
            }
        }

        private static LogicalValueProducer _modemSignalLow;
        public static LogicalValueProducer ModemSignalLow
        {
            get
            {
                // A missing modem reading is treated as 0. With a positive threshold, an absent
                // reading therefore raises the low-signal alarm. A reading equal to the threshold
                // is not low.
                return _modemSignalLow ??
                       (_modemSignalLow =
                        new LogicalValueProducer(TimeSpan.FromMinutes(1),
                                                 () =>
                                                 ValueAndMetadata.Initialized((ConnectionFactory
                                                                                   .DefaultSmsModemFieldStrength ?? 0) <
                                                                              (int)
                                                                              GenericSettings
                                                                                  .FieldStrengthLowerThreshold)));
            }
        }

        private static LogicalValueProducer _modemSignalStrength;
        public static LogicalValueProducer ModemSignalStrength
        {
            get
            {
                return _modemSignalStrength ??
                       (_modemSignalStrength =
                        new LogicalValueProducer(TimeSpan.FromMinutes(1),
                                                 () =>
                                                     {
                                                         // 1m times the value turns the int reading into a
                                                         // decimal before it is wrapped.
                                                         int? fieldStrength = ConnectionFactory.DefaultSmsModemFieldStrength;
                                                         // A missing reading is reported as 0 with the Error
                                                         // flag added, so it can be told apart from a true
                                                         // zero reading.
                                                         var valueAndMetadata = ValueAndMetadata.Initialized(1m * (fieldStrength ?? 0));
                                                         if (fieldStrength.HasValue == false)
                                                             valueAndMetadata.Status |= ValueStatus.Error;
                                                         return valueAndMetadata;
                                                     }));
            }
        }

        private static LogicalValueProducer _networkDetectionNeeded;
        public static LogicalValueProducer NetworkDetectionNeeded
        {
            get
            {
                // Reads a static flag on TheSupervisor, not a member of TheSupervisor.Instance as
                // the other signals do.
                return _networkDetectionNeeded ??
                       (_networkDetectionNeeded =
                        new LogicalValueProducer(null, () => ValueAndMetadata.Initialized(
                            TheSupervisor.NetworkDetectionNeeded)));
            }
        }

        private static ReadOnlyList<LogicalValueProducer> _producers;
        public static IEnumerable<LogicalValueProducer> Producers
        {
            get
            {
                // The list is built only once. Later producer properties are never added to a list
                // that already exists, so everything it gathers must be declared on this class.
                if (_producers != null)
                    return _producers;

                // Reflection picks up every public property whose type is exactly
                // LogicalValueProducer. The methods that take parameters (random, constant,
                // oscillating, interface performance) are not properties, so they are never part
                // of this list.
                PropertyInfo[] availableProperties = typeof(LogicalProducersLibrary).GetProperties();
                // The property type must match LogicalValueProducer exactly, so Producers itself,
                // typed IEnumerable, is excluded. GetValue runs each getter, which creates any
                // named signal not yet read. OfType drops null results. GetProperties does not
                // guarantee declaration order, so callers should not rely on the order of the
                // list.
                var logicalProducerType = typeof(LogicalValueProducer);
                _producers =
                    new ReadOnlyList<LogicalValueProducer>(
                        availableProperties.Where(propertyInfo => propertyInfo.PropertyType == logicalProducerType)
                                           .Select(propertyInfo => propertyInfo.GetValue(null, null))
                                           .OfType<LogicalValueProducer>());
                return _producers;
            }
        }

        /// <summary>
        /// One generator, seeded once, is shared by every producer that RandomAnalogValueBounded
        /// returns.
        /// </summary>
        private static readonly Random Alea = new Random();
        public static LogicalValueProducer RandomAnalogValueBounded(string minAsText, string maxAsText)
        {
            // Bounds are parsed with the current culture. A bound that cannot be parsed falls back
            // on its own. For example, min "abc" and max "5" give the range -20 to 5.
            decimal min;
            if (!decimal.TryParse(minAsText, out min))
                min = -20;
            decimal max;
            if (!decimal.TryParse(maxAsText, out max))
                max = 20;
            // Reversed bounds are swapped rather than rejected. For example, min 10 and max 2
            // become the range 2 to 10.
            if (min > max)
            {
                decimal temp = max; max = min; min = temp;
            }
            // When both bounds are equal the span is zero, so the producer always returns min.
            // Each call creates a new, uncached producer.
            decimal span = max - min;
            // The random fraction is rounded to 2 decimals first, so the output takes only 101
            // evenly spaced steps. For example, with min -20 and max 20, 0.37 gives 0.37 × 40 - 20
            // = -5.2.
            return new LogicalValueProducer(null, () => ValueAndMetadata.Initialized((Convert.ToDecimal(Math.Round(Alea.NextDouble(), 2))) * span + min));
        }

        private static LogicalValueProducer _secondsAnalogValue;
        public static LogicalValueProducer SecondsAnalogValue
        {
            get
            {
                // Samples the local clock's seconds field every 500 ms, so the value runs from 0
                // to 59 and then wraps.
                return _secondsAnalogValue ??
                       (_secondsAnalogValue =
                        new LogicalValueProducer(TimeSpan.FromMilliseconds(500),
                                                 () => ValueAndMetadata.Initialized(Convert.ToDecimal(DateTime.Now.Second)))
                        );
            }
        }

        /// <summary>
        /// Decimal equality ignores trailing zeros. 1.0 and 1.00 share one entry, and the cached
        /// producer returns whichever form was requested first.
        /// </summary>
        private static readonly Dictionary<decimal, LogicalValueProducer> ConstantAnalogValuesDictionary = new Dictionary<decimal, LogicalValueProducer>();
        public static LogicalValueProducer ConstantAnalogValue(decimal constant)
        {
            // Producers are cached per constant value, so the same constant always returns the
            // same instance. The dictionary is not locked.
            if (!ConstantAnalogValuesDictionary.ContainsKey(constant))
                ConstantAnalogValuesDictionary.Add(constant, new LogicalValueProducer(null, () => ValueAndMetadata.Initialized(constant)));
            return ConstantAnalogValuesDictionary[constant];
        }

        /// <summary>
        /// Builds a new, uncached producer on each call. The value is the acquisition loop time of
        /// the network at the given coordinates, in whole seconds.
        /// </summary>
        public static LogicalValueProducer GetInterfacePerformance(InterfaceCoordinates interfaceCoordinates)
        {
            return
                new LogicalValueProducer(
                    null,
                    () =>
                        {
                            // The hierarchy is looked up again on every evaluation, so a network
                            // that has been removed or replaced after this producer was built is
                            // still handled here.
                            var aGeneralNetwork = TheSupervisor.Instance.GetCurrentHierarchy().LogicalSpace[interfaceCoordinates];
                            // The checks run in a fixed order: missing network gives Error,
                            // non-physical gives Uninitialized, stopped acquisitions give
                            // NotAvailable, and missing loop info gives Error. A network that is
                            // missing while acquisitions are stopped therefore still reports
                            // Error.
                            if (aGeneralNetwork == null)
                                return new ValueAndMetadata(null, ValueStatus.Error);
                            // Non-physical networks have no acquisition loop, so they report
                            // Uninitialized rather than an error.
                            if (!aGeneralNetwork.IsPhysical)
                                return ValueAndMetadata.Uninitialized;
                            if (!AreAcquisitionsRunning)
                                return new ValueAndMetadata(null, ValueStatus.NotAvailable);
                            
                            // The null-conditional operator makes the left side nullable.
                            // MeasuredAutoAcquisitionTime is itself assigned to a plain TimeSpan
                            // below, so in practice this test only catches missing
                            // AcquisitionLoopInfo.
                            if (aGeneralNetwork.AcquisitionLoopInfo?.MeasuredAutoAcquisitionTime == null)
                                return new ValueAndMetadata(null, ValueStatus.Error);

                            TimeSpan loopTime = aGeneralNetwork.AcquisitionLoopInfo.MeasuredAutoAcquisitionTime;
                            // If no loop time has been measured yet (zero or negative), the
                            // worst-case estimate is used instead, clamped at zero. If both are
                            // zero, the value is NotAvailable, not zero seconds.
                            if (loopTime <= TimeSpan.Zero)
                                loopTime = aGeneralNetwork.AcquisitionLoopInfo.WorstCaseAutoAcquisitionLoopTime.NoLessThan(
                                    TimeSpan.Zero);
                            // Convert.ToInt32 on a double rounds to the nearest whole number, with
                            // ties going to even. For example, 2.7 s gives 3, 2.5 s gives 2 and
                            // 3.5 s gives 4. A loop time under half a second is reported as an
                            // initialized 0, not NotAvailable.
                            if (loopTime != TimeSpan.Zero)
                                return ValueAndMetadata.Initialized(Convert.ToInt32(loopTime.TotalSeconds));

                            return new ValueAndMetadata(null, ValueStatus.NotAvailable);
                        });
        }

        /// <summary>
        /// The match is exact and case-sensitive on the id's text. Nine ids are mapped.
        /// ErrorAnalogValue and SecondsAnalogValue have no id and cannot be reached here.
        /// </summary>
        public static LogicalValueProducer GetProducerById(ResourceId id)
        {
            // Only these fixed ids map to built-in producers. Any other id yields null, so callers
            // must handle a null result.
            switch (id.ToString())
            {
                case "ALM99992":
                    return EwsIncorrectIdRequested;
                case "ALM99993":
                    return DiskOutOfSpace;
                case "ALM99994":
                    return FieldbusOverloaded;
                case "ALM99995":
                    return DatabaseError;
                case "ALM99997":
                    return NetworkDetectionNeeded;
                case "ALM99998":
                    return ModemSignalLow;
                case "ALM99999":
                    return AcquisitionStopped;
                case "INP99998":
                    return ModemSignalStrength;
                case "INP99999":
                    return DiskFreeSpaceGigaBytes;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds a new producer on each call. The value alternates between true and false, once
        /// per period, counted from local midnight.
        /// </summary>
        public static LogicalValueProducer Oscillating01(TimeSpan timeSpan, bool startingValueAtMidnight)
        {
            // The period is clamped to the range 1 s to 1 day before it is used as a divisor, so
            // the division below can never be by zero.
            timeSpan = timeSpan.Between(TimeSpan.FromSeconds(1), TimeSpan.FromDays(1));
            long ticks = timeSpan.Ticks;
            // Whole periods elapsed since midnight are divided by the period and compared by
            // parity. With oddness 0, the first period after midnight is true. For example, with a
            // 10 s period the value is true from 00:00:00 to 00:00:10 and false for the next 10 s.
            // The phase restarts at each midnight, so when the period does not divide a day
            // evenly, the last period before midnight is cut short.
            int oddness = startingValueAtMidnight ? 0 : 1;
            return new LogicalValueProducer(null,
                                            () =>
                                            ValueAndMetadata.Initialized(((DateTime.Now.Ticks - DateTime.Today.Ticks) / ticks % 2 == oddness)));
        }

        /// <summary>
        /// Reads the setting on every access, so each signal that uses it sees changes on its next
        /// evaluation.
        /// </summary>
        private static bool AreAcquisitionsRunning => GenericSettings.AcquisitionsRunning;
    }
}
