using System;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Business.Profiles
{
	public sealed class HistoricalAlarmProfile : ITemporalProfile
	{
		private TimeInterval _absolute;
		private HistoricalIntervalType _historicalIntervalType = HistoricalIntervalType.ALL;

		public HistoricalAlarmProfile()
		{
			// Assigning Absolute also sets IsAbsolute, so a new profile is absolute from BaseDate
			// to construction time despite the ALL default.
			Absolute = new TimeInterval(ProfileConstants.BaseDate, DateTime.Now);
		}

		public TimeInterval Absolute
		{
			get { return _absolute; }
			set
			{
				_absolute	= value;
				// Every assignment switches the profile to absolute mode. IsAbsolute must be
				// cleared afterwards to use a relative type.
				IsAbsolute	= true;
			}
		}

		public HistoricalIntervalType HistoricalIntervalType
		{
			get { return IsAbsolute
				             ? HistoricalIntervalType.Absolute
				             : _historicalIntervalType; }

			// This does not clear IsAbsolute; while it is set, the getter still reports Absolute.
			set { _historicalIntervalType = value; }
		}

		public TimeInterval Interval
		{
			get
			{
				// Relative intervals are recomputed on every read, ending at the current time. The
				// type must have an entry in INTERVAL_MAP.
				return !IsAbsolute
				       ? new TimeInterval(DateTime.Now - ProfileConstants.INTERVAL_MAP[HistoricalIntervalType], DateTime.Now)
				       : Absolute;
			}
		}

		/// <summary>Determina l'uso di un intervallo assoluto.</summary>
		public bool IsAbsolute { get; set; }

		/// <summary>Flag di visualizzazione allarmi già riconosciuti.</summary>
		public bool ShowSuppressedToo { get; set; }
	}
}
