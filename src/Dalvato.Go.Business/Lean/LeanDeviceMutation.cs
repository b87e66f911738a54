/*
 * Tracks whether a device's acquisition profile changed, merging a device-level flag with
 * per-resource flags from its template, plus a flag for virtual alarm resources.
 */
using System.Linq;
using JetBrains.Annotations;

namespace Dalvato.Go.Business.Lean
{
	public sealed class LeanDeviceMutation
	{
		[CanBeNull]
		private readonly LeanDevice _device;

		private bool _acquisitionProfileChanged;

		public bool AcquisitionProfileChanged
		{
			// A null device, template or resource list counts as no resource change.
			get => _acquisitionProfileChanged ||
				(_device?.Template?.GetResources()?.Any(r => r.Mutation.AcquisitionProfileChanged) ?? false);
			set
			{
				_acquisitionProfileChanged = value;
				// Setting false also clears every resource flag so the getter reports false;
				// setting true leaves resources untouched.
				if (value || _device?.Template == null) return;
				foreach (var resource in _device.Template.GetResources())
				{
					resource.Mutation.AcquisitionProfileChanged = false;
				}
			}
		}

		public bool VirtualAlarmResourcesChanged { get; set; }

		public LeanDeviceMutation(LeanDevice device) => _device = device;
	}
}
