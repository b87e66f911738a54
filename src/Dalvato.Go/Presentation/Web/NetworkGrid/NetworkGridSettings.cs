/*
 * Holds the options that steer NetworkGridProvider: the filter set evaluated at each grid level,
 * whether empty items are hidden, and whether data is aggregated historical. The filter set is
 * created lazily when absent, and each creation or assignment copies the hide-empty flag into its
 * ExcludeEmptyItems.
 */
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Business.Network;

namespace Dalvato.Go.Presentation.Web.NetworkGrid {
    /// <summary>
    /// Defines how to build 'grid' result (for website).
    /// </summary>
    public sealed class NetworkGridSettings {
        #region Public Readonly Instance Properties

        private bool _hideEmptyItems;
        
        private ConfigurationFilterSet _filterSet;
        public ConfigurationFilterSet FilterSet {
            get {
                if (_filterSet == null) {
                    _filterSet = new ConfigurationFilterSet {
                        ExcludeEmptyItems = _hideEmptyItems
                    };
                }
                return _filterSet;
            }
            private set {
                _filterSet = value;
                // Any non-null set passed in has its ExcludeEmptyItems overwritten from the stored
                // flag.
                if (value != null) {
                    _filterSet.ExcludeEmptyItems = _hideEmptyItems;
                }
            }
        }

		public bool HideEmptyItems {
			get {
				return FilterSet != null ? FilterSet.ExcludeEmptyItems : _hideEmptyItems;
			}
			// Stores the flag and, through the FilterSet getter, creates the set if needed before
			// writing to it, so both stay in step.
			set {
				_hideEmptyItems = value;
				FilterSet.ExcludeEmptyItems = value;
			}
		}

	    public SiteProjection Selected { get; set; }

		#endregion

        #region Public Configuration Properties

        public bool AggreagtedHistorical { get; set; }
        
        #endregion

        #region Public Methods

		public NetworkGridSettings(bool aggregatedHistorical, params ConfigurationFilter[] filters) {
			AggreagtedHistorical = aggregatedHistorical;
			// The flag copied here is still false, so HideEmptyItems has to be set after
			// construction to take effect, as GetSiteAlarms does.
			FilterSet = new ConfigurationFilterSet(filters);
        }

        #endregion
    }
}
