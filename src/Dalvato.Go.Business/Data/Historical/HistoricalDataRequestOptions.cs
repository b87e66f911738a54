using System;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.Business.Data.Historical {
    /* All member values are used during retrieval to refine the process:
     * - for example, the refinement differential is used to retrieve duplicates for the environment separately;
     * - and the energy differential multiplier, to overcome the difference of scales between the records and the actual energy values.
     * Comparison of two request option objects allows the reuse of request results.
     * Navigation commands and result-filling commands reuse previously retrieved slots, while refreshing and recalculating base new requests. */
    public sealed class HistoricalDataRequestOptions : IDeepCloneable<HistoricalDataRequestOptions>, IEquatable<HistoricalDataRequestOptions> {
        private HistoricalResourceDifferential _differential;
        private ResourceLabel _label;
        private HistoricalResourceOperation _operation;
        /// <summary>
        /// One minute by default; the setter clamps negative values to zero.
        /// </summary>
        private TimeSpan _refinementDelta = TimeSpan.FromMinutes(1) /* should be enough for timestamp delta comparison */;

        public static HistoricalDataRequestOptions DefaultFilled => new() {
            VariationsOnly = false,
            Samples = null,
            Label = ResourceLabel.None
        };

        public static HistoricalDataRequestOptions DefaultScattered => new() {
            VariationsOnly = true,
            Samples = null,
            Label = ResourceLabel.None
        };

        public HistoricalResourceDifferential Differential {
            // Lazily defaults to a differential that returns its second argument unchanged, so
            // Equals never compares a null differential.
            get => this._differential ??= new((_, a, _) => a);
            private set => this._differential = value;
        }
        public double EnergyDifferentialMultiplier { get; set; }
        public bool FillEmptyResultSlots { get; set; }
        public ResourceLabel Label {
            get {
                if(this._label.IsVoid) {
                    // Normalizing on read makes a void label and None compare equal in Equals.
                    this._label = ResourceLabel.None; // avoid void comparands in old requests
                }
                return this._label;
            }
            internal set => this._label = value;
        }
        public HistoricalResourceOperation Operation {
            // The default operation takes the second item of the last value, or Void when the list
            // is empty.
            get => this._operation ??= HistoricalDataRequestOptions.LastOrVoid;
            private set => this._operation = value;
        }
        public TimeSpan RefinementDelta {
            get => this._refinementDelta;
            private set => this._refinementDelta = DateTimeHelper.Max(value, TimeSpan.Zero);
        }
        public TimeSpan? RefinementSpan { get; private set; } = null;
        public HistoricalDataRequestRefinementType RefinementType { get; private set; }
        /* The only parameter that gets updated locally. It should be always present in the profile, but if an initializing request is started with
         * no known profile, the best choice might be to start with a few samples (using 1 sample might raise scale considerations). */
        public int? Samples { get; set; }
        /* This is mostly to save a little time, instead of skipping in the slot roster. */
        public bool VariationsOnly { get; set; }

        /// <summary>
        /// Shallow copy: the differential and operation delegates are shared with the original.
        /// </summary>
        public HistoricalDataRequestOptions DeepClone() => this.MemberwiseClone() as HistoricalDataRequestOptions;

        public bool Equals(HistoricalDataRequestOptions other) {
            bool result = true;
            if(other == null) {
                return false;
            }
            if(this == other) {
                return true;
            }
            if(this.GetType() != other.GetType()) {
                return false;
            }
            // Delegates compare by target and method, so two separately created lambdas with the
            // same body may still be unequal and stop reuse of earlier results.
            result &= Equals(this.Differential, other.Differential);
            result &= Equals(this.EnergyDifferentialMultiplier, other.EnergyDifferentialMultiplier);
            result &= Equals(this.FillEmptyResultSlots, other.FillEmptyResultSlots);
            result &= Equals(this.Label, other.Label);
            result &= Equals(this.Operation, other.Operation);
            result &= Equals(this.RefinementDelta, other.RefinementDelta);
            result &= Equals(this.RefinementSpan, other.RefinementSpan);
            result &= Equals(this.RefinementType, other.RefinementType);
            // Samples takes part in equality, so changing the sample count alone makes a request
            // non-reusable.
            result &= Equals(this.Samples, other.Samples);
            result &= Equals(this.VariationsOnly, other.VariationsOnly);
            return result;
        }

        /// <summary>
        /// Leaves a null span null; with a 10-minute span and factor 0.5, the span becomes 5
        /// minutes.
        /// </summary>
        public void MultiplyRefinementSpan(double factor) => this.RefinementSpan = this.RefinementSpan is { } span ? DateTimeHelper.Multiply(span, factor) : null; // to adjust differential as the slots become closer

        public void RemoveRefinement() {
            this.RefinementSpan = null;
            this.RefinementType = HistoricalDataRequestRefinementType.None;
        }

        public void SetRefinement(TimeSpan span, HistoricalResourceDifferential differential) {
            // Negative spans are clamped to zero.
            this.RefinementSpan = DateTimeHelper.Max(TimeSpan.Zero, span);
            this.Differential = differential;
            this.RefinementType = HistoricalDataRequestRefinementType.Differential;
        }

        public void SetRefinement(TimeSpan span, HistoricalResourceOperation operation) {
            this.RefinementSpan = DateTimeHelper.Max(TimeSpan.Zero, span);
            this.Operation = operation;
            this.RefinementType = HistoricalDataRequestRefinementType.Operation;
        }

        /// <summary>
        /// Changes only the span and does not clamp it, unlike the two overloads above, and leaves
        /// the type and delegates as they were.
        /// </summary>
        public void SetRefinement(TimeSpan span) => this.RefinementSpan = span;

        public override string ToString() => (this.Samples == null ? "<no samples>" : this.Samples + " samples") + (this.VariationsOnly ? " variations only" : "") + (this.RefinementSpan != null ? " " + this.RefinementSpan + " differential" : "");
        private static readonly HistoricalResourceOperation LastOrVoid = (_, v) => v.Count > 0 ? v[v.Count - 1].SecondItem : HistoricalResourceValue.Void;
    }
}
