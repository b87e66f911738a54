/*
 * Eleven boolean flags that name which parts of a device changed, with field-by-field value
 * equality and preset values. The presets come from the all-false default combined with Inverse,
 * so Equals, GetHashCode and Inverse must all cover the same flags for comparisons and presets to
 * agree.
 */
namespace Dalvato.Go.Business.Lean
{
	public struct LeanDeviceChanges
	{
		/// <summary>
		/// Computed on each read: None has every flag false, so inverting it sets all eleven flags
		/// true.
		/// </summary>
		public static LeanDeviceChanges All => None.Inverse();

		/// <summary>
		/// Only AllButIdentity and ModelOnly are stored; All and AllButModel are recomputed on each
		/// read, and None is never assigned here.
		/// </summary>
		static LeanDeviceChanges()
		{
			// Setting only DeviceIdentity and then inverting gives every flag true except
			// DeviceIdentity.
			AllButIdentity = new LeanDeviceChanges
			{
				DeviceIdentity = true
			}.Inverse();
			ModelOnly = new LeanDeviceChanges
			{
				Model = true
			};
		}

		public static LeanDeviceChanges AllButIdentity { get; }

		/// <summary>
		/// ModelOnly inverted, so every flag is true except Model.
		/// </summary>
		public static LeanDeviceChanges AllButModel => ModelOnly.Inverse();

		public static LeanDeviceChanges ModelOnly { get; }

		/// <summary>
		/// Never assigned, so it keeps the default struct value with all flags false.
		/// </summary>
		public static LeanDeviceChanges None { get; }

		public bool AlarmDelays { get; set; }

		public bool AlarmMetadata { get; set; }

		public bool DeviceCategories { get; set; }

		public bool DeviceFile { get; set; }

		public bool DeviceIdentity { get; set; }

		public bool DeviceImage { get; set; }

		public bool DeviceInfo { get; set; }

		public bool Model { get; set; }

		public bool PointGroups { get; set; }

		public bool ResourceMetadata { get; set; }

		public bool VirtualAlarmThresholds { get; set; }

		public static bool operator !=(LeanDeviceChanges a, LeanDeviceChanges b) => !a.Equals(b);

		public static bool operator ==(LeanDeviceChanges a, LeanDeviceChanges b) => a.Equals(b);

		/// <summary>
		/// Two values are equal only when all eleven flags match; the == and != operators both
		/// delegate here.
		/// </summary>
		public bool Equals(LeanDeviceChanges other)
		{
			return AlarmDelays == other.AlarmDelays &&
				AlarmMetadata == other.AlarmMetadata &&
				DeviceCategories == other.DeviceCategories &&
				DeviceFile == other.DeviceFile &&
				DeviceIdentity == other.DeviceIdentity &&
				DeviceImage == other.DeviceImage &&
				DeviceInfo == other.DeviceInfo &&
				Model == other.Model &&
				PointGroups == other.PointGroups &&
				ResourceMetadata == other.ResourceMetadata &&
				VirtualAlarmThresholds == other.VirtualAlarmThresholds;
		}

		public override bool Equals(object obj)
		{
			return obj is LeanDeviceChanges changes && Equals(changes);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Each step multiplies the running hash by 397 and XORs the next flag, with
				// overflow ignored under unchecked; using the same fields as Equals keeps equal
				// values hashing alike.
				var hashCode = AlarmDelays.GetHashCode();
				hashCode = (hashCode * 397) ^ AlarmMetadata.GetHashCode();
				hashCode = (hashCode * 397) ^ DeviceCategories.GetHashCode();
				hashCode = (hashCode * 397) ^ DeviceFile.GetHashCode();
				hashCode = (hashCode * 397) ^ DeviceIdentity.GetHashCode();
				hashCode = (hashCode * 397) ^ DeviceImage.GetHashCode();
				hashCode = (hashCode * 397) ^ DeviceInfo.GetHashCode();
				hashCode = (hashCode * 397) ^ Model.GetHashCode();
				hashCode = (hashCode * 397) ^ PointGroups.GetHashCode();
				hashCode = (hashCode * 397) ^ ResourceMetadata.GetHashCode();
				hashCode = (hashCode * 397) ^ VirtualAlarmThresholds.GetHashCode();
				return hashCode;
			}
		}

		/// <summary>
		/// Builds a new value with every flag negated; the current value is left as it is.
		/// </summary>
		public LeanDeviceChanges Inverse() => new LeanDeviceChanges
		{
			AlarmDelays               = !AlarmDelays,
			AlarmMetadata             = !AlarmMetadata,
			DeviceInfo                = !DeviceInfo,
			DeviceCategories          = !DeviceCategories,
			DeviceFile                = !DeviceFile,
			DeviceIdentity            = !DeviceIdentity,
			DeviceImage               = !DeviceImage,
			Model                     = !Model,
			PointGroups               = !PointGroups,
			ResourceMetadata          = !ResourceMetadata,
			VirtualAlarmThresholds = !VirtualAlarmThresholds
		};
	}
}
