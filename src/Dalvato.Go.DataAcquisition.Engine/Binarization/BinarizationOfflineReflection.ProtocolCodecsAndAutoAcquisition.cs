#pragma warning disable
namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    public static partial class BinarizationOfflineReflection
    {
        /// <summary>
        /// Casts the instance to CpbFixedByte and returns FixedByte as object, boxed if it is a
        /// value type. An instance of another type throws InvalidCastException, and a null instance
        /// throws NullReferenceException when the property is read.
        /// </summary>
        private static object GetCpbFixedByteValue(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.CpbFixedByte)instance).FixedByte;
        }
        /// <summary>
        /// Every factory in this file follows the same rule: the arguments array must be non-null
        /// and empty. For example, null or new int[] { 5 } makes the method return null instead of
        /// throwing, so callers have to check the result before passing it to a setter.
        /// </summary>
        private static object CreateCpbCrcMicronet(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0) return null;
            return new global::Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.CpbCrcMicronet();
        }
        private static object CreateCpbDataExtraction(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0) return null;
            return new global::Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.CpbDataExtraction();
        }
        private static void SetCpbDataExtractionDataIndex(object instance, object value)
        {
            // Unboxing needs a boxed int exactly: a boxed long or short throws
            // InvalidCastException even if the number fits, and a null value throws
            // NullReferenceException. No range check is made here, so zero or a negative index
            // reaches the property unchanged.
            int converted = (int)value;
            ((Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.CpbDataExtraction)instance).DataIndex = converted;
        }
        private static object GetCpbDataExtractionDataIndex(object instance)
        {
            // Boxes the int, so each call allocates a new object. Comparing two results with
            // reference equality is false even when the indexes match.
            return ((Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.CpbDataExtraction)instance).DataIndex;
        }
        private static object CreateCpbIgnoreByte(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0) return null;
            return new global::Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.CpbIgnoreByte();
        }
        private static void SetCpbIgnoreByteNumberOfIgnoredBytes(object instance, object value)
        {
            // Same unboxing rule as the data index setter: only a boxed int is accepted. Zero or a
            // negative count is passed through without checking.
            int converted = (int)value;
            ((Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.CpbIgnoreByte)instance).NumberOfIgnoredBytes = converted;
        }
        private static object GetCpbIgnoreByteNumberOfIgnoredBytes(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.CpbIgnoreByte)instance).NumberOfIgnoredBytes;
        }
        private static object CreateCpbIgnoreSize(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0) return null;
            return new global::Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.CpbIgnoreSize();
        }
        private static object CreateCpbLengthMicronet(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0) return null;
            return new global::Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.CpbLengthMicronet();
        }
        private static object CreateCpbMicronetSourceAddress(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0) return null;
            return new global::Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.CpbMicronetSourceAddress();
        }
        private static object CreateCpbMicronetTargetAddress(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0) return null;
            return new global::Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.CpbMicronetTargetAddress();
        }
        private static object CreateCustomPattern(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0) return null;
            return new global::Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.CustomPattern();
        }
        private static object CreateMicronetNetworkCoordinates(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0) return null;
            return new global::Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.MicronetNetworkCoordinates();
        }
        private static void SetMicronetNetworkCoordinatesSenderAddress(object instance, object value)
        {
            // Unboxing to uint fails for a boxed int: a value built as (object)5 throws
            // InvalidCastException, while (object)5u is accepted. The caller must box the exact
            // unsigned type.
            uint converted = (uint)value;
            ((Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.MicronetNetworkCoordinates)instance).SenderAddress = converted;
        }
        private static object GetMicronetNetworkCoordinatesSenderAddress(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.MicronetNetworkCoordinates)instance).SenderAddress;
        }
        /// <summary>
        /// Casts to NetworkCoordinates rather than to a Micronet or Modbus type, so it accepts any
        /// instance whose runtime type is NetworkCoordinates or derives from it.
        /// </summary>
        private static void SetNetworkCoordinatesTargetAddress(object instance, object value)
        {
            uint converted = (uint)value;
            ((Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.NetworkCoordinates)instance).TargetAddress = converted;
        }
        private static object GetNetworkCoordinatesTargetAddress(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.NetworkCoordinates)instance).TargetAddress;
        }
        private static object CreateModbusNetworkCoordinates(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0) return null;
            return new global::Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs.ModbusNetworkCoordinates();
        }
        private static object CreateAnagraphicRecord(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0) return null;
            // From here the factories build types from the Drivers namespace instead of
            // ProtocolCodecs, and they follow the same empty-arguments rule.
            return new global::Dalvato.Go.DataAcquisition.Engine.Drivers.AnagraphicRecord();
        }
        private static void SetAnagraphicRecordInstrumentName(object instance, object value)
        {
            // A reference cast on a string: null passes through and clears the name, and any
            // non-string object throws InvalidCastException.
            string converted = (string)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.AnagraphicRecord)instance).InstrumentName = converted;
        }
        private static object GetAnagraphicRecordInstrumentName(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.AnagraphicRecord)instance).InstrumentName;
        }
        private static void SetAnagraphicRecordParamManagerName(object instance, object value)
        {
            string converted = (string)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.AnagraphicRecord)instance).ParamManagerName = converted;
        }
        private static object GetAnagraphicRecordParamManagerName(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.AnagraphicRecord)instance).ParamManagerName;
        }
        private static void SetAnagraphicRecordParametersVisibilitySummary(object instance, object value)
        {
            // The cast accepts only a value of ParametersVisibilitySummary; anything else throws
            // before the record is touched.
            Dalvato.Go.DataAcquisition.Engine.Drivers.ParametersVisibilitySummary converted = (Dalvato.Go.DataAcquisition.Engine.Drivers.ParametersVisibilitySummary)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.AnagraphicRecord)instance).ParametersVisibilitySummary = converted;
        }
        private static object GetAnagraphicRecordParametersVisibilitySummary(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.AnagraphicRecord)instance).ParametersVisibilitySummary;
        }
        private static object CreateAutoAcquisitionBody(int[] arguments)
        {
            // Returns the body with whatever defaults its constructor gives. Its dictionaries are
            // filled through the setters below, usually with collections from the dictionary
            // factories further down.
            if (arguments == null || arguments.Length != 0) return null;
            return new global::Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody();
        }
        private static void SetAutoAcquisitionBodyResources(object instance, object value)
        {
            // The cast needs the exact closed generic type SerializableDictionary<uint,
            // ResourceSpecification>, or a type derived from it. A plain Dictionary, or one keyed
            // by int, throws InvalidCastException.
            Dalvato.Go.DataAcquisition.Common.SerializableDictionary<uint, Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification> converted = (Dalvato.Go.DataAcquisition.Common.SerializableDictionary<uint, Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification>)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody)instance).Resources = converted;
        }
        private static object GetAutoAcquisitionBodyResources(object instance)
        {
            // Returns what the property holds with no conversion. The caller must cast the result
            // back to the same closed generic type to use it.
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody)instance).Resources;
        }
        private static void SetAutoAcquisitionBodyNetCommands(object instance, object value)
        {
            // Net commands are keyed by uint like resources, so the two dictionaries have the same
            // key type. Their value types differ, and the casts keep them from being swapped.
            Dalvato.Go.DataAcquisition.Common.SerializableDictionary<uint, Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification> converted = (Dalvato.Go.DataAcquisition.Common.SerializableDictionary<uint, Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification>)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody)instance).NetCommands = converted;
        }
        private static object GetAutoAcquisitionBodyNetCommands(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody)instance).NetCommands;
        }
        private static void SetAutoAcquisitionBodyWriteOperations(object instance, object value)
        {
            // Write operations and write arguments are keyed by string, unlike resources and net
            // commands. A uint-keyed dictionary given here fails the cast.
            Dalvato.Go.DataAcquisition.Common.SerializableDictionary<string, Dalvato.Go.DataAcquisition.Engine.Drivers.WriteSpecification> converted = (Dalvato.Go.DataAcquisition.Common.SerializableDictionary<string, Dalvato.Go.DataAcquisition.Engine.Drivers.WriteSpecification>)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody)instance).WriteOperations = converted;
        }
        private static object GetAutoAcquisitionBodyWriteOperations(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody)instance).WriteOperations;
        }
        private static void SetAutoAcquisitionBodyWriteArguments(object instance, object value)
        {
            Dalvato.Go.DataAcquisition.Common.SerializableDictionary<string, Dalvato.Go.DataAcquisition.Engine.Drivers.WriteArgumentSpecification> converted = (Dalvato.Go.DataAcquisition.Common.SerializableDictionary<string, Dalvato.Go.DataAcquisition.Engine.Drivers.WriteArgumentSpecification>)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody)instance).WriteArguments = converted;
        }
        private static object GetAutoAcquisitionBodyWriteArguments(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody)instance).WriteArguments;
        }
        private static void SetAutoAcquisitionBodyPreDiscoveryProgram(object instance, object value)
        {
            // All four program hooks have the type EProgram, so the cast cannot tell them apart.
            // Which hook is set depends only on which setter is called, and passing a program to
            // the wrong one is not detected here.
            Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.EProgram converted = (Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.EProgram)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody)instance).PreDiscoveryProgram = converted;
        }
        private static object GetAutoAcquisitionBodyPreDiscoveryProgram(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody)instance).PreDiscoveryProgram;
        }
        private static void SetAutoAcquisitionBodyPreAcquisitionLoopProgram(object instance, object value)
        {
            Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.EProgram converted = (Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.EProgram)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody)instance).PreAcquisitionLoopProgram = converted;
        }
        private static object GetAutoAcquisitionBodyPreAcquisitionLoopProgram(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody)instance).PreAcquisitionLoopProgram;
        }
        private static void SetAutoAcquisitionBodyOnStartAcquisitionProgram(object instance, object value)
        {
            // Sets the program stored for the start of acquisition. It is a separate property from
            // the pre-acquisition-loop program above.
            Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.EProgram converted = (Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.EProgram)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody)instance).OnStartAcquisitionProgram = converted;
        }
        private static object GetAutoAcquisitionBodyOnStartAcquisitionProgram(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody)instance).OnStartAcquisitionProgram;
        }
        private static void SetAutoAcquisitionBodyOnStopAcquisitionProgram(object instance, object value)
        {
            // Sets the stop-acquisition hook with the same EProgram cast; null is accepted because
            // EProgram is reached by a reference-type cast.
            Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.EProgram converted = (Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.EProgram)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody)instance).OnStopAcquisitionProgram = converted;
        }
        private static object GetAutoAcquisitionBodyOnStopAcquisitionProgram(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody)instance).OnStopAcquisitionProgram;
        }
        /// <summary>
        /// Each of the four dictionary factories returns an empty collection whose type matches one
        /// AutoAcquisitionBody setter exactly. For example, the object from this method passes the
        /// cast in SetAutoAcquisitionBodyResources, but it throws in
        /// SetAutoAcquisitionBodyNetCommands.
        /// </summary>
        private static object CreateResourceSpecificationDictionary(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0) return null;
            return new global::Dalvato.Go.DataAcquisition.Common.SerializableDictionary<uint, Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification>();
        }
        private static object CreateNetCommandSpecificationDictionary(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0) return null;
            return new global::Dalvato.Go.DataAcquisition.Common.SerializableDictionary<uint, Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification>();
        }
        private static object CreateWriteSpecificationDictionary(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0) return null;
            // Builds the string-keyed collection expected by
            // SetAutoAcquisitionBodyWriteOperations.
            return new global::Dalvato.Go.DataAcquisition.Common.SerializableDictionary<string, Dalvato.Go.DataAcquisition.Engine.Drivers.WriteSpecification>();
        }
        private static object CreateWriteArgumentSpecificationDictionary(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0) return null;
            return new global::Dalvato.Go.DataAcquisition.Common.SerializableDictionary<string, Dalvato.Go.DataAcquisition.Engine.Drivers.WriteArgumentSpecification>();
        }
        private static object CreateAuxiliaryBody(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0) return null;
            return new global::Dalvato.Go.DataAcquisition.Engine.Drivers.AuxiliaryBody();
        }
        private static object CreateBooleanWriteArgumentSpecification(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0) return null;
            // The accessors that follow cast to WriteArgumentSpecification, so they work on any
            // object of that type or a type derived from it.
            return new global::Dalvato.Go.DataAcquisition.Engine.Drivers.BooleanWriteArgumentSpecification();
        }
        private static void SetWriteArgumentSpecificationId(object instance, object value)
        {
            // A null Id is accepted and assigned, because the string cast lets null through.
            string converted = (string)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.WriteArgumentSpecification)instance).Id = converted;
        }
        private static object GetWriteArgumentSpecificationId(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.WriteArgumentSpecification)instance).Id;
        }
        private static void SetWriteArgumentSpecificationLowBound(object instance, object value)
        {
            // LowBound and HighBound share the ECondition type and are set on their own. Nothing
            // here checks that the low bound is below the high bound or that both are present.
            Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.ECondition converted = (Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.ECondition)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.WriteArgumentSpecification)instance).LowBound = converted;
        }
        private static object GetWriteArgumentSpecificationLowBound(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.WriteArgumentSpecification)instance).LowBound;
        }
        private static void SetWriteArgumentSpecificationHighBound(object instance, object value)
        {
            Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.ECondition converted = (Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.ECondition)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.WriteArgumentSpecification)instance).HighBound = converted;
        }
        private static object GetWriteArgumentSpecificationHighBound(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.WriteArgumentSpecification)instance).HighBound;
        }
        private static void SetWriteArgumentSpecificationDescription(object instance, object value)
        {
            // DictionaryEntry is the Drivers type named in full, not
            // System.Collections.DictionaryEntry. A System.Collections.DictionaryEntry value
            // throws InvalidCastException here.
            Dalvato.Go.DataAcquisition.Engine.Drivers.DictionaryEntry converted = (Dalvato.Go.DataAcquisition.Engine.Drivers.DictionaryEntry)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.WriteArgumentSpecification)instance).Description = converted;
        }
        private static object GetWriteArgumentSpecificationDescription(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.WriteArgumentSpecification)instance).Description;
        }
        private static object CreateCompilerConfigurationCore(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0) return null;
            return new global::Dalvato.Go.DataAcquisition.Engine.Drivers.CompilerConfigurationCore();
        }
        private static void SetCompilerConfigurationCoreUseRTCSheet(object instance, object value)
        {
            // Unboxing to bool? gives three results: a null value becomes null, a boxed true
            // becomes true, and a boxed false becomes false. Any other boxed type, such as a boxed
            // int 1, throws InvalidCastException.
            bool? converted = (bool?)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.CompilerConfigurationCore)instance).UseRTCSheet = converted;
        }
        private static object GetCompilerConfigurationCoreUseRTCSheet(object instance)
        {
            // Boxing a bool? that has no value yields a null reference, and one holding true boxes
            // as a plain bool. Callers therefore see either null or a boxed bool, never a boxed
            // nullable.
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.CompilerConfigurationCore)instance).UseRTCSheet;
        }
        private static void SetCompilerConfigurationCoreIgnoreModbusREV(object instance, object value)
        {
            bool? converted = (bool?)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.CompilerConfigurationCore)instance).IgnoreModbusREV = converted;
        }
        private static object GetCompilerConfigurationCoreIgnoreModbusREV(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.CompilerConfigurationCore)instance).IgnoreModbusREV;
        }
        private static void SetCompilerConfigurationCoreReadingContiguousOnly(object instance, object value)
        {
            // Same three-state nullable rule for the contiguous-reading flag: null means unset,
            // not false.
            bool? converted = (bool?)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.CompilerConfigurationCore)instance).ReadingContiguousOnly = converted;
        }
        private static object GetCompilerConfigurationCoreReadingContiguousOnly(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.CompilerConfigurationCore)instance).ReadingContiguousOnly;
        }
        private static void SetCompilerConfigurationCoreIsThirdPartySimplifiedModel(object instance, object value)
        {
            bool? converted = (bool?)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.CompilerConfigurationCore)instance).IsThirdPartySimplifiedModel = converted;
        }
        private static object GetCompilerConfigurationCoreIsThirdPartySimplifiedModel(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.CompilerConfigurationCore)instance).IsThirdPartySimplifiedModel;
        }
        private static void SetCompilerConfigurationCoreRemoveParameters(object instance, object value)
        {
            // Unset, true and false all stay distinct here, and the same holds for every nullable
            // flag on CompilerConfigurationCore.
            bool? converted = (bool?)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.CompilerConfigurationCore)instance).RemoveParameters = converted;
        }
        private static object GetCompilerConfigurationCoreRemoveParameters(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.CompilerConfigurationCore)instance).RemoveParameters;
        }
        private static void SetCompilerConfigurationCoreRemoveRVD(object instance, object value)
        {
            // Follows the same bool? unboxing as the other flags, so passing null clears the
            // setting rather than throwing.
            bool? converted = (bool?)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.CompilerConfigurationCore)instance).RemoveRVD = converted;
        }
        private static object GetCompilerConfigurationCoreRemoveRVD(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.CompilerConfigurationCore)instance).RemoveRVD;
        }
        private static void SetCompilerConfigurationCoreAreParametersFiltered(object instance, object value)
        {
            // The last flag setter in the file uses the same nullable cast: null is accepted, and
            // a non-bool object throws InvalidCastException before any assignment.
            bool? converted = (bool?)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.CompilerConfigurationCore)instance).AreParametersFiltered = converted;
        }
    }
}
#pragma warning restore
