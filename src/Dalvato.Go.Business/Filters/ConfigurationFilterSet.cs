using System;
using System.Collections.Generic;
using System.Linq;

using Dalvato.Go.Business.Network;
using Dalvato.Go.Common.Exceptions;


namespace Dalvato.Go.Business.Filters
{
	/// <summary>
	/// Filter sets a list of filters used to navigate the resources present in a configurations.
	/// In order to use them one has to create a <see cref="ConfigurationFilterSet"/> and
	/// assign the <see cref="SiteConfiguration"/> used as a context for filtering, then add
	/// some <see cref="ConfigurationFilter"/>s. The <see cref="Evaluate"/> method will then
	/// return a <see cref="ConfigurationFilterResult"/> that can be used to check the filter validity.
	/// </summary>
	public class ConfigurationFilterSet
	{
		#region Private fields

		private IGeneralHierarchy _attunedSite;
		private List<ConfigurationFilter> _filters;

		#endregion
	

		#region Operators

		public static ConfigurationFilterSet operator +(ConfigurationFilterSet set, ConfigurationFilter filter)
		{
			// Adding a filter already in the list does nothing, so a set never holds the same
			// filter twice; the left-hand set is changed in place and returned.
			if (!set.Filters.Contains(filter))
			{
				set.Filters.Add(filter);
			}

			return set;
		}

		public static ConfigurationFilterSet operator +(ConfigurationFilter filter, ConfigurationFilterSet set)
		{
			return set + filter;
		}

		public static implicit operator ConfigurationFilterSet(ConfigurationFilter filter)
		{
			return new ConfigurationFilterSet(filter);
		}

		/// <summary>
		/// Removes from the given set in place; removing a filter that is absent leaves the set
		/// unchanged.
		/// </summary>
		public static ConfigurationFilterSet operator -(ConfigurationFilterSet set, ConfigurationFilter filter)
		{
			if (set.Filters.Contains(filter))
			{
				set.Filters.Remove(filter);
			}

			return set;
		}

		#endregion


		#region Life cycle

		public ConfigurationFilterSet()
		{
		}

		public ConfigurationFilterSet(params ConfigurationFilter[] filters)
			: this()
		{
			for (int index = 0; index < filters.Length; index++)
			{
				Filters.Add(filters[index]);
			}
		}

		#endregion


		#region Public properties

		/// <summary>
		/// The configuration that should be navigated in order to test the filter validity.
		/// </summary>
		public IGeneralHierarchy AttunedSite
		{
			get { return _attunedSite; }
			// Pushes the site down to every filter currently in the list. Filters added afterwards
			// are not attuned until this setter runs again.
			set
			{
				_attunedSite = value;
				foreach (ConfigurationFilter filter in Filters)
				{
					filter.AttunedSite = value;
				}
			}
		}


		/// <summary>
		/// ExcludeEmptyItems flags whether empty elements should or not be excluded by the filter.
		/// </summary>
		public bool ExcludeEmptyItems
		{
			get;
			set;
		}

		
		/// <summary>
		/// The filter list.
		/// </summary>
		public List<ConfigurationFilter> Filters
		{
			// Created lazily on first access, so a set built with the parameterless constructor
			// still has a usable list.
			get { return _filters ?? (_filters = new List<ConfigurationFilter>()); }
		}

		public virtual bool IsStandard
		{
			get { return false; }
		}

		#endregion


		#region Public methods and functions

		/// <summary>
		/// Evaluates the filters according to the current <see cref="AttunedSite"/>.
		/// </summary>
		/// <exception cref="BusinessLayerException">If the AttunedSite is a null reference.</exception>
		public ConfigurationFilterResult Evaluate()
		{
			if (AttunedSite == null)
			{
				throw new BusinessLayerException("A SiteConfiguration is needed in order to evaluate a filter.");
			}

			var result = new ConfigurationFilterResult(AttunedSite);

			// Filters run in list order, and each one skips items an earlier filter already
			// excluded, so a later filter only sees what is left.
			for (int index = 0; index < Filters.Count; index++)
			{
				Filters[index].Apply(result);
			}

			// Pruning runs after all filters, so a device or network counts as empty only once
			// every filter has had its turn.
			if (ExcludeEmptyItems)
			{
				FilterEmptyItems(AttunedSite, result);
			}

			return result;
		}


		/// <summary>
		/// Evaluates the filters using a specific SiteConfiguration.
		/// </summary>
		/// <exception cref="ArgumentNullException">If the configuration is a null reference.</exception>
		public ConfigurationFilterResult Evaluate(IGeneralHierarchy site)
		{
			if (site == null)
			{
				throw new ArgumentNullException("site");
			}

			var result = new ConfigurationFilterResult(site);

			for (int index = 0; index < Filters.Count; index++)
			{
				Filters[index].ApplyTo(result, site);
			}

			if (ExcludeEmptyItems)
			{
				FilterEmptyItems(site, result);
			}

			return result;
		}
		
		/// <summary>
		/// Only filters of exactly this element type are consulted. The item counts as filtered as
		/// soon as one enabled filter rejects it; with no such filter it is never filtered.
		/// </summary>
		public bool IsFiltered<T>(T item)
		{
			foreach (GenericElementFilter<T> filter in Filters.OfType<GenericElementFilter<T>>())
			{
				if (filter.Switch == FilterSwitch.Disabled)
				{
					continue;
				}

				var condition = filter.Condition(item);

				if (!condition && filter.Switch == FilterSwitch.ConditionMet
					|| condition && filter.Switch == FilterSwitch.ConditionMissed)
				{
					return true;
				}
			}

			return false;
		}

		#endregion


		#region Implementation

		/// <summary>
		/// Devices are pruned before networks, so a network whose devices were all just pruned is
		/// pruned as well. An item already excluded stays excluded.
		/// </summary>
		private static void FilterEmptyItems(IGeneralHierarchy site, ConfigurationFilterResult result)
		{
			foreach (IGeneralDevice d in site.Devices())
			{
				// All() is true on an empty sequence, so a device with no resources at all is also
				// treated as empty.
				bool allResources = result.ResourceCodomain(d.Coordinates).All(present => !present);

				result[d.Coordinates] = result[d.Coordinates] && !allResources;
			}

			foreach (IGeneralNetwork n in site.Networks)
			{ 
				bool allDevices = result.DeviceCodomain(n.Coordinates).All(present => !present);

				result[n.Coordinates] = result[n.Coordinates] && !allDevices;
			}
		}

		#endregion
	}
}
