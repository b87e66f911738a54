using System;
using System.Linq;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Business.Lean
{
	/// <summary>
	/// Summary of an appliance built from many resources. Each flag is null until a matching
	/// category is reported, then acts as a logical OR: once true it stays true until Reset.
	/// </summary>
	public sealed class ApplianceState : IDeepCloneable<ApplianceState>, IEquatable<ApplianceState>
	{
		/// <summary>
		/// How many alarms are on.
		/// </summary>
		public AlarmCount Alarm { get; set; }

		/// <summary>
		/// Whether at least one compressor is on.
		/// <br/>
		/// Can be `null` if unknown.
		/// </summary>
		public bool? Compressor { get; set; }

		/// <summary>
		/// Whether at least one defrost is on.
		/// <br/>
		/// Can be `null` if unknown.
		/// </summary>
		public bool? Defrost { get; set; }

		/// <summary>
		/// Whether at least one door is open.
		/// <br/>
		/// Can be `null` if unknown.
		/// </summary>
		public bool? Door { get; set; }

		/// <summary>
		/// Whether at least one fan is on.
		/// <br/>
		/// Can be `null` if unknown.
		/// </summary>
		public bool? Fan { get; set; }

		public void AddCategories(ResourceCategory composite, bool value)
		{
			// None carries no category bits, so nothing changes and unknown flags stay null.
			if (composite == ResourceCategory.None)
			{
				return;
			}

			// A composite may hold several categories; each one it contains gets the same value,
			// and categories without a case below are ignored.
			foreach (var category in 
				ResourceCategoryHelper.Enumerate().Where(c => ResourceCategoryHelper.Is(composite, c)))
			{
				AddSingleCategory(category, value);
			}
		}

		void AddSingleCategory(ResourceCategory category, bool value)
		{
			switch (category)
			{
				case ResourceCategory.ActiveFan:
					// The first report sets the flag; later reports can only raise it. Example:
					// false, true, false gives true; false, false gives false.
					if (!Fan.HasValue)
					{
						Fan = value;
					}
					else if (value)
					{
						Fan = true;
					}

					break;
				case ResourceCategory.ActiveDefrost:
					if (!Defrost.HasValue)
					{
						Defrost = value;
					}
					else if (value)
					{
						Defrost = true;
					}

					break;
				case ResourceCategory.ActiveCompressor:
					if (!Compressor.HasValue)
					{
						Compressor = value;
					}
					else if (value)
					{
						Compressor = true;
					}

					break;
				case ResourceCategory.ActiveDoor:
					if (!Door.HasValue)
					{
						Door = value;
					}
					else if (value)
					{
						Door = true;
					}

					break;
			}
		}

		public object Clone()
		{
			return DeepClone();
		}

		public ApplianceState DeepClone()
		{
			return MemberwiseClone() as ApplianceState;
		}

		public bool Equals(ApplianceState other)
		{
			if (other == null)               return false;
			if (ReferenceEquals(this, other)) return true;
			return Alarm  == other.Alarm && 
				Compressor == other.Compressor &&
				Defrost    == other.Defrost &&
				Door       == other.Door &&
				Fan        == other.Fan;
		}

		public override bool Equals(object obj)
		{
			return ReferenceEquals(this, obj) || obj is ApplianceState other && Equals(other);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = Alarm.GetHashCode();
				hashCode = (hashCode * 397) ^ Compressor.GetHashCode();
				hashCode = (hashCode * 397) ^ Defrost.GetHashCode();
				hashCode = (hashCode * 397) ^ Door.GetHashCode();
				hashCode = (hashCode * 397) ^ Fan.GetHashCode();
				return hashCode;
			}
		}

		/// <summary>
		/// Back to unknown, so the next AddCategories starts from null flags and a default Alarm.
		/// </summary>
		public void Reset()
		{
			Alarm = default;
			Fan = default;
			Defrost = default;
			Compressor = default;
			Door = default;
		}
	}
}
