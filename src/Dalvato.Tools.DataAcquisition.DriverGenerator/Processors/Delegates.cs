/*
 * Declares delegate signatures for callbacks used by the processors, plus a compiler status enum.
 * Each delegate fixes the parameters and result a callback must match; out parameters return a
 * second value to the caller.
 */
using System.Collections.Generic;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.Drivers.RVD;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    /// <summary>
    /// The callee sets the signature through the out parameter and can add entries to the list
    /// passed in.
    /// </summary>
    public delegate void ConstructorGetter<T>(T obj, out string ctorSignature, List<Pair<string, object>> args);

    public delegate bool SyntaxChecker(string key);
 
    public delegate bool CustomLimitProcessor(string item, Limitations driver);

    public delegate MemoryAddress MemoryAddressBuilderFunction(uint address, uint index);

    /// <summary>
    /// Only types derived from RVDItemSpecification are accepted as T.
    /// </summary>
    public delegate Error SpecProcessor<T>(ExcelSheet sheet, string itemId, T spec)
                                            where T : RVDItemSpecification;

    public delegate List<string> RTCWriteListOverrider();

    /// <summary>
    /// A status value for the driver compiler, from ready, through running, to an error or a
    /// created driver.
    /// </summary>
    public enum DriverCompilerStatus
    {
        ReadyToStart,
        Running,
        ErrorDetected,
        DriverSuccessFullyCreated
    }
}
