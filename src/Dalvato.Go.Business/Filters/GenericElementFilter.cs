/*
 * Provides the shared machinery for filters over one kind of configuration element: a predicate in
 * Condition, Boolean combinators that build new filters from two operands, and the loop that
 * excludes elements from a ConfigurationFilterResult. Apply walks the collection cached when
 * AttunedSite was set, while ApplyTo fetches it from a passed configuration. Both skip elements
 * the result already excludes and hand failing ones to Filter. Subclasses supply CreateInstance,
 * GetCollection, Filter and IsFiltered; the base versions of the last three throw
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;

using Dalvato.Go.Business.Network;


namespace Dalvato.Go.Business.Filters
{
	public abstract class GenericElementFilter<T> : ConfigurationFilter
	{
		#region Private properties

		private IEnumerable<T> AttunedCollection { get; set; }

		private bool IsOne { get; set; }

		private bool IsZero { get; set; }

		protected Predicate<T> _condition;

		#endregion


		#region Public properties

		public Predicate<T> Condition
		{
			// With no predicate set, the condition is an always-false predicate, so under the
			// default ConditionMet switch every visited element is excluded.
			get { return _condition ?? (_condition = obj => false); }
			set { _condition = value; }
		}

		#endregion


		#region Operators

		/// <summary>
		/// Combined conditions use the operands' raw predicates and ignore their Switch; the new
		/// filter starts with the default ConditionMet switch. A zero operand yields the given zero
		/// filter, and a one operand yields a copy of the other.
		/// </summary>
		protected static GenericElementFilter<U> And<U>(
			GenericElementFilter<U> a,
			GenericElementFilter<U> b,
			GenericElementFilter<U> zero)
		{
			if (a.IsZero || b.IsZero)
			{
				return zero;
			}
			if (a.IsOne)
			{
				return b.Copy();
			}
			if (b.IsOne)
			{
				return a.Copy();
			}

			GenericElementFilter<U> result = a.CreateInstance();

			result.Condition = i => a.Condition(i) && b.Condition(i);
			result.Name = string.Format("({0} and {1})", a.Name, b.Name);

			return result;
		}

		protected static GenericElementFilter<U> Not<U>(
			GenericElementFilter<U> a,
			GenericElementFilter<U> zero,
			GenericElementFilter<U> one)
		{
			if (a.IsOne)
			{
				return zero;
			}
			if (a.IsZero)
			{
				return one;
			}

			GenericElementFilter<U> result = a.CreateInstance();

			result.Condition = i => !a.Condition(i);
			result.Name = string.Format("(not {0})", a.Name);

			return result;
		}

		protected static GenericElementFilter<U> Or<U>(
			GenericElementFilter<U> a,
			GenericElementFilter<U> b,
			GenericElementFilter<U> one)
		{
			if (a.IsOne || b.IsOne)
			{
				return one;
			}
			if (a.IsZero)
			{
				return b.Copy();
			}
			if (b.IsZero)
			{
				return a.Copy();
			}

			GenericElementFilter<U> result = a.CreateInstance();

			result.Condition = i => a.Condition(i) || b.Condition(i);
			result.Name = string.Format("({0} or {1})", a.Name, b.Name);

			return result;
		}

		protected static GenericElementFilter<U> Xor<U>(
			GenericElementFilter<U> a,
			GenericElementFilter<U> b,
			GenericElementFilter<U> zero,
			GenericElementFilter<U> one)
		{
			if (a.IsZero)
			{
				return b.Copy();
			}
			if (a.IsOne)
			{
				// Xor with a one operand reduces to negation, so one xor b returns not b.
				return GenericElementFilter<T>.Not<U>(b, zero, one);
			}
			if (b.IsZero)
			{
				return a.Copy();
			}
			if (b.IsOne)
			{
				return GenericElementFilter<T>.Not<U>(a, zero, one);
			}

			GenericElementFilter<U> result = a.CreateInstance();

			result.Condition = i => a.Condition(i) ^ b.Condition(i);
			result.Name = string.Format("({0} xor {1})", a.Name, b.Name);

			return result;
		}

		#endregion


		#region Internal methods

		/// <summary>
		/// Relies on AttunedCollection, which is only built once a non-null AttunedSite has been
		/// assigned.
		/// </summary>
		internal override void Apply(ConfigurationFilterResult result)
		{
			if (Switch == FilterSwitch.Disabled)
			{
				return;
			}

			FilterItems(result);
		}

		/// <summary>
		/// Unlike Apply, this needs no prior attunement: the collection comes from the given
		/// configuration on each call.
		/// </summary>
		internal override void ApplyTo(ConfigurationFilterResult result, IGeneralHierarchy configuration)
		{
			if (Switch == FilterSwitch.Disabled)
			{
				return;
			}

			FilterItems(configuration, result);
		}

		#endregion


		#region Protected methods

		protected abstract GenericElementFilter<T> CreateInstance();

		protected GenericElementFilter()
			: base()
		{ }

		protected GenericElementFilter(Predicate<T> filter)
			: this()
		{
			this._condition = filter;
		}

		protected GenericElementFilter(string name, Predicate<T> filter)
			: this(filter)
		{
			Name = name;
		}

		protected override void CreateAttunedCollection()
		{
			if (AttunedSite != null)
			{
				AttunedCollection = GetCollection(AttunedSite);
			}
		}

		/// <summary>
		/// A disabled filter lets every element through. ConditionMet passes elements whose
		/// condition holds, ConditionMissed passes those whose condition fails, and any other
		/// switch value passes none.
		/// </summary>
		protected bool EvaluateCondition(T t)
		{
			if (Switch != FilterSwitch.Disabled)
			{
				if (Switch == FilterSwitch.ConditionMet && Condition(t))
				{
					return true;
				}
				
				return Switch == FilterSwitch.ConditionMissed && !Condition(t);
			}

			return true;
		}

		protected virtual void Filter(ConfigurationFilterResult result, T currentIterationItem)
		{
			throw new InvalidOperationException();
		}

		protected virtual IEnumerable<T> GetCollection(IGeneralHierarchy configuration)
		{
			throw new InvalidOperationException();
		}

		protected virtual bool IsFiltered(ConfigurationFilterResult result, T currentIterationItem)
		{
			throw new InvalidOperationException();
		}

		#endregion


		#region Implementation

		/// <summary>
		/// The copy shares the same Condition delegate and keeps the one/zero flags, name and
		/// switch, so the combinators never return an operand itself.
		/// </summary>
		private GenericElementFilter<T> Copy()
		{
			GenericElementFilter<T> copy = CreateInstance();

			copy.IsOne = IsOne;
			copy.IsZero = IsZero;

			copy.Condition = Condition;
			copy.Name = Name;
			copy.Switch = Switch;

			return copy;
		}
		
		private void FilterItems(ConfigurationFilterResult result)
		{
			if (Switch == FilterSwitch.Disabled)
			{
				return;
			}

			foreach (T t in AttunedCollection)
			{
				// Elements the result already excludes are skipped, so a later filter in a set
				// never reverses an earlier exclusion.
				if (IsFiltered(result, t))
				{
					continue;
				}

				// Example: with ONLINE under ConditionMet, an offline resource gives false, so
				// Filter excludes it; under ConditionMissed, online resources are excluded
				// instead.
				var condition = Condition(t);

				if (!condition && Switch == FilterSwitch.ConditionMet
					|| condition && Switch == FilterSwitch.ConditionMissed)
				{
					Filter(result, t);
				}
			}
		}

		private void FilterItems(IGeneralHierarchy configuration, ConfigurationFilterResult result)
		{
			if (Switch == FilterSwitch.Disabled)
			{
				return;
			}

			foreach (T t in GetCollection(configuration))
			{
				if (IsFiltered(result, t))
				{
					continue;
				}

				var condition = Condition(t);

				if (!condition && Switch == FilterSwitch.ConditionMet
					|| condition && Switch == FilterSwitch.ConditionMissed)
				{
					Filter(result, t);
				}
			}
		}

		#endregion
	}
}
