/*
 * Internal RVD specification of kind Refresher that archives an unsigned RefreshTime under id 10
 * and an EProgram, RefreshProgram, under id 11.
 */
using System;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions; // EProgram
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.RVD {
	[Serializable]
	[ArchiveType(35043)]
	public class RVDRefresherItemSpecification : RVDItemSpecification {
	
		/// <summary>
		/// Stored as uint, so negative values cannot be assigned; it starts at 0 until set.
		/// </summary>
		private uint _refreshTime;
		[ArchiveProperty(10)]
		public uint RefreshTime {
			get {return _refreshTime;}
			set {_refreshTime = value;}
		}
		private const uint REFRESH_TIME_PID = 10;
		
		private EProgram _refreshProgram;
		[ArchiveProperty(11)]
		public EProgram RefreshProgram {
			get {return _refreshProgram;}
			set {_refreshProgram = value;}
		}
		private const uint REFRESH_PROGRAM_PID = 11;
		
		public RVDRefresherItemSpecification() {
		}
		
		/// <summary>
		/// The value is fixed per class, so it is kept out of XML.
		/// </summary>
		[XmlIgnore]
		public override InternalRVDType InternalType {
			get { return InternalRVDType.Refresher; }
		}
	
	}

}
