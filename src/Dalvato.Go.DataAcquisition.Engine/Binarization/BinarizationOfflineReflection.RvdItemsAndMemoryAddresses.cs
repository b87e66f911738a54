/*
 * Gives untyped access to RVD item specifications, memory addresses and memory maps: each setter
 * casts its object target to one concrete type and assigns one property from an object value, and
 * each getter returns that property as object. Each Create method builds a new instance with the
 * parameterless constructor, but only when it gets a non-null, empty Int32 array. Any other array
 * gives null. None of the methods keep state or depend on each other, so the only order needed is
 * that an instance exists before its setters run. A target of the wrong type makes the cast throw
 * InvalidCastException.
 */
using System;
using Dalvato.Go.DataAcquisition.Engine.Drivers.RVD;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    public static partial class BinarizationOfflineReflection
    {
        /// <summary>
        /// The value is unboxed, so it must be a boxed Int32. A boxed Int64 of 5 throws
        /// InvalidCastException, and a null value throws NullReferenceException, because null
        /// cannot be unboxed to a value type.
        /// </summary>
        private static void SetButtonItemYDim (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.RVD.ButtonItemSpecification)this1)
        .YDim = (System.Int32)value;}
        /// <summary>
        /// Returning the Int32 property as object boxes it, so each call allocates a new box.
        /// Callers that need the number must unbox it to Int32.
        /// </summary>
        private static object GetButtonItemYDim (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.RVD.ButtonItemSpecification)this1)
        .YDim;}
        /// <summary>
        /// A reference cast is used here, so the value must be an EProgram or a type assignable to
        /// it. A mismatch throws InvalidCastException.
        /// </summary>
        private static void SetButtonItemDownProgram (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.RVD.ButtonItemSpecification)this1)
        .DownProgram = (Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.EProgram)value;}
        private static object GetButtonItemDownProgram (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.RVD.ButtonItemSpecification)this1)
        .DownProgram;}
        /// <summary>
        /// This mirrors the DownProgram accessor above, but targets UpProgram, so the two programs
        /// are set independently on the same ButtonItemSpecification.
        /// </summary>
        private static void SetButtonItemUpProgram (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.RVD.ButtonItemSpecification)this1)
        .UpProgram = (Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.EProgram)value;}
        private static object GetButtonItemUpProgram (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.RVD.ButtonItemSpecification)this1)
        .UpProgram;}
        /// <summary>
        /// Only a non-null, zero-length array counts as a match. For example, Params = new int[0]
        /// yields a new GeneralInfoSpecification, while null or new[] { 1 } yields null, because no
        /// constructor taking arguments is offered.
        /// </summary>
        private static object CreateGeneralInfoSpecification (System.Int32[]
        Params) {if ((Params != null && Params.Length == 0))
        return (new Dalvato.Go.DataAcquisition.Engine.Drivers.RVD.GeneralInfoSpecification()); return null;}
        /// <summary>
        /// The BlinkTime value must be a boxed Int32. The cast does no range check and no
        /// conversion from other numeric types.
        /// </summary>
        private static void SetGeneralInfoBlinkTime (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.RVD.GeneralInfoSpecification)this1)
        .BlinkTime = (System.Int32)value;}
        private static object GetGeneralInfoBlinkTime (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.RVD.GeneralInfoSpecification)this1)
        .BlinkTime;}
        /// <summary>
        /// KeyPressedTime follows the same unboxing rule as BlinkTime: a boxed Int32 only, and null
        /// throws.
        /// </summary>
        private static void SetGeneralInfoKeyPressedTime (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.RVD.GeneralInfoSpecification)this1)
        .KeyPressedTime = (System.Int32)value;}
        private static object GetGeneralInfoKeyPressedTime (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.RVD.GeneralInfoSpecification)this1)
        .KeyPressedTime;}
        /// <summary>
        /// The same empty-array rule applies as for the other Create methods, so any non-empty
        /// Params gives null instead of a GraphicItemSpecification.
        /// </summary>
        private static object CreateGraphicItemSpecification (System.Int32[]
        Params) {if ((Params != null && Params.Length == 0))
        return (new Dalvato.Go.DataAcquisition.Engine.Drivers.RVD.GraphicItemSpecification()); return null;}
        /// <summary>
        /// The value is cast to ECondition, and a mismatched object throws InvalidCastException.
        /// </summary>
        private static void SetGraphicItemOnCondition (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.RVD.GraphicItemSpecification)this1)
        .OnCondition = (Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.ECondition)value;}
        private static object GetGraphicItemOnCondition (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.RVD.GraphicItemSpecification)this1)
        .OnCondition;}
        /// <summary>
        /// BlinkCondition is set separately from OnCondition, so setting one leaves the other
        /// untouched.
        /// </summary>
        private static void SetGraphicItemBlinkCondition (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.RVD.GraphicItemSpecification)this1)
        .BlinkCondition = (Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.ECondition)value;}
        private static object GetGraphicItemBlinkCondition (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.RVD.GraphicItemSpecification)this1)
        .BlinkCondition;}
        /// <summary>
        /// The unboxing cast needs exactly a boxed UInt16. A boxed Int32 such as 100 throws
        /// InvalidCastException, even though 100 fits in 16 bits, so callers must box a ushort.
        /// </summary>
        private static void SetRegisterAddressStartAddress (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.RegisterAddress)this1)
        .StartAddress = (System.UInt16)value;}
        private static object GetRegisterAddressStartAddress (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.RegisterAddress)this1)
        .StartAddress;}
        /// <summary>
        /// NumberOfRegisters follows the same boxed-UInt16 rule as StartAddress. Values are
        /// therefore limited to 0 through 65535 before they ever reach this method.
        /// </summary>
        private static void SetRegisterAddressNumberOfRegisters (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.RegisterAddress)this1)
        .NumberOfRegisters = (System.UInt16)value;}
        private static object GetRegisterAddressNumberOfRegisters (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.RegisterAddress)this1)
        .NumberOfRegisters;}
        /// <summary>
        /// The value must be a boxed Boolean. A null or an integer 1 is not accepted as true and
        /// throws instead.
        /// </summary>
        private static void SetMemoryAddressAllowShorterPacket (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryAddress)this1)
        .AllowShorterPacket = (System.Boolean)value;}
        private static object GetMemoryAddressAllowShorterPacket (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryAddress)this1)
        .AllowShorterPacket;}
        /// <summary>
        /// AllowAddressMerging uses the same Boolean unboxing rule as AllowShorterPacket and is
        /// stored independently of it.
        /// </summary>
        private static void SetMemoryAddressAllowAddressMerging (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryAddress)this1)
        .AllowAddressMerging = (System.Boolean)value;}
        private static object GetMemoryAddressAllowAddressMerging (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryAddress)this1)
        .AllowAddressMerging;}
        /// <summary>
        /// Each Modbus Create method below follows the same empty-array rule and returns its own
        /// concrete address type, boxed only as a reference in object.
        /// </summary>
        private static object CreateModbusCoilAddressH05H01 (System.Int32[]
        Params) {if ((Params != null && Params.Length == 0))
        return (new Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.ModbusCoilAddress_H05H01()); return null;}
        private static object CreateModbusCoilAddressH0FH01 (System.Int32[]
        Params) {if ((Params != null && Params.Length == 0))
        return (new Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.ModbusCoilAddress_H0FH01()); return null;}
        private static object CreateModbusDiscreteInputAddressH02 (System.Int32[]
        Params) {if ((Params != null && Params.Length == 0))
        return (new Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.ModbusDiscreteInputAddress_H02()); return null;}
        /// <summary>
        /// This returns a new ModbusInputRegisterAddress_H04Orthodox when Params is empty, and null
        /// otherwise.
        /// </summary>
        private static object CreateModbusInputRegisterAddressH04Orthodox (System.Int32[]
        Params) {if ((Params != null && Params.Length == 0))
        return (new Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.ModbusInputRegisterAddress_H04Orthodox()); return null;}
        /// <summary>
        /// This returns a new ModbusRegisterAddress_H16H04Workaround when Params is empty, and null
        /// otherwise.
        /// </summary>
        private static object CreateModbusRegisterAddressH16H04Workaround (System.Int32[]
        Params) {if ((Params != null && Params.Length == 0))
        return (new Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.ModbusRegisterAddress_H16H04Workaround()); return null;}
        private static object CreateMultiLogicalAddress (System.Int32[]
        Params) {if ((Params != null && Params.Length == 0))
        return (new Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MultiLogicalAddress()); return null;}
        /// <summary>
        /// The target is cast to LogicalAddress, and the value must be a boxed Byte. A boxed Int32
        /// of 3 throws InvalidCastException.
        /// </summary>
        private static void SetLogicalAddressOffset (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.LogicalAddress)this1)
        .Offset = (System.Byte)value;}
        private static object GetLogicalAddressOffset (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.LogicalAddress)this1)
        .Offset;}
        /// <summary>
        /// These core accessors cast to LogicalAddressCore rather than LogicalAddress. A target
        /// works only if it is a LogicalAddressCore or derives from it.
        /// </summary>
        private static void SetLogicalAddressCoreArea (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.LogicalAddressCore)this1)
        .Area = (System.Byte)value;}
        private static object GetLogicalAddressCoreArea (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.LogicalAddressCore)this1)
        .Area;}
        /// <summary>
        /// SingleSize needs a boxed Byte, so its range is 0 to 255.
        /// </summary>
        private static void SetLogicalAddressCoreSingleSize (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.LogicalAddressCore)this1)
        .SingleSize = (System.Byte)value;}
        private static object GetLogicalAddressCoreSingleSize (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.LogicalAddressCore)this1)
        .SingleSize;}
        /// <summary>
        /// The ReadOnlyVirtualMemoryAddress creator below and the WriteOnlyVirtualMemoryAddress
        /// creator further down both use the empty-array rule. Their shared VirtualMemoryAddress
        /// properties are set through the accessors that follow.
        /// </summary>
        private static object CreateReadOnlyVirtualMemoryAddress (System.Int32[]
        Params) {if ((Params != null && Params.Length == 0))
        return (new Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.ReadOnlyVirtualMemoryAddress()); return null;}
        /// <summary>
        /// The value is cast to NetworkProtocol, and an object of any other type throws
        /// InvalidCastException.
        /// </summary>
        private static void SetVirtualMemoryAddressAccessingProtocol (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.VirtualMemoryAddress)this1)
        .AccessingProtocol = (Dalvato.Go.Constants.Enums.NetworkProtocol)value;}
        private static object GetVirtualMemoryAddressAccessingProtocol (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.VirtualMemoryAddress)this1)
        .AccessingProtocol;}
        /// <summary>
        /// The request, reply-validation and data patterns are three separate CustomPattern
        /// properties. Each has its own setter, and each cast throws InvalidCastException on a
        /// mismatched type.
        /// </summary>
        private static void SetVirtualMemoryAddressRequestPattern (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.VirtualMemoryAddress)this1)
        .RequestPattern = (Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.CustomPattern)value;}
        private static object GetVirtualMemoryAddressRequestPattern (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.VirtualMemoryAddress)this1)
        .RequestPattern;}
        private static void SetVirtualMemoryAddressReplyValidationPattern (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.VirtualMemoryAddress)this1)
        .ReplyValidationPattern = (Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.CustomPattern)value;}
        private static object GetVirtualMemoryAddressReplyValidationPattern (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.VirtualMemoryAddress)this1)
        .ReplyValidationPattern;}
        private static void SetVirtualMemoryAddressDataPattern (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.VirtualMemoryAddress)this1)
        .DataPattern = (Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.CustomPattern)value;}
        private static object GetVirtualMemoryAddressDataPattern (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.VirtualMemoryAddress)this1)
        .DataPattern;}
        /// <summary>
        /// This returns a new RealMemoryMapLocationKey for an empty Params array, and null for null
        /// or non-empty input.
        /// </summary>
        private static object CreateRealMemoryMapLocationKey (System.Int32[]
        Params) {if ((Params != null && Params.Length == 0))
        return (new Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.RealMemoryMapLocationKey()); return null;}
        /// <summary>
        /// Address is an Int32 here, unlike the UInt16 register start address, so the value must be
        /// boxed as int.
        /// </summary>
        private static void SetRealMemoryMapLocationKeyAddress (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.RealMemoryMapLocationKey)this1)
        .Address = (System.Int32)value;}
        private static object GetRealMemoryMapLocationKeyAddress (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.RealMemoryMapLocationKey)this1)
        .Address;}
        /// <summary>
        /// The value is cast to System.Type, so it must be a Type object such as one returned by
        /// typeof, not a type name string.
        /// </summary>
        private static void SetMemoryMapLocationKeyTypeOfMemoryAddress (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryMapLocationKey)this1)
        .TypeOfMemoryAddress = (System.Type)value;}
        private static object GetMemoryMapLocationKeyTypeOfMemoryAddress (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryMapLocationKey)this1)
        .TypeOfMemoryAddress;}
        /// <summary>
        /// This returns a new VirtualMemoryMapLocationKey for an empty Params array, and null for
        /// null or non-empty input.
        /// </summary>
        private static object CreateVirtualMemoryMapLocationKey (System.Int32[]
        Params) {if ((Params != null && Params.Length == 0))
        return (new Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.VirtualMemoryMapLocationKey()); return null;}
        /// <summary>
        /// The value is cast to CustomPattern, the same type used by the VirtualMemoryAddress
        /// pattern accessors.
        /// </summary>
        private static void SetVirtualMemoryMapLocationKeyAccessorPattern (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.VirtualMemoryMapLocationKey)this1)
        .AccessorPattern = (Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.CustomPattern)value;}
        private static object GetVirtualMemoryMapLocationKeyAccessorPattern (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.VirtualMemoryMapLocationKey)this1)
        .AccessorPattern;}
        private static void SetVirtualMemoryMapLocationKeyAccessorProtocol (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.VirtualMemoryMapLocationKey)this1)
        .AccessorProtocol = (Dalvato.Go.Constants.Enums.NetworkProtocol)value;}
        private static object GetVirtualMemoryMapLocationKeyAccessorProtocol (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.VirtualMemoryMapLocationKey)this1)
        .AccessorProtocol;}
        /// <summary>
        /// ByteIndex must be a boxed Int32. The cast does no bounds check against any pattern
        /// length.
        /// </summary>
        private static void SetVirtualMemoryMapLocationKeyByteIndex (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.VirtualMemoryMapLocationKey)this1)
        .ByteIndex = (System.Int32)value;}
        private static object GetVirtualMemoryMapLocationKeyByteIndex (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.VirtualMemoryMapLocationKey)this1)
        .ByteIndex;}
        private static object CreateWriteOnlyVirtualMemoryAddress (System.Int32[]
        Params) {if ((Params != null && Params.Length == 0))
        return (new Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.WriteOnlyVirtualMemoryAddress()); return null;}
        /// <summary>
        /// This returns a new DRVOSAddress for an empty Params array, and null for null or
        /// non-empty input.
        /// </summary>
        private static object CreateDRVOSAddress (System.Int32[]
        Params) {if ((Params != null && Params.Length == 0))
        return (new Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.DRVOSAddress()); return null;}
        /// <summary>
        /// MultiArea must arrive as a boxed Byte, or the unboxing cast throws.
        /// </summary>
        private static void SetDRVOSAddressMultiArea (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.DRVOSAddress)this1)
        .MultiArea = (System.Byte)value;}
        private static object GetDRVOSAddressMultiArea (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.DRVOSAddress)this1)
        .MultiArea;}
        /// <summary>
        /// This Offset accessor casts to DRVOSAddress, while the Offset accessor above casts to
        /// LogicalAddress. Each works only on its own cast type or on types derived from it.
        /// </summary>
        private static void SetDRVOSAddressOffset (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.DRVOSAddress)this1)
        .Offset = (System.Byte)value;}
        private static object GetDRVOSAddressOffset (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.DRVOSAddress)this1)
        .Offset;}
        /// <summary>
        /// This returns a new LogicalAddress for an empty Params array, and null for null or
        /// non-empty input.
        /// </summary>
        private static object CreateLogicalAddress (System.Int32[]
        Params) {if ((Params != null && Params.Length == 0))
        return (new Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.LogicalAddress()); return null;}
        /// <summary>
        /// This returns a new MemoryMap for an empty Params array, and null for null or non-empty
        /// input.
        /// </summary>
        private static object CreateMemoryMap (System.Int32[]
        Params) {if ((Params != null && Params.Length == 0))
        return (new Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryMap()); return null;}
        /// <summary>
        /// The value must be the closed SerializableDictionary from MemoryMapLocationKey to
        /// MemoryMapLocation. A dictionary with other type arguments throws InvalidCastException.
        /// </summary>
        private static void SetMemoryMapMemoryLocations (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryMap)this1)
        .MemoryLocations = (Dalvato.Go.DataAcquisition.Common.SerializableDictionary<Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryMapLocationKey, Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryMapLocation>)value;}
        private static object GetMemoryMapMemoryLocations (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryMap)this1)
        .MemoryLocations;}
        /// <summary>
        /// This builds exactly the dictionary type that SetMemoryMapMemoryLocations expects. An
        /// empty Params array therefore gives an object that the setter accepts.
        /// </summary>
        private static object CreateSerializableDictionary (System.Int32[]
        Params) {if ((Params != null && Params.Length == 0))
        return (new Dalvato.Go.DataAcquisition.Common.SerializableDictionary<Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryMapLocationKey, Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryMapLocation>()); return null;}
        /// <summary>
        /// This returns a new MemoryMapLocation for an empty Params array, and null for null or
        /// non-empty input.
        /// </summary>
        private static object CreateMemoryMapLocation (System.Int32[]
        Params) {if ((Params != null && Params.Length == 0))
        return (new Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryMapLocation()); return null;}
        /// <summary>
        /// The value must be a byte array, and other array types such as int[] throw
        /// InvalidCastException.
        /// </summary>
        private static void SetMemoryMapLocationStoredData (object
        this1, object
        value) {((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryMapLocation)this1)
        .StoredData = (System.Byte[])value;}
        /// <summary>
        /// The byte array is returned as object, with no conversion applied by this method.
        /// </summary>
        private static object GetMemoryMapLocationStoredData (object
        this1) {return ((Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses.MemoryMapLocation)this1)
        .StoredData;}
    }
}
