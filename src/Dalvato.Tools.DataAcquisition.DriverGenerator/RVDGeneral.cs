/*
 * Holds general settable values: background image, position, offsets, blink and key press times,
 * and a Policarbonate number.
 */
using System;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator {
	public class RVDGeneral {
		public Int32 Policarbonate { get; set; }
		public String BackgroundImage { get; set; }

		public Int32 Left { get; set; }
		public Int32 Top { get; set; }
		public Int32 BlinkTime { get; set; }
		public Int32 KeyPressTime { get; set; }
		public Int32 OffsetX { get; set; }
		public Int32 OffsetY { get; set; }
	}
}
