/*
 * Public RVD item of type Background. It adds two archived integer offsets, XOffset and YOffset,
 * to the position and image fields inherited from PublicRVDItem.
 */
using System;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Binarization;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.RVD {
	[Serializable]
	[ArchiveType(35021)]
	public class BackgroundItemSpecification : PublicRVDItem {
		
		private int _xOffset;
		[ArchiveProperty(100)]
		public int XOffset {
			get {return _xOffset;}
			set {_xOffset = value;}
		}
		/// <summary>
		/// Matches the ArchiveProperty id on XOffset; YOFFSET_PID below likewise matches YOffset.
		/// </summary>
		private const uint XOFFSET_PID = 100;
		
		private int _yOffset;
		[ArchiveProperty(101)]
		public int YOffset {
			get {return _yOffset;}
			set {_yOffset = value;}
		}
		private const uint YOFFSET_PID = 101;
		
		public BackgroundItemSpecification() {
		}

		[XmlIgnore]
		public override RVDType RVDType {
			get { return RVDType.Background; }
		}
	}
}
