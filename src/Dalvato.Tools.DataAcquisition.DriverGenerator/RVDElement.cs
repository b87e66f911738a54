/*
 * Holds one element's code, X/Y position, on and off bitmaps and friendly name.
 */
using System;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator {
	public class RVDElement : ICode {
		public RVDElement() { }
		public Int32 Code { get; set; }
		public Int32 X { get; set; }
		public Int32 Y { get; set; }
		public String BitmapOn { get; set; }
		public String BitmapOff { get; set; }
		public String FriendlyName { get; set; }
	}
}
