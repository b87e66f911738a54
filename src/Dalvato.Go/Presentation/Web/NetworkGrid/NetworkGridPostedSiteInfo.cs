/*
 * Gathers what the network grid posts back as a tree of networks, their devices and each device's
 * resources, and answers queries about that tree. The private Devices and Resources properties
 * flatten the tree across all networks, selected or not. The Get methods search these by Id; they
 * return null when nothing matches and the first match when Ids repeat. The validation methods
 * report on posted values without changing them. The Normalize methods rewrite the same resource
 * objects in place so that the matching checks then pass.
 */
namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    using System.Collections.Generic;
    using System.Linq;

    using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
    using Dalvato.Go.Common.DataTypes;

    public sealed class NetworkGridPostedSiteInfo
    {
        public NetworkGridPostedSiteInfo()
        {
            this.PostedNetworks = new List<NetworkGridPostedNetworkInfo>();
        }

        public IList<NetworkGridPostedNetworkInfo> PostedNetworks { get; private set; }

        public int SelectedNetworksCount
        {
            get { return this.PostedNetworks.Count(n => n.Selected); }
        }

        public int SelectedAddressesOnSelectedNetworksCount
        {
            // Counts family and address pairs only on selected networks, so a selected network
            // with an empty pair list adds nothing.
            get { return this.PostedNetworks.Where(x => x.Selected).SelectMany(x => x.FamilyAddressPairs).Count(); }
        }

        private IEnumerable<NetworkGridPostedResourceInfo> Resources
        {
            get
            {
                // Yields resources in list order: network by network, then device by device.
                return this.PostedNetworks.SelectMany(
                    n => n.PostedDevices,
                    (n, d) => new { n, d }).SelectMany(a => a.d.PostedResources, (a, r) => r);
            }
        }

        private IEnumerable<NetworkGridPostedDeviceInfo> Devices
        {
            get { return this.PostedNetworks.SelectMany(n => n.PostedDevices, (n, d) => d); }
        }

        public NetworkGridPostedNetworkInfo GetPostedNetworkInfo(string id)
        {
            return this.PostedNetworks.FirstOrDefault(n => n.Id == id);
        }

        public NetworkGridPostedDeviceInfo GetPostedDeviceInfo(string id)
        {
            return this.Devices.FirstOrDefault(d => d.Id == id);
        }

        public NetworkGridPostedResourceInfo GetPostedResourceInfo(string id)
        {
            return this.Resources.FirstOrDefault(r => r.Id == id);
        }

        /// <summary>
        /// Family is compared first and address second. A start of (2, 9) and an end of (3, 1)
        /// passes because the family rises, while (2, 9) to (2, 4) fails. Unselected networks are
        /// skipped, and an empty list returns true.
        /// </summary>
        public bool ScanRangeIsValid()
        {
            foreach (var network in this.PostedNetworks)
            {
                if (network.Selected == false)
                {
                    continue;
                }

                if (network.EndFamily < network.StartFamily)
                {
                    return false;
                }

                if (network.EndFamily == network.StartFamily && network.EndAddress < network.StartAddress)
                {
                    return false;
                }
            }

            return true;
        }

        public bool AreAlarmDelaysValid()
        {
            // Checks every resource, including those under unselected devices and networks. The
            // allowed range is 0 to the maximum, both ends included. No resources gives true.
            return this.Resources.All(r => r.Delay >= 0 && r.Delay <= GenericSettings.DefaultAlarmDelay.Maximum);
        }

        public bool AreUserDefinedAlarmsThresholdValid()
        {
            // Only resources with both thresholds set are checked. High must be strictly greater
            // than low, so low 5 with high 5 fails.
            return this.Resources.Where(r1 => r1.UserDefinedAlarmThresholdHigh.HasValue && r1.UserDefinedAlarmThresholdLow.HasValue).All(r2 => r2.UserDefinedAlarmThresholdHigh.Value > r2.UserDefinedAlarmThresholdLow.Value);
        }

        public void NormalizeAlarmDelays()
        {
            foreach (var resource in this.Resources)
            {
                if (resource.Delay < 0)
                {
                    resource.Delay = 0;
                }

                if (resource.Delay > GenericSettings.DefaultAlarmDelay.Maximum)
                {
                    resource.Delay = GenericSettings.DefaultAlarmDelay.Maximum;
                }
            }
        }

        public void NormalizeUserDefinedAlarmsThresholds()
        {
            foreach (var resource in this.Resources.Where(x => x.UserDefinedAlarmThresholdHigh.HasValue && x.UserDefinedAlarmThresholdLow.HasValue))
            {
                // Only the high threshold is cleared, so low 5 with high 3 becomes low 5 with no
                // high. The resource then drops out of the threshold check.
                if (resource.UserDefinedAlarmThresholdHigh <= resource.UserDefinedAlarmThresholdLow)
                {
                    resource.UserDefinedAlarmThresholdHigh = null;
                }
            }
        }

        public NetworkGridPostedDeviceInfo GetSingleDeviceSelected()
        {
            // Returns the first selected device across all networks, or null if none is selected;
            // any later selected devices are ignored.
            return this.Devices.FirstOrDefault(r => r.Selected);
        }
    }
}
