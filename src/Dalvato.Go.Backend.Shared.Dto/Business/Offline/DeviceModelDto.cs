/*
 * Describes an instrument model: its group and name, its key, the keys of other instruments with
 * the same name, and the driver's file name.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Offline
{
	public class DeviceModelDto
	{
		/// <summary>
		/// Starts the key list empty instead of null, so callers can add to it without checking.
		/// </summary>
		public DeviceModelDto()
		{
			InstrumentKeyListForInstrumentsWithSameName = new List<int>();
		}

		public string InstrumentGroupName { get; set; }
		public string InstrumentName { get; set; }
		public int InstrumentKey { get; set; }
		public List<int> InstrumentKeyListForInstrumentsWithSameName { get; set; }
		public string DriverOriginalFileName { get; set; }
	}
}
