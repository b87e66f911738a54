/*
 * Converts resource and device coordinates to the string form used for alarms, and converts alarm
 * strings back into resource coordinates. The string layout itself is left to the Build and Split
 * methods of Alarms.Constants. ToAlarm and ToResource are extension methods, while ToDevice is
 * called as a plain static method.
 */
using Dalvato.Go.Alarms;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Business.Helpers
{
	public static class AlarmCoordinatesHelper
	{
		public static string ToAlarm(this ResourceCoordinates coordinates)
		{
			string interfaceId = coordinates.NetworkInterfaceId.ToString();
			string deviceId = coordinates.DeviceId.ToString();
			string resourceId = coordinates.ResourceId.ToString();
			return Dalvato.Go.Alarms.Constants.BuildAlarmCoordinates(interfaceId, deviceId, resourceId);
		}

		public static string ToDevice(DeviceCoordinates coordinates)
		{
            string interfaceId = coordinates.InterfaceCoordinates.ToString();
			string deviceId = coordinates.DeviceId.ToString();
			return Dalvato.Go.Alarms.Constants.BuildDeviceCoordinates(interfaceId, deviceId);
		}

		public static ResourceCoordinates ToResource(this string alarmCoordinates)
		{
			string interfaceId;
			string deviceId;
			string resourceId;
			Dalvato.Go.Alarms.Constants.SplitAlarmCoordinates(alarmCoordinates, out interfaceId, out deviceId, out resourceId);
			// The interface part goes through int.Parse, so a non-numeric interface segment throws
			// FormatException instead of yielding coordinates.
			return new ResourceCoordinates(int.Parse(interfaceId), DeviceId.Parse(deviceId), ResourceId.Parse(resourceId));
		}
	}
}
