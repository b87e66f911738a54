/*
 * Builds a DetectionSequence one rule at a time. Each AddStandardRule call parses strings to
 * unsigned integers, picks one of two rule types by network protocol and creates the rule by
 * reflection through its uint[] constructor. Clear must run first, since only Clear creates the
 * sequence that rules are appended to and that the property returns.
 */
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using System;
using System.Collections.Generic;
using System.Reflection;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
	public class DetectionRulesCompiler : Processor
	{
		private DetectionSequence _detectionSequence;

		public DetectionRulesCompiler()
		{
		}

		public void Clear()
		{
			this._detectionSequence = new DetectionSequence();
		}

		/// <summary>
		/// Values that fail to parse are reported with errorSection and left out, but the rule is
		/// still built from the rest, added, and the method returns false. Example: {"3","x","7"}
		/// adds a rule over {3, 7} and returns false.
		/// </summary>
		public bool AddStandardRule<MicronetRule, ModbusRule>(string[] values, NetworkProtocol protocol, string errorSection)
		{
			bool result = true;
			List<uint> detectionValues = new List<uint>();
			int i = 0;

			// Convert values to uint
			foreach (string strvalue in values)
			{
				uint? value = StringConversions.ToUInt32(strvalue);
				if (!value.HasValue)
				{
					Error error = new Error(Localization.GET_INVALID_DETECTION_VALUE, new string[] { strvalue, errorSection });
					this.AddNotification(error);
					result = false;
					continue;
				}
				
				detectionValues.Add(value.Value);
			}

			// Convert values to uint[]
			uint[] detectionArray = new uint[ detectionValues.Count ];

			i = 0;
			foreach ( uint value in detectionValues )
			{
				detectionArray[i] = detectionValues[i];
				i++;
			}

			// Convert protocol to type
			Type protocolType;
			// Only Micronet and Modbus are handled; any other protocol throws, after value errors
			// have already been recorded.
			switch (protocol)
			{
				case NetworkProtocol.Micronet:
					protocolType = typeof(MicronetRule);
					break;

				case NetworkProtocol.Modbus:
					protocolType = typeof(ModbusRule);
					break;

				default:
					throw new Exception("Invalid network protocol");
			}

			// Get new object for the rule type
			Type[] parameterTypes = new Type[ 1 ] { typeof( uint[] ) };
			// The chosen type needs a public constructor taking exactly uint[] and must derive
			// from DetectionRule, otherwise this throws instead of returning false.
			ConstructorInfo constructor = protocolType.GetConstructor(parameterTypes);
			if (constructor != null)
			{
				DetectionRule rule = (DetectionRule)constructor.Invoke(new object[] { detectionArray });
				this._detectionSequence.Add( rule );
			}
			else
			{
				throw new Exception("Constructor not found by reflection");
			}

			return result;
		}

		/// <summary>
		/// Picks the constructor matching the runtime types of the given arguments and invokes it,
		/// returning null when no such constructor exists.
		/// </summary>
		private object _LegacyConstructMicronetRule(Type ruleType, object[] parameters)
		{
			Type[] types = new Type[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				types[i] = parameters[i].GetType();
			}
			
			ConstructorInfo info = ruleType.GetConstructor(types);
			
			if (info == null)
				return null;
			return info.Invoke(parameters);
		}

		public DetectionSequence DetectionSequence
		{
			get
			{
				return this._detectionSequence;
			}
		}
	}
}
