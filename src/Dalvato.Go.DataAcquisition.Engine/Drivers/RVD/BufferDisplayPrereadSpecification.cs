/*
 * Internal RVD specification of kind BufferDisplayPreread that holds a single archived EProgram,
 * PrereadProgram, under property id 10.
 */
using System;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.RVD {
	[Serializable]
	[ArchiveType(35042)]
	public class BufferDisplayPrereadSpecification : RVDItemSpecification {
				
		private EProgram _prereadProgram;
		[ArchiveProperty(10)]
		public EProgram PrereadProgram {
			get {return _prereadProgram;}
			set {_prereadProgram = value;}
		}
		private const uint PREREAD_PROGRAM_PID = 10;
		
		
		public BufferDisplayPrereadSpecification() {
		}
		
		/// <summary>
		/// Excluded from XML because the value is fixed by the class and needs no storage.
		/// </summary>
		[XmlIgnore]
		public override InternalRVDType InternalType {
			get { return InternalRVDType.BufferDisplayPreread; }
		}
	}
}
