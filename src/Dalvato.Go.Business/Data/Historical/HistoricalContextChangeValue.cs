/*
 * Holds an optional system time change and external resource state, both null by default.
 */
using System;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Business.Data.Historical {
    public struct HistoricalContextChangeValue {
        public TimeSpan? SystemTimeChange { get; internal set; }
        public ResourceExternalState? External { get; internal set; }
    }
}
