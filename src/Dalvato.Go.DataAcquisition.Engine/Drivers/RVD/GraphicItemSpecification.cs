/*
 * Public RVD item of type GraphicItem. It pairs the inherited images and position with two
 * archived ECondition values, OnCondition and BlinkCondition.
 */
using System;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.RVD {
	[Serializable]
	[ArchiveType(35022)]
	public class GraphicItemSpecification : PublicRVDItem {
		/// <summary>
		/// Reference fields start as null and the class never assigns them itself, so reading
		/// OnCondition or BlinkCondition before a setter runs returns null.
		/// </summary>
		private ECondition _onCondition;
		[ArchiveProperty(100)]
		public ECondition OnCondition {
			get {return _onCondition;}
			set {_onCondition = value;}
		}
		private const uint ON_CONDITION_PID = 100;
		
		private ECondition _blinkCondition;
		[ArchiveProperty(101)]
		public ECondition BlinkCondition {
			get {return _blinkCondition;}
			set {_blinkCondition = value;}
		}
		private const uint BLINK_CONDITION_PID = 101;

		public GraphicItemSpecification() {
		}

		[XmlIgnore]
		public override RVDType RVDType {
			get { return RVDType.GraphicItem; }
		}
	}
}
