/*
 * Holds a whole site's posted form as networks, devices and resources, and answers lookups, counts
 * and checks over that tree. The private Devices and Resources properties flatten the tree again
 * on each access. Every lookup, check and normalization therefore walks the current lists in
 * network, device, resource order. The Are...Valid methods only report, while the Normalize
 * methods change resources in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    public sealed class NetworkGridPostedSiteInfo
    {
        public NetworkGridPostedSiteInfo() {PostedNetworks = new List<NetworkGridPostedNetworkInfo>();}
        public IList<NetworkGridPostedNetworkInfo> PostedNetworks { get; private set; }

        public int SelectedNetworksCount
        {
            get { return PostedNetworks.Count(n => n.Selected); }
        }

        /// <summary>
        /// Adds up the pairs of every selected network, counting duplicates each time; selected
        /// networks with 3 and 2 pairs give 5.
        /// </summary>
        public int SelectedAddressesOnSelectedNetworksCount
        {
            get { return PostedNetworks.Where(x=>x.Selected).SelectMany(x=>x.FamilyAddressPairs).Count(); }
        }


        public NetworkGridPostedNetworkInfo GetPostedNetworkInfo(string id) {
            return PostedNetworks.FirstOrDefault(n => n.Id == id);
        }

        public NetworkGridPostedDeviceInfo GetPostedDeviceInfo(string id) {
            return Devices.FirstOrDefault(d => d.Id == id);
        }

        public NetworkGridPostedResourceInfo GetPostedResourceInfo(string id) {
            return Resources.FirstOrDefault(r => r.Id == id);
        }

        /// <summary>
        /// Families are compared before addresses. Family 2 address 5 to family 2 address 3 fails,
        /// while family 1 address 9 to family 2 address 0 passes. Unselected networks are skipped,
        /// and an empty list gives true.
        /// </summary>
        public bool ScanRangeIsValid() {
            foreach (var n in PostedNetworks) {
                if (!n.Selected) continue;
                if (n.EndFamily < n.StartFamily) return false;
                if (n.EndFamily == n.StartFamily && n.EndAddress < n.StartAddress) return false;
            }
            return true;
        }

        public bool AreAlarmDelaysValid() {
            return Resources.All(
                r=>r.Delay>=0 && r.Delay<=Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.DefaultAlarmDelay.Maximum
            );
        }

        public bool AreUserDefinedAlarmsThresholdValid()
        {
            return Resources
                .Where(r1=>r1.UserDefinedAlarmThresholdHigh != null && r1.UserDefinedAlarmThresholdLow != null)
                .All(r2=>r2.UserDefinedAlarmThresholdHigh>r2.UserDefinedAlarmThresholdLow);
        }

        public void NormalizeAlarmDelays() {
            foreach (var r in Resources) {
                if (r.Delay < 0) r.Delay = 0;
                if (r.Delay > Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.DefaultAlarmDelay.Maximum) r.Delay = Dalvato.Go.BusinessObjects.Settings.GenericSettings.GenericSettings.DefaultAlarmDelay.Maximum;
            }
        }

        /// <summary>
        /// Clears only the high threshold when it is not above the low one, so low 10 and high 10
        /// leave high null. Resources with either side null are left unchanged.
        /// </summary>
        public void NormalizeUserDefinedAlarmsThresholds()
        {
            foreach (var r in Resources.Where(x =>x.UserDefinedAlarmThresholdHigh!=null && x.UserDefinedAlarmThresholdLow!=null ))
            {
                if (r.UserDefinedAlarmThresholdHigh <= r.UserDefinedAlarmThresholdLow)
                {
                    r.UserDefinedAlarmThresholdHigh = null;
                }              
            }
        }

        /// <summary>
        /// Returns the first selected device in network order, or null; it does not check that only
        /// one device is selected.
        /// </summary>
        public NetworkGridPostedDeviceInfo GetSingleDeviceSelected()
        {
            return Devices.FirstOrDefault(d => d.Selected);
        }

        #region PRIVATE
        private IEnumerable<NetworkGridPostedResourceInfo> Resources {
            get { return PostedNetworks.SelectMany(n => n.PostedDevices, (n, d) => new { n, d }).SelectMany(a => a.d.PostedResources, (a, r) => r); }
        }

        private IEnumerable<NetworkGridPostedDeviceInfo> Devices
        {
            get
            {
                return PostedNetworks.SelectMany(n => n.PostedDevices, (n, d) => d);
            }
        }
        #endregion
    }
}
