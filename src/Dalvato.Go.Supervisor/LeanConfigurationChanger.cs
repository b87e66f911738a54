/*
 * Applies a configuration change request to the lean runtime. DoChange resets its counters and
 * Result, rebuilds the hierarchy, evaluates each action's filter on it, and hands every matching
 * resource and its device to ManageResource. ManageResource handles four change types (acquisition
 * on or off, high and low analog thresholds, alarm delay), marks the resource's mutation flags,
 * and adds to the heavy or trivial counters. When any change was counted, the hierarchy is
 * invalidated and Result becomes Succeeded; an exception there is traced, the counters are zeroed
 * and Result becomes Error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Network.Lean;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Business.Services.Configuration;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Supervisor
{
	public sealed class LeanConfigurationChanger
	{
		private readonly LeanRuntime _runtime;
		/// <summary>
		/// Stays NothingChanged when no action produces a counted change.
		/// </summary>
		public ConfigurationChangeResponse.OverallResult Result { get; private set; } = ConfigurationChangeResponse.OverallResult.NothingChanged;

		public LeanConfigurationChanger(LeanRuntime runtime)
		{
			_runtime = runtime;
		}

		/// <summary>
		/// Heavy means acquisition was toggled or a threshold was added or removed; trivial means
		/// an existing threshold value or the alarm delay changed.
		/// </summary>
		public int HeavyChanges { get; private set; }
		public int TrivialChanges { get; private set; }

		public void DoChange(ConfigurationChangeRequest request)
		{
			TrivialChanges = 0;
			HeavyChanges = 0;
			Result = ConfigurationChangeResponse.OverallResult.NothingChanged;

			// Rebuilt first so filters see the current equipment state.
			var hierarchy = _runtime.RebuildAndGetCurrentHierarchy();

			// Let's apply the changes
			foreach (var action in request.ActionSet.Actions)
			{
				var projection = action.Filter.EvaluateOn(hierarchy);

				foreach (var coordinates in projection.ResourceCoordinates)
				{
					var resource = _runtime.Equipment[coordinates];
					// Despite its name, this holds the device object looked up by the resource's
					// device coordinates.
					var deviceCoordinates = _runtime.Equipment[coordinates.DeviceCoordinates];

					ManageResource(action, resource, deviceCoordinates);
				}
			}

			// Let's commit
			if (HeavyChanges > 0 || TrivialChanges > 0)
			{
				try
				{
					_runtime.InvalidateHierarchy();
					Result = ConfigurationChangeResponse.OverallResult.Succeeded;
				}
				catch (Exception e)
				{
					// Do not let the exception go beyond the change service
					Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Services), typeof(ConfigurationChangeResponse), nameof(DoChange), new object[] { request }, "Error while saving the new site configuration.", e);
					// Zeroed so callers do not report counts for a change that failed to commit.
					TrivialChanges = 0;
					HeavyChanges = 0;
					Result = ConfigurationChangeResponse.OverallResult.Error;
				}
			}
		}

		private void ManageResource(ConfigurationChangeRequest.ConfigurationChangeAction action, LeanResourceDescriptor resource, LeanDevice device)
		{
			int heavyChange = 0;
			int trivialChange = 0;

			switch (action.Change)
			{
				case ConfigurationChangeRequest.ChangeType.ResourceOnline:
					var oldAcquired = resource.Acquired;
					if (ParseFlag(action.Value, action.Filter.CultureInfo, out bool acquired))
					{
						resource.Acquired = acquired;
					}

					// A toggle also marks the acquisition profile as changed and updates the
					// device's supporting virtual alarms.
					if (oldAcquired != acquired)
					{
						heavyChange++;
						resource.Mutation.AcquisitionProfileChanged = true;
						// Update supporting virtuals
						device.SynchronizeVirtualAlarmsAcquiredState(resource);
					}
					break;

				case ConfigurationChangeRequest.ChangeType.HighThresholdAlarm:
					if (!resource.TheoreticalResourceType.IsAnalog())
					{
						return;
					}

					var oldMax = resource.VirtualAlarm.High.Threshold;
					// Starts equal to the old value, so a failed parse counts as no change.
					var newMax = oldMax;
					if (ParseNullableDecimal(action.Value, action.Filter.CultureInfo, out decimal? parsedMax))
					{
						newMax = parsedMax;
						resource.VirtualAlarm.High.Threshold = newMax;
						resource.Mutation.AlarmProfileChanged = true;
					}

					// null to 5 is heavy because an alarm appears or disappears; 5 to 7 is
					// trivial; 5 to 5 counts nothing, though AlarmProfileChanged was still set. An
					// empty value parses as null, so clearing a threshold is heavy.
					if (oldMax.HasValue != newMax.HasValue)
					{
						heavyChange++;
					}
					else
					{
						if (oldMax.HasValue && oldMax != newMax)
						{
							trivialChange++;
						}
					}
					break;

				case ConfigurationChangeRequest.ChangeType.LowThresholdAlarm:
					if (!resource.TheoreticalResourceType.IsAnalog())
					{
						return;
					}

					var oldMin = resource.VirtualAlarm.Low.Threshold;
					var newMin = oldMin;
					if (ParseNullableDecimal(action.Value, action.Filter.CultureInfo, out var parsedMin))
					{
						newMin = parsedMin;
						resource.VirtualAlarm.Low.Threshold = newMin;
						resource.Mutation.AlarmProfileChanged = true;
					}

					if (oldMin.HasValue != newMin.HasValue)
					{
						heavyChange++;
					}
					else
					{
						if (oldMin.HasValue && oldMin != newMin)
						{
							trivialChange++;
						}
					}
					break;

				case ConfigurationChangeRequest.ChangeType.AlarmDelay:
					if (resource.TheoreticalResourceType != ResourceType.Alarm)
						// We cannot call for DigitalAlarm because there are resources in the lean
						// model with its TheoreticalResourceType set as DigitalAlarm despite of
						// being real alarms.
					{
						return;
					}

					var oldValue = resource.AlarmDelay.TotalMinutes(GenericSettings.DefaultAlarmDelay);
					var newValue = oldValue;
					if (ParseNullableDecimal(action.Value, action.Filter.CultureInfo, out var parsedDelay))
					{
						// Convert.ToInt32 rounds to the nearest even integer, so 2.5 becomes 2 and
						// 3.5 becomes 4; an empty value gives 0. Only the stored delay is clamped
						// to the default setting's minimum and maximum.
						newValue = Convert.ToInt32(parsedDelay.GetValueOrDefault());
						resource.AlarmDelay = TimeSpan.FromMinutes(newValue.Between(GenericSettings.DefaultAlarmDelay.Minimum, GenericSettings.DefaultAlarmDelay.Maximum));
					}

					if (oldValue != newValue)
					{
						resource.Mutation.AcquisitionProfileChanged = true;
						trivialChange++;
					}
					break;

				// Unknown change types are traced and skip the counters and the device update.
				default:
					Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Services), typeof(ConfigurationChangeResponse), nameof(ManageResource), new object[] { action, resource, device }, $"Unrecognized change type: {action.Change}");
					return;
			}

			// Any counted change makes the device redefine virtual resources that depend on this
			// resource and marks it as edited.
			if (heavyChange > 0 || trivialChange > 0)
			{
				device.DefineDependentVirtualResources(resource.Id);
				device.EditingState.Stain();
			}

			HeavyChanges += heavyChange;
			TrivialChanges += trivialChange;
		}

		/// <summary>
		/// On a failed parse the out value is false and the method returns false.
		/// </summary>
		private bool ParseFlag(string value, CultureInfo culture, out bool newValue)
		{
			newValue = false;
			bool parsed = Business.Presentation.Presentation.Facade.DataValueParser(value, DataValueType.Boolean, culture, out object parsedValue);
			if (parsed)
			{
				newValue = (bool)parsedValue;
			}

			return parsed;
		}

		/// <summary>
		/// An empty or null string succeeds with null, which callers treat as removing the
		/// threshold.
		/// </summary>
		private bool ParseNullableDecimal(string value, CultureInfo culture, out decimal? newValue)
		{
			newValue = null;
			if (string.IsNullOrEmpty(value))
			{
				return true;
			}

			bool parsed = Business.Presentation.Presentation.Facade.DataValueParser(value, DataValueType.Number, culture, out object parsedValue);
			if (parsed)
			{
				newValue = (decimal)parsedValue;
			}

			return parsed;
		}
	}
}
