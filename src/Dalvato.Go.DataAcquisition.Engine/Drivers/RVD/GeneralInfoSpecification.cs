/*
 * Public RVD item of type GeneralInfo that carries two archived integers, BlinkTime and
 * KeyPressedTime, under ids 100 and 101.
 */
using System;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Binarization;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.RVD {
	[Serializable]
	[ArchiveType(35024)]
	public class GeneralInfoSpecification : PublicRVDItem {
		/// <summary>
		/// Both values stay 0 until set, since nothing in the class initialises them.
		/// </summary>
		private int _blinkTime;
		[ArchiveProperty(100)]
		public int BlinkTime {
			get {return _blinkTime;}
			set {_blinkTime = value;}
		}
		private const uint BLINK_TIME_PID = 100;
		
		private int _keyPressedTime;
		[ArchiveProperty(101)]
		public int KeyPressedTime {
			get {return _keyPressedTime;}
			set {_keyPressedTime = value;}
		}
		private const uint KEY_PRESSED_TIME_PID = 101;

		public GeneralInfoSpecification() {
		}

		[XmlIgnore]
		public override RVDType RVDType {
			get { return RVDType.GeneralInfo; }
		}
	}
}
