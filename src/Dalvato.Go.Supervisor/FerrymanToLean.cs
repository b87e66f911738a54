/*
 * Converts the last stored compact site configuration into the lean model, once. CheckAndConvert
 * returns early if a migration date is already recorded; otherwise it loads the compact site and
 * passes it to MigrateOldNetworksAndDevices. That method adds a lean network for each physical
 * interface and a template-based lean device for each physical device, unregisters those devices
 * from their old interfaces, then tags lean devices from historical profiles. Problems from every
 * step collect in one LeanResult; on success the site's validity end is clamped, the migration
 * date is stamped and the lean configuration is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Drivers;

namespace Dalvato.Go.Supervisor
{
	public class FerrymanToLean
	{
		public FerrymanToLean(TheSupervisor supervisor, DriverKeeper driverKeeper)
		{
			Supervisor = supervisor;
			DriverKeeper = driverKeeper;
		}

		/// <summary>
		/// The migration date acts as a run-once guard: it is written only when the result
		/// succeeded and a compact site existed, so a failed conversion can be attempted again on a
		/// later call.
		/// </summary>
		public LeanResult CheckAndConvert()
		{
			var migrationToLeanDate = Supervisor.Persistence.MigrationToLeanDate;
			if (migrationToLeanDate != null)
			{
				return new LeanResult { Info = { $"No conversion performed: it has already been done at {migrationToLeanDate.Value} UTC." } };
			}

			var compactSite = Supervisor.Persistence.LoadLastSite();
			var leanResult = MigrateOldNetworksAndDevices(compactSite, out bool done);

			// done is false only when no compact site was loaded; otherwise networks or devices
			// may have been added, so the runtime hierarchy is invalidated before saving.
			if (done)
			{
				Supervisor.Lean.Runtime.InvalidateHierarchy();
			}

			if (leanResult.Success && compactSite != null)
			{
				compactSite.BeginEdit();
				// We don't know how long the old configuration was run, so we only know the last instant at which the configuration was known to run fine.
				compactSite.ValidEndTime = DateTimeHelper.Min(compactSite.ValidEndTime, DateTime.Now);
				compactSite.EndEdit();
				Supervisor.Persistence.UpdateSiteHeader(compactSite);

				// Stored in UTC, which is why the early-return message labels it as UTC.
				Supervisor.Persistence.MigrationToLeanDate = DateTime.UtcNow;
			}

			// Saving depends only on success, not on whether a compact site was found.
			if (leanResult.Success)
			{
				Supervisor.Lean.InvalidateAndSave();
			}

			return leanResult;
		}

		private DriverKeeper DriverKeeper { get; }
		private TheSupervisor Supervisor { get; }

		/// <summary>
		/// Each non-automatic profile contributes its name as a custom tag to every distinct device
		/// its entries refer to; a profile named P with three entries on two devices tags each of
		/// the two devices once. Coordinates with no lean device are skipped.
		/// </summary>
		private void ApplyTagsFromHistoricalProfiles()
		{
			var historicalDataProfiles = Supervisor.HistoricalProfiles.ToList();

			var nonAutomatic = historicalDataProfiles.Where(h => !h.IsAutomatic);
			foreach (HistoricalDataProfile historicalProfile in nonAutomatic)
			{
				var tagsToAdd = historicalProfile.Select(rc => rc.DeviceCoordinates).Distinct();
				foreach (var deviceCoordinates in tagsToAdd)
				{
					var leanDevice = Supervisor.Lean.Runtime.Equipment[deviceCoordinates];
					if (leanDevice == null)
					{
						continue;
					}

					leanDevice.Template.AddCustomTag(historicalProfile.Name);
					leanDevice.EditingState.Stain();
				}
			}
		}

		/// <summary>
		/// Problems are added as non-blocking, so one bad interface or device does not stop the
		/// others from converting.
		/// </summary>
		private LeanResult MigrateOldNetworksAndDevices(CompactSite compactSite, out bool done)
		{
			var leanResult = new LeanResult();

			if (compactSite == null)
			{
				leanResult.Info.Add("No old network configuration to convert has been found.");
				done = false;
				return leanResult;
			}

			// Migrate networks
			var physicalInterfaces = compactSite.Interfaces.OfType<PhysicalInterface>().ToList();
			if (physicalInterfaces.Count == 0)
			{
				leanResult.Info.Add("No physical interfaces to convert have been found.");
			}
			foreach (PhysicalInterface physicalInterface in physicalInterfaces)
			{
				var coordinates = physicalInterface.Coordinates;
				// An existing lean equipment item at the same coordinates blocks the conversion of
				// this interface.
				if (Supervisor.Lean.Runtime.Equipment[coordinates] != null)
				{
					leanResult.NonBlockingProblems.Add($"Couldn't convert network at '{coordinates}' ('{physicalInterface}'): a lean interface with the same Id already exists.");
					continue;
				}

				if (physicalInterface.FieldBusSettings == null)
				{
					leanResult.NonBlockingProblems.Add($"Couldn't convert network at '{coordinates}' ('{physicalInterface}'): that interface does not have proper field bus settings.");
					continue;
				}

				var addInterfaceResult = Supervisor.Lean.AddNewNetwork(physicalInterface.Settings, physicalInterface.FieldBusSettings.Value, out _, coordinates);
				// InvalidSettings is checked before Success so a duplicate gets its specific
				// message instead of the generic one.
				if (addInterfaceResult.InvalidSettings)
				{
					leanResult.NonBlockingProblems.Add($"Couldn't convert network at '{coordinates}' ('{physicalInterface}'): another interface with the same settings already exists.");
					continue;
				}

				if (!addInterfaceResult.Success)
				{
					leanResult.NonBlockingProblems.Add($"Couldn't convert network at '{coordinates}' ('{physicalInterface}'): unexpected error.");
				}
			}

			// Migrate devices
			var physicalDevices = compactSite.Devices.OfType<PhysicalDevice>().ToList();
			if (physicalDevices.Count == 0)
			{
				leanResult.Info.Add("No physical devices to convert have been found.");
			}
			var devices = new List<PhysicalDevice>();
			var leanDevices = new List<LeanDevice>();
			foreach (PhysicalDevice physicalDevice in physicalDevices)
			{
				// The result is passed in and reassigned, so messages from template creation
				// accumulate in the same LeanResult; a device whose template comes back null is
				// left out entirely.
				leanResult = Supervisor.Lean.TemplateLibrary.CreateFromPhysicalDevice(physicalDevice, DriverKeeper, out var template, out var originalTemplateId, leanResult);

				if (template != null)
				{
					var leanDevice = new LeanDevice
					{
						Coordinates = physicalDevice.Coordinates,
						Template = template,
						OriginalTemplateId = originalTemplateId,
					};

					// Both lists are filled together, so index i in devices matches index i in
					// leanDevices.
					devices.Add(physicalDevice);
					leanDevices.Add(leanDevice);
				}
			}

			if (devices.Count > 0)
			{
				// Remove registrations from old data acquisition engine
				foreach (var device in devices)
				{
					// The device address is cast to uint for unregistration; devices without data
					// acquisition or a parent interface are skipped by the null-conditional calls.
					device.DataAcquisition?.ParentNetworkInterface?.UnregisterDevices(new List<uint> { (uint)device.Id.Address });
				}

				Supervisor.Lean.Runtime.Equipment.AddDevices(leanDevices);
			}

			// Runs after the devices are added so the runtime lookup can find them to tag.
			ApplyTagsFromHistoricalProfiles();

			done = true;
			return leanResult;
		}
	}
}
