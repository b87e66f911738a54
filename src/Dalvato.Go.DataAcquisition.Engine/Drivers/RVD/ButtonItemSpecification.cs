/*
 * Public RVD item of type VirtualButton. It archives its size (XDim, YDim) and two EPrograms,
 * DownProgram and UpProgram, on top of the position and image fields from PublicRVDItem.
 */
using System;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.RVD {
	[Serializable]
	[ArchiveType(35023)]
	public class ButtonItemSpecification : PublicRVDItem {
		
		private int _xDim;
		[ArchiveProperty(102)]
		public int XDim {
			get {return _xDim;}
			set {_xDim = value;}
		}
		private const uint XDIM_PID = 102;
		
		private int _yDim;
		[ArchiveProperty(103)]
		public int YDim {
			get {return _yDim;}
			set {_yDim = value;}
		}
		private const uint YDIM_PID = 103;
		
		private EProgram _downProgram;
		/// <summary>
		/// Archive ids do not follow declaration order: the programs take 100 and 101, while the
		/// dimensions above take 102 and 103. Reordering the fields therefore does not change these
		/// ids.
		/// </summary>
		[ArchiveProperty(100)]
		public EProgram DownProgram {
			get {return _downProgram;}
			set {_downProgram = value;}
		}
		private const uint DOWN_PROGRAM_PID = 100;
		
		private EProgram _upProgram;
		[ArchiveProperty(101)]
		public EProgram UpProgram {
			get {return _upProgram;}
			set {_upProgram = value;}
		}
		private const uint UP_PROGRAM_PID = 101;
		
		public ButtonItemSpecification() {
		}

		[XmlIgnore]
		public override RVDType RVDType {
			get { return RVDType.VirtualButton; }
		}
	}
}
