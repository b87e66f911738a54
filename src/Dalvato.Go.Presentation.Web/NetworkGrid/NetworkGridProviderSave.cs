using System;
using System.Linq;
using Dalvato.Go.Business.Network;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Supervisor;

namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
	/// <summary>
	/// Saving the grid's posted user-defined names into the supervisor's current hierarchy: the posted
	/// values are written on its devices and resources in place, then the lean equipment is saved, as
	/// the supervisor applies user data from a file (ApplyUserDataFromFile).
	/// </summary>
	public static partial class NetworkGridProvider
	{
		/// <summary>Saves the posted names (the physical screen), or only the online flags (the maintenance screen, whose grid posts no names).</summary>
		public static void SaveSite(NetworkGridPostedSiteInfo postedInfo, LogicalDataChange logicalDataChange)
		{
			bool maintenance = logicalDataChange == LogicalDataChange.Maintenance_obsolete;
			SaveSite(postedInfo, !maintenance, maintenance);
		}

		/// <summary>Saves the posted names and the devices' and resources' online flags.</summary>
		public static void SaveSite(NetworkGridPostedSiteInfo postedInfo)
		{
			SaveSite(postedInfo, true, true);
		}

		private static void SaveSite(NetworkGridPostedSiteInfo postedInfo, bool withNames, bool withOnlineFlags)
		{
			IGeneralHierarchy site = TheSupervisor.Instance.GetCurrentHierarchy();
			foreach (NetworkGridPostedNetworkInfo networkInfo in postedInfo.PostedNetworks)
				foreach (NetworkGridPostedDeviceInfo deviceInfo in networkInfo.PostedDevices)
				{
					DeviceCoordinates devCoords = ConvertToDeviceCoordinates(deviceInfo.Id);
					// Ids that fail to parse or point to no device are skipped quietly.
					IGeneralDevice device = devCoords == null ? null : site.Networks.SelectMany(n => n.Devices).FirstOrDefault(d => d.Coordinates.Equals(devCoords));
					if (device == null)
						continue;

					if (withNames)
					{
						device.LongAlias = deviceInfo.Name;
						device.ShortAlias = deviceInfo.ShortName;
					}
					if (withOnlineFlags)
						device.IsOnline = deviceInfo.Selected;

					foreach (NetworkGridPostedResourceInfo resourceInfo in deviceInfo.PostedResources)
					{
						ResourceCoordinates resCoords = ConvertToResourceCoordinates(resourceInfo.Id);
						IGeneralResource resource = (ElementCoordinates)resCoords == null ? null : device.Resources.FirstOrDefault(r => r.Coordinates.Equals(resCoords));
						if (resource == null)
							continue;

						if (withNames)
						{
							resource.LongAlias = resourceInfo.Name;
							resource.ShortAlias = resourceInfo.ShortName;
							resource.ComputedAlarmDelay = TimeSpan.FromMinutes(resourceInfo.Delay);
							resource.Color = resourceInfo.Color;
							resource.ThresholdHigh = resourceInfo.UserDefinedAlarmThresholdHigh;
							resource.ThresholdLow = resourceInfo.UserDefinedAlarmThresholdLow;
						}
						if (withOnlineFlags)
							resource.IsOnline = resourceInfo.Selected;
					}
				}

			TheSupervisor.Instance.Lean.InvalidateAndSave();
		}
	}
}
