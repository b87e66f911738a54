using Dalvato.Go.Business.Network;


namespace Dalvato.Go.Business.Filters
{
	/// <summary>
	/// Filter is a VERY GENERIC and LOOSE class for finding what
	/// you want in a given SiteConfiguration. Typically can be used to
	/// find a Resource or a Device somewhere down the Site structure.
	/// 
	/// Developers should know what they are doing when using this class.
	/// </summary>
	public abstract class ConfigurationFilter
	{
		#region Public static methods

		public static ConfigurationFilterSet operator +(ConfigurationFilter a, ConfigurationFilter b)
		{
			// Builds a new set, so neither operand is changed; if a and b are the same filter, the
			// set holds it once.
			return new ConfigurationFilterSet() + a + b;
		}

		#endregion


		#region Private properties

		private IGeneralHierarchy _attunedSite;

		#endregion


		#region Internal properties

		internal IGeneralHierarchy AttunedSite
		{
			get { return _attunedSite; }
			set
			{
				_attunedSite = value;
				// Assigning null only clears the reference and keeps the collection built for the
				// previous site.
				if (value != null)
				{
					CreateAttunedCollection();
				}
			}
		}

		#endregion


		#region Public properties

		public string Name { get; set; }


		/// <summary>
		/// The filter can be turned off (no effect) if the Switch is Disabled.
		/// Permits to implement grouping filters without restructuring the way a set
		/// of filters is used in a piece of code where the filter is actually applied.
		/// </summary>
		public FilterSwitch Switch { get; set; }
		
		#endregion


		#region Internal methods and functions

		internal abstract void Apply(ConfigurationFilterResult result);
		
		internal abstract void ApplyTo(ConfigurationFilterResult result, IGeneralHierarchy configuration);
		#endregion


		#region Protected methods

		protected ConfigurationFilter()
		{
			// New filters default to ConditionMet, which keeps only items that satisfy the
			// condition.
			Switch = FilterSwitch.ConditionMet;
		}

		#endregion

		protected abstract void CreateAttunedCollection();
		
		public override string ToString()
		{
			// May return null when no name was assigned.
			return Name;
		}
	}
}
