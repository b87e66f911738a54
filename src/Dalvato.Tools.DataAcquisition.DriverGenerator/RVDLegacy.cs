/*
 * Groups one RVDGeneral with elements and buttons keyed by integer; all three start empty, and the
 * two dictionaries cannot be replaced from outside.
 */
using System;
using System.Collections.Generic;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator {
	public class RVDLegacy {
		public RVDLegacy() {
			General = new RVDGeneral();
			Elements = new Dictionary<Int32, RVDElement>();
			Buttons = new Dictionary<Int32, RVDButton>();
		}

		public RVDGeneral General { get; set; }
		public Dictionary<Int32, RVDElement> Elements { get; private set; }
		public Dictionary<Int32, RVDButton> Buttons { get; private set; }
	}
}
