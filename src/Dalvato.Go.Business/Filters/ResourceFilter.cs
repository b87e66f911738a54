/*
 * Defines the concrete filter over resources. It reads resources from a hierarchy, excludes a
 * failing resource by setting its coordinates to false in the result, and treats coordinates that
 * are already false as filtered. Static factories and ready-made instances build filters from
 * resource type, label, alarm state or current value. The &, |, ^ and ! operators combine them
 * through the base combinators.
 */
using System.Collections.Generic;
using System.Linq;

using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Data.Living;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants.Enums.Legacy;

namespace Dalvato.Go.Business.Filters
{
	public sealed class ResourceFilter
		: GenericElementFilter<IGeneralResource>
	{
		/// <summary>
		/// These are single shared instances, so changing their Name or Switch affects every place
		/// that uses them.
		/// </summary>
		public static readonly ResourceFilter ONLINE = new ResourceFilter("online", r => r.IsOnline);

		public static readonly ResourceFilter ALARMS = new ResourceFilter("alarm", r => r.ResourceType == ResourceType.ALARM);


		#region Operators

		public static ResourceFilter operator &(ResourceFilter a, ResourceFilter b)
		{
			return And(a, b, Zero) as ResourceFilter;
		}

		public static ResourceFilter operator |(ResourceFilter a, ResourceFilter b)
		{
			return Or(a, b, One) as ResourceFilter;
		}

		public static ResourceFilter operator ^(ResourceFilter a, ResourceFilter b)
		{
			return Xor(a, b, Zero, One) as ResourceFilter;
		}

		public static ResourceFilter operator !(ResourceFilter a)
		{
			return Not(a, Zero, One) as ResourceFilter;
		}

		#endregion


		#region Public Properties
		/// <summary>
		/// Each read builds a fresh always-true filter that the combinators may return as their
		/// constant result.
		/// </summary>
		public static ResourceFilter One
		{
			get
			{
				return new ResourceFilter(t => true)
				{
					Name = "ONE"
				};
			}
		}

		public static ResourceFilter Zero
		{
			get
			{
				return new ResourceFilter(t => false)
				{
					Name = "ZERO"
				};
			}
		}

		#endregion


		#region Public Methods

		/// <summary>
		/// Matches only alarm resources whose current value is an AlarmStateResourceValue and whose
		/// state is among values; with no values passed, nothing matches. The filter has no name.
		/// </summary>
		public static ResourceFilter ByAlarmInternalState(params AlarmInternalState[] values)
		{
			return new ResourceFilter(resource => resource != null
			                                      && resource.ResourceType == ResourceType.ALARM
			                                      && resource.CurrentValue is AlarmStateResourceValue
			                                      && (values as IEnumerable<AlarmInternalState>).Contains(
				                                      (AlarmInternalState)resource.CurrentValue.AsObject
				                                      )
				
				);
		}
		

		public static ResourceFilter ByLabel(ResourceLabel resourceLabel)
		{
			return new ResourceFilter((string)resourceLabel,
			                          r => r.Labels.Contains(resourceLabel)
			                          );
		}

		public static ResourceFilter ByResourceType(ResourceType resourceType)
		{
			return new ResourceFilter(resourceType.ToString(),
			                          r => r.ResourceType == resourceType
			                          );
		}

		/// <summary>
		/// A null resource or a null current value fails before valueCondition is called.
		/// </summary>
		public static ResourceFilter ByResourceValueCondition(System.Predicate<IGeneralValue> valueCondition)
		{
			return new ResourceFilter(resource => resource?.CurrentValue != null
			                                      && valueCondition(resource.CurrentValue)
			                          );
		}

		/// <summary>
		/// These are plain predicates over CompactResource rather than filters; a null resource
		/// gives false.
		/// </summary>
		public static bool IsOnlineAlarm(CompactResource resource)
		{
			return resource != null
			       && resource.IsOnline
			       && resource.ResourceType == ResourceType.ALARM;
		}

		public static bool IsOnlineData(CompactResource resource)
		{
			return resource != null
			       && resource.IsOnline
			       && resource.ResourceType != ResourceType.ALARM;
		}

		#endregion


		#region Life cycle

		private ResourceFilter()
			: base()
		{
		}

		private ResourceFilter(string name, System.Predicate<IGeneralResource> filter)
			: base(name, filter)
		{
		}

		#endregion


		#region Implementation

		public ResourceFilter(System.Predicate<IGeneralResource> filter)
			: base(filter)
		{
		}

		/// <summary>
		/// Returns a ResourceFilter, so the as casts in the operators receive a non-null result.
		/// </summary>
		protected override GenericElementFilter<IGeneralResource> CreateInstance()
		{
			return new ResourceFilter();
		}

		protected override void Filter(ConfigurationFilterResult result, IGeneralResource currentIterationItem)
		{
			// Exclusion is one-way: a false entry is never set back to true here, and IsFiltered
			// then skips that resource for later filters.
			result[currentIterationItem.Coordinates] = false;
		}

		protected override IEnumerable<IGeneralResource> GetCollection(IGeneralHierarchy configuration)
		{
			return configuration.Resources();
		}

		protected override bool IsFiltered(ConfigurationFilterResult result, IGeneralResource currentIterationItem)
		{
			return !result[currentIterationItem.Coordinates];
		}

		#endregion
	}
}
