/*
 * Supplies typed construction and property access for a fixed set of model types through untyped
 * delegates (object factories, setters and getters), so a caller can build and fill objects
 * without knowing their static types. Each factory takes an int array and builds its type only
 * when that array is non-null and empty; otherwise it returns null. Each setter first casts the
 * incoming object to the exact property type, then casts the instance to its owning class and
 * assigns. Each getter casts the instance and returns the property as object. A caller creates an
 * instance with a factory and then passes that same instance to the matching setters and getters,
 * because a mismatched instance or value type makes a cast throw.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.Drivers.RVD;
using Dalvato.Go.DataAcquisition.Engine.Proxies;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    public static partial class BinarizationOfflineReflection
    {
        /// <summary>
        /// An empty array is the only accepted argument shape. new int[0] yields an empty list,
        /// while null or new[] { 1 } yields null rather than throwing, so callers must check the
        /// result for null.
        /// </summary>
        private static object CreateRvdItemSpecificationList(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }
            return new List<RVDItemSpecification>();
        }

        /// <summary>
        /// Uses the same gate as the other factories. The new specification starts with its
        /// property defaults, which any later setter calls overwrite.
        /// </summary>
        private static object CreateStringWriteArgumentSpecification(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }
            return new StringWriteArgumentSpecification();
        }

        /// <summary>
        /// Creates the object that the EncodingPattern and LiveTime accessors below cast their
        /// instance to. A non-empty arguments array returns null instead.
        /// </summary>
        private static object CreateTimeWriteArgumentSpecification(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }
            return new TimeWriteArgumentSpecification();
        }

        private static void SetTimeEncodingPattern(object instance, object value)
        {
            // This is a reference cast. A null value passes through and clears the pattern, but a
            // value of another collection type, such as a TimeEncode array, throws
            // InvalidCastException before the assignment runs.
            List<TimeEncode> typedValue = (List<TimeEncode>)value;
            ((TimeWriteArgumentSpecification)instance).EncodingPattern = typedValue;
        }

        private static object GetTimeEncodingPattern(object instance)
        {
            return ((TimeWriteArgumentSpecification)instance).EncodingPattern;
        }

        private static void SetTimeLiveTime(object instance, object value)
        {
            // Unboxes to bool. A null value throws NullReferenceException and a boxed non-bool
            // throws InvalidCastException, and LiveTime stays unchanged in both cases.
            bool typedValue = (bool)value;
            ((TimeWriteArgumentSpecification)instance).LiveTime = typedValue;
        }

        private static object GetTimeLiveTime(object instance)
        {
            // The bool is boxed on each call, so two results compared with == as object are
            // different references even when both hold true. Compare with Equals or unbox first.
            return ((TimeWriteArgumentSpecification)instance).LiveTime;
        }

        /// <summary>
        /// Creates the instance that the Anagraphics accessors below cast to. Like the other
        /// factories, it returns null unless arguments is an empty array.
        /// </summary>
        private static object CreateAnagraphics(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }
            return new Anagraphics();
        }

        private static void SetAnagraphicsCompilerVersion(object instance, object value)
        {
            // The value cast runs before the instance cast, so a wrong value type throws before
            // the instance is checked at all.
            CompilerVersion typedValue = (CompilerVersion)value;
            ((Anagraphics)instance).CompilerVersion = typedValue;
        }

        private static object GetAnagraphicsCompilerVersion(object instance)
        {
            return ((Anagraphics)instance).CompilerVersion;
        }

        private static void SetAnagraphicsGenerationDateAsTicks(object instance, object value)
        {
            // Unboxing needs an exact boxed long. A boxed int such as 5 throws
            // InvalidCastException even though 5 fits in a long, so callers must box ticks as
            // long.
            long typedValue = (long)value;
            ((Anagraphics)instance).GenerationDateAsTicks = typedValue;
        }

        private static object GetAnagraphicsGenerationDateAsTicks(object instance)
        {
            return ((Anagraphics)instance).GenerationDateAsTicks;
        }

        private static void SetAnagraphicsOriginalFilename(object instance, object value)
        {
            string typedValue = (string)value;
            ((Anagraphics)instance).OriginalFilename = typedValue;
        }

        private static object GetAnagraphicsOriginalFilename(object instance)
        {
            return ((Anagraphics)instance).OriginalFilename;
        }

        private static void SetAnagraphicsGenerationGuid(object instance, object value)
        {
            // Guid is a struct, so a null value throws NullReferenceException here instead of
            // clearing the field.
            Guid typedValue = (Guid)value;
            ((Anagraphics)instance).GenerationGuid = typedValue;
        }

        private static object GetAnagraphicsGenerationGuid(object instance)
        {
            return ((Anagraphics)instance).GenerationGuid;
        }

        private static void SetAnagraphicsDetectionSequence(object instance, object value)
        {
            DetectionSequence typedValue = (DetectionSequence)value;
            ((Anagraphics)instance).DetectionSequence = typedValue;
        }

        private static object GetAnagraphicsDetectionSequence(object instance)
        {
            return ((Anagraphics)instance).DetectionSequence;
        }

        private static void SetAnagraphicsNetworkProtocol(object instance, object value)
        {
            NetworkProtocol typedValue = (NetworkProtocol)value;
            ((Anagraphics)instance).NetworkProtocol = typedValue;
        }

        private static object GetAnagraphicsNetworkProtocol(object instance)
        {
            return ((Anagraphics)instance).NetworkProtocol;
        }

        private static void SetAnagraphicsAnagraphicLookup(object instance, object value)
        {
            // The cast needs these exact generic arguments. A dictionary with any other key or
            // value type throws InvalidCastException.
            SerializableDictionary<IdentityCode, AnagraphicRecord> typedValue = (SerializableDictionary<IdentityCode, AnagraphicRecord>)value;
            ((Anagraphics)instance).AnagraphicLookup = typedValue;
        }

        private static object GetAnagraphicsAnagraphicLookup(object instance)
        {
            return ((Anagraphics)instance).AnagraphicLookup;
        }

        private static void SetAnagraphicsModels(object instance, object value)
        {
            // A null value passes through and clears Models. Any array of another element type
            // fails the cast.
            IdentityCode[] typedValue = (IdentityCode[])value;
            ((Anagraphics)instance).Models = typedValue;
        }

        private static object GetAnagraphicsModels(object instance)
        {
            return ((Anagraphics)instance).Models;
        }

        private static void SetAnagraphicsBasicTimeout(object instance, object value)
        {
            // Unboxes to uint?. Null sets BasicTimeout to no value, a boxed uint 500 sets 500, and
            // a boxed int 500 throws InvalidCastException.
            uint? typedValue = (uint?)value;
            ((Anagraphics)instance).BasicTimeout = typedValue;
        }

        private static object GetAnagraphicsBasicTimeout(object instance)
        {
            return ((Anagraphics)instance).BasicTimeout;
        }

        private static void SetAnagraphicsRxBufferSize(object instance, object value)
        {
            // Same nullable rule as BasicTimeout: null clears the size, and only a boxed uint is
            // accepted otherwise.
            uint? typedValue = (uint?)value;
            ((Anagraphics)instance).RxBufferSize = typedValue;
        }

        private static object GetAnagraphicsRxBufferSize(object instance)
        {
            return ((Anagraphics)instance).RxBufferSize;
        }

        private static void SetAnagraphicsTxBufferSize(object instance, object value)
        {
            // Same nullable rule as RxBufferSize, applied to TxBufferSize.
            uint? typedValue = (uint?)value;
            ((Anagraphics)instance).TxBufferSize = typedValue;
        }

        private static object GetAnagraphicsTxBufferSize(object instance)
        {
            return ((Anagraphics)instance).TxBufferSize;
        }

        private static void SetAnagraphicsLimitations(object instance, object value)
        {
            Limitations typedValue = (Limitations)value;
            ((Anagraphics)instance).Limitations = typedValue;
        }

        private static object GetAnagraphicsLimitations(object instance)
        {
            return ((Anagraphics)instance).Limitations;
        }

        private static void SetAnagraphicsConfigurationCore(object instance, object value)
        {
            CompilerConfigurationCore typedValue = (CompilerConfigurationCore)value;
            ((Anagraphics)instance).ConfigurationCore = typedValue;
        }

        private static object GetAnagraphicsConfigurationCore(object instance)
        {
            return ((Anagraphics)instance).ConfigurationCore;
        }

        private static void SetAnagraphicsMaskNumber(object instance, object value)
        {
            // Same uint? unboxing rule as the buffer sizes: null leaves MaskNumber without a
            // value.
            uint? typedValue = (uint?)value;
            ((Anagraphics)instance).MaskNumber = typedValue;
        }

        private static object GetAnagraphicsMaskNumber(object instance)
        {
            return ((Anagraphics)instance).MaskNumber;
        }

        /// <summary>
        /// Builds the same dictionary type that SetAnagraphicsAnagraphicLookup casts to, so this
        /// result can be passed to that setter directly.
        /// </summary>
        private static object CreateAnagraphicRecordDictionary(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }
            return new SerializableDictionary<IdentityCode, AnagraphicRecord>();
        }

        /// <summary>
        /// The Parameter accessors below cast to ParameterSpecification, so they accept this
        /// instance only if its class converts to that type.
        /// </summary>
        private static object CreateBooleanParameterSpecification(int[] arguments)
        {
            if (arguments == null || arguments.Length != 0)
            {
                return null;
            }
            return new BooleanParameterSpecification();
        }

        private static void SetParameterId(object instance, object value)
        {
            // Id is a plain uint, unlike the nullable limit references. Null throws
            // NullReferenceException and a boxed int throws InvalidCastException.
            uint typedValue = (uint)value;
            ((ParameterSpecification)instance).Id = typedValue;
        }

        private static object GetParameterId(object instance)
        {
            return ((ParameterSpecification)instance).Id;
        }

        private static void SetParameterLabel(object instance, object value)
        {
            string typedValue = (string)value;
            ((ParameterSpecification)instance).Label = typedValue;
        }

        private static object GetParameterLabel(object instance)
        {
            return ((ParameterSpecification)instance).Label;
        }

        /// <summary>
        /// DictionaryEntry is whatever type the Dalvato namespaces declare here. The cast requires
        /// that exact type.
        /// </summary>
        private static void SetParameterDescription(object instance, object value)
        {
            DictionaryEntry typedValue = (DictionaryEntry)value;
            ((ParameterSpecification)instance).Description = typedValue;
        }

        private static object GetParameterDescription(object instance)
        {
            return ((ParameterSpecification)instance).Description;
        }

        private static void SetParameterResourceId(object instance, object value)
        {
            // A null value passes through the cast if ResourceIdProxy is a class, but a value of
            // any other type throws before the instance is touched.
            ResourceIdProxy typedValue = (ResourceIdProxy)value;
            ((ParameterSpecification)instance).ResourceId = typedValue;
        }

        private static object GetParameterResourceId(object instance)
        {
            return ((ParameterSpecification)instance).ResourceId;
        }

        private static void SetParameterMeasurementUnitCondition(object instance, object value)
        {
            // The getter and setter use the same MeasurementUnitConditionz member, so a value set
            // here reads back through GetParameterMeasurementUnitCondition.
            ECondition typedValue = (ECondition)value;
            ((ParameterSpecification)instance).MeasurementUnitConditionz = typedValue;
        }

        private static object GetParameterMeasurementUnitCondition(object instance)
        {
            return ((ParameterSpecification)instance).MeasurementUnitConditionz;
        }

        private static void SetParameterMeasurementUnitPreview(object instance, object value)
        {
            string[] typedValue = (string[])value;
            ((ParameterSpecification)instance).MeasurementUnitPreview = typedValue;
        }

        private static object GetParameterMeasurementUnitPreview(object instance)
        {
            return ((ParameterSpecification)instance).MeasurementUnitPreview;
        }

        private static void SetParameterAccessClasses(object instance, object value)
        {
            // The cast needs an int array. A uint array or a List of int throws
            // InvalidCastException, and null clears AccessClasses.
            int[] typedValue = (int[])value;
            ((ParameterSpecification)instance).AccessClasses = typedValue;
        }

        private static object GetParameterAccessClasses(object instance)
        {
            return ((ParameterSpecification)instance).AccessClasses;
        }

        private static void SetParameterGroupsMask(object instance, object value)
        {
            // Needs a boxed ulong. A boxed uint or long mask throws InvalidCastException, so widen
            // to ulong before boxing.
            ulong typedValue = (ulong)value;
            ((ParameterSpecification)instance).GroupsMask = typedValue;
        }

        private static object GetParameterGroupsMask(object instance)
        {
            return ((ParameterSpecification)instance).GroupsMask;
        }

        private static void SetParameterValueAccessCoordinates(object instance, object value)
        {
            AccessCoordinates typedValue = (AccessCoordinates)value;
            ((ParameterSpecification)instance).ValueAccessCoordinates = typedValue;
        }

        private static object GetParameterValueAccessCoordinates(object instance)
        {
            return ((ParameterSpecification)instance).ValueAccessCoordinates;
        }

        private static void SetParameterHigherLimitReference(object instance, object value)
        {
            // Null clears the reference. HigherLimit itself is set separately through
            // SetParameterHigherLimit, and nothing here ties the two values together.
            uint? typedValue = (uint?)value;
            ((ParameterSpecification)instance).HigherLimitReference = typedValue;
        }

        private static object GetParameterHigherLimitReference(object instance)
        {
            return ((ParameterSpecification)instance).HigherLimitReference;
        }

        private static void SetParameterHigherLimit(object instance, object value)
        {
            DataValue typedValue = (DataValue)value;
            ((ParameterSpecification)instance).HigherLimit = typedValue;
        }

        private static object GetParameterHigherLimit(object instance)
        {
            return ((ParameterSpecification)instance).HigherLimit;
        }

        private static void SetParameterLowerLimitReference(object instance, object value)
        {
            // Mirrors the higher limit reference: null clears it, and LowerLimit is set
            // independently through SetParameterLowerLimit.
            uint? typedValue = (uint?)value;
            ((ParameterSpecification)instance).LowerLimitReference = typedValue;
        }

        private static object GetParameterLowerLimitReference(object instance)
        {
            return ((ParameterSpecification)instance).LowerLimitReference;
        }

        private static void SetParameterLowerLimit(object instance, object value)
        {
            DataValue typedValue = (DataValue)value;
            ((ParameterSpecification)instance).LowerLimit = typedValue;
        }

        private static object GetParameterLowerLimit(object instance)
        {
            return ((ParameterSpecification)instance).LowerLimit;
        }

        private static void SetParameterProperties(object instance, object value)
        {
            // A value of another type throws InvalidCastException before the instance cast runs,
            // so the instance is left as it was.
            ParameterProperties typedValue = (ParameterProperties)value;
            ((ParameterSpecification)instance).Properties = typedValue;
        }

        private static object GetParameterProperties(object instance)
        {
            return ((ParameterSpecification)instance).Properties;
        }

        private static void SetParameterDefaultValues(object instance, object value)
        {
            // The cast needs a DataValue array. A List of DataValue throws InvalidCastException.
            DataValue[] typedValue = (DataValue[])value;
            ((ParameterSpecification)instance).DefaultValues = typedValue;
        }

        private static object GetParameterDefaultValues(object instance)
        {
            return ((ParameterSpecification)instance).DefaultValues;
        }

        private static void SetParameterValueLookup(object instance, object value)
        {
            // Needs exact generic arguments, as with the anagraphic lookup dictionary. Any other
            // key or value type throws InvalidCastException.
            SerializableDictionary<DataValue, DictionaryEntry> typedValue = (SerializableDictionary<DataValue, DictionaryEntry>)value;
            ((ParameterSpecification)instance).ValueLookup = typedValue;
        }

        private static object GetParameterValueLookup(object instance)
        {
            return ((ParameterSpecification)instance).ValueLookup;
        }

        private static void SetParameterTags(object instance, object value)
        {
            // A null value passes through and clears Tags. An array of anything but string throws
            // InvalidCastException.
            string[] typedValue = (string[])value;
            ((ParameterSpecification)instance).Tags = typedValue;
        }
    }
}
