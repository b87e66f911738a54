/*
 * Bundles the aggregated-historical flag, a configuration filter set built from the given filters,
 * a hide-empty-items flag and the selected site projection. ExcludeEmptyItems on the filter set is
 * kept in step with _hideEmptyItems. The setter copies the field into any new set, and the getter
 * creates a set lazily if none exists.
 */
using Dalvato.Go.Business.Filters;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    public sealed class NetworkGridSettings
    {
        public NetworkGridSettings(bool aggregatedHistorical,params ConfigurationFilter[] filters)
        {
            AggreagtedHistorical = aggregatedHistorical;
            // _hideEmptyItems is still false here, so the new set gets ExcludeEmptyItems false.
            FilterSet = new ConfigurationFilterSet(filters);
        }

        public bool AggreagtedHistorical
        {
            get;
            set;
        }

        private ConfigurationFilterSet _filterSet;

        public ConfigurationFilterSet FilterSet
        {
            get
            {
                _filterSet = _filterSet ?? new ConfigurationFilterSet{ExcludeEmptyItems = _hideEmptyItems};
                return _filterSet;
            }

            private set
            {
                _filterSet = value;
                if(value!=null)
                    _filterSet.ExcludeEmptyItems = _hideEmptyItems;
            }
        }

        private bool _hideEmptyItems;

        public bool HideEmptyItems
        {
            get
            {
                return FilterSet!=null?FilterSet.ExcludeEmptyItems:_hideEmptyItems;
            }
            set
            {
                _hideEmptyItems=value;
                FilterSet.ExcludeEmptyItems = value;
            }
        }

        public SiteProjection Selected { get; set; }
    }
}
