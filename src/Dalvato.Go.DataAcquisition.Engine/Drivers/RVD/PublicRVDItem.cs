/*
 * Abstract base for the public RVD items that stores an archived position (XPos, YPos) and two
 * image strings. It reports InternalType as Public for every subclass and leaves the concrete
 * RVDType to each subclass. The four XmlInclude attributes register the shown subclasses with
 * XmlSerializer.
 */
using System;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Binarization;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.RVD {
	
	[Serializable]
	[ArchiveType(35020)]
	[XmlInclude(typeof(ButtonItemSpecification))]
	[XmlInclude(typeof(BackgroundItemSpecification))]
	[XmlInclude(typeof(GraphicItemSpecification))]
	[XmlInclude(typeof(GeneralInfoSpecification))]
	public abstract class PublicRVDItem : RVDItemSpecification {
		
		private int _xPos;
		[ArchiveProperty(12)]
		public int XPos {
			get {return _xPos;}
			set {_xPos = value;}
		}
		private const uint XPOS_PID = 12;
		
		private int _yPos;
		[ArchiveProperty(13)]
		public int YPos {
			get {return _yPos;}
			set {_yPos = value;}
		}
		private const uint YPOS_PID = 13;

		/// <summary>
		/// Archive ids 10 and 11 go to the image strings and 12 and 13 to the position; the shown
		/// subclasses start their own ids at 100.
		/// </summary>
		private string _onOrDownImage;
		[ArchiveProperty(10)]
		public string OnOrDownImage {
			get { return _onOrDownImage; }
			set { _onOrDownImage = value; }
		}
		private const uint ON_OR_DOWN_IMAGE_PID = 10;

		private string _blinkOrUpImage;
		[ArchiveProperty(11)]
		public string OffOrUpImage {
			get { return _blinkOrUpImage; }
			set { _blinkOrUpImage = value; }
		}
		private const uint BLINK_OR_UP_IMAGE_PID = 11;

		protected PublicRVDItem() {
		}
		
		[XmlIgnore]
		public abstract RVDType RVDType {get;}
		
		[XmlIgnore]
		public override InternalRVDType InternalType {
			get { return InternalRVDType.Public; }
		}
	}
}
