/*
 * Internal RVD specification of kind Initialization that holds two archived EPrograms: RvdEnable
 * under id 10 and RvdDisable under id 11.
 */
using System;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.RVD {
	[Serializable]
	[ArchiveType(35041)]
	public class RvdInitializationItemSpecification : RVDItemSpecification {
		
		private EProgram _rvdEnable;
		[ArchiveProperty(10)]
		public EProgram RvdEnable {
			get {return _rvdEnable;}
			set {_rvdEnable = value;}
		}
		private const uint RVD_ENABLE_PID = 10;
		
		private EProgram _rvdDisable;
		[ArchiveProperty(11)]
		public EProgram RvdDisable {
			get {return _rvdDisable;}
			set {_rvdDisable = value;}
		}
		private const uint RVD_DISABLE_PID = 11;
		
		/// <summary>
		/// Both programs stay null until their setters are called.
		/// </summary>
		public RvdInitializationItemSpecification() {
		}
		
		[XmlIgnore]
		public override InternalRVDType InternalType {
			get { return InternalRVDType.Initialization; }
		}
	}
}
