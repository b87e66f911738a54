/*
 * Lists the time fields a value can encode. The enum is archived under one type id and its list
 * under another.
 */
using System;
using System.Collections.Generic;

using Dalvato.Go.DataAcquisition.Engine.Binarization;

namespace Dalvato.Go.DataAcquisition.Engine.DataModels {
	[Serializable]
	[ArchiveType(24141U), ArchiveType(24142U, typeof(List<TimeEncode>))]
	public enum TimeEncode {
		None, Zero,
		Second, Minute, Hour,
		WeekDay, MonthDay, Month, Year
	}
}
