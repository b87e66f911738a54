/*
 * Delegate signatures for validating incoming byte arrays, getting and setting values on objects,
 * resolving and copying parameter models, converting gas values and matching drivers to
 * candidates.
 */
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers;

namespace Conversion {
	internal delegate bool IncomingDataValidator(byte[] incomingDatas);

	/// <summary>
	/// Maps an array of int arguments to a computed object.
	/// </summary>
	internal delegate object ArgumentsEvaluator(int[] args);

	internal delegate void ValueSetter(object mainObj, object valueObj);

	internal delegate object ValueGetter(object mainObj);

	internal delegate bool IncomingDataChecker(byte[] incomingDatas);

	internal delegate uint? ParameterIdResolver(ParameterDataModel parameterModel);

	internal delegate void ParameterCopier(ParameterDataModel parameterModel, ParameterDataModel reference);

	internal delegate short GasValueConverter(short inputValue, ushort[] gasTable);

	internal delegate bool DriverMatcher(Driver driver, object candidate);
}
