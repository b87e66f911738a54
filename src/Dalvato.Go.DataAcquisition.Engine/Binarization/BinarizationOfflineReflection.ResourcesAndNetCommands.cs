/*
 * Gives untyped access to the properties of several driver-description types: parameter, resource
 * and net-command specifications, drivers and access coordinates. It also holds factories that
 * build those types. Each getter casts its object argument to the concrete type and returns the
 * property as object, so value-typed properties come back boxed. Each setter casts both the
 * instance and the incoming value before assigning. All members share three signatures (object
 * from int[], object from object, and void taking two objects), so a caller can hold them
 * interchangeably and drive construction, then property assignment, for any of these types through
 * one code path.
 */
namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    public static partial class BinarizationOfflineReflection
    {
        private static object GetParameterSpecificationTags(object instance)
        {
            // The cast throws InvalidCastException when instance is any other type. A null
            // instance passes the cast but throws NullReferenceException when the property is
            // read; the same holds for every accessor below.
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.ParameterSpecification)instance).Tags;
        }

        /// <summary>
        /// Construction happens only for a non-null, empty argument array, because this type is
        /// built with its parameterless constructor. For example, new int[0] yields a new instance
        /// while new[] { 1 } yields null, so callers must treat a null result as "not built" rather
        /// than as an error.
        /// </summary>
        private static object CreateBooleanResourceSpecification(int[] arguments)
        {
            // Null is tested first and || short-circuits, so a null array never reaches the Length
            // read.
            if ((arguments == null) || (arguments.Length != 0))
            {
                return null;
            }

            return new Dalvato.Go.DataAcquisition.Engine.Drivers.BooleanResourceSpecification();
        }

        private static void SetResourceSpecificationCategory(object instance, object value)
        {
            // The value must hold a boxed ResourceCategory. A null value throws
            // NullReferenceException during unboxing, and a box of an unrelated type throws
            // InvalidCastException, before the instance is touched.
            Dalvato.Go.Constants.Enums.ResourceCategory category = (Dalvato.Go.Constants.Enums.ResourceCategory)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).Category = category;
        }

        private static object GetResourceSpecificationCategory(object instance)
        {
            // The category is boxed on return, so each call produces a separate object. Comparing
            // two results with == on object compares references and gives false even for equal
            // categories; unbox or use Equals instead.
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).Category;
        }

        private static void SetResourceSpecificationErrorCondition(object instance, object value)
        {
            // ErrorCondition, MeasurementUnitCondition, ValueEvaluationCondition and
            // ExistenceCondition all take ECondition. A value read through any of their getters
            // can therefore be passed to any of their setters without conversion.
            Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.ECondition errorCondition = (Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.ECondition)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).ErrorCondition = errorCondition;
        }

        private static object GetResourceSpecificationErrorCondition(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).ErrorCondition;
        }

        private static void SetResourceSpecificationMeasurementUnitCondition(object instance, object value)
        {
            Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.ECondition measurementUnitCondition = (Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.ECondition)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).MeasurementUnitCondition = measurementUnitCondition;
        }

        private static object GetResourceSpecificationMeasurementUnitCondition(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).MeasurementUnitCondition;
        }

        private static void SetResourceSpecificationNumber(object instance, object value)
        {
            // Unboxing demands exactly ushort. A boxed (ushort)5 works, but a plain literal 5
            // boxes as int and throws InvalidCastException here, so callers must convert before
            // boxing.
            ushort number = (ushort)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).Number = number;
        }

        private static object GetResourceSpecificationNumber(object instance)
        {
            // Comes back as a boxed ushort. Reading it with (int) on the returned object throws;
            // unbox with (ushort) first and widen afterwards.
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).Number;
        }

        private static void SetResourceSpecificationResourceType(object instance, object value)
        {
            // The enum comes from the Legacy namespace, not from the namespace of ResourceCategory
            // used by the category setter above.
            Dalvato.Go.Constants.Enums.Legacy.ResourceType resourceType = (Dalvato.Go.Constants.Enums.Legacy.ResourceType)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).ResourceType = resourceType;
        }

        private static object GetResourceSpecificationResourceType(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).ResourceType;
        }

        private static void SetResourceSpecificationValueEvaluationCondition(object instance, object value)
        {
            Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.ECondition valueEvaluationCondition = (Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.ECondition)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).ValueEvaluationCondition = valueEvaluationCondition;
        }

        private static object GetResourceSpecificationValueEvaluationCondition(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).ValueEvaluationCondition;
        }

        private static void SetResourceSpecificationTags(object instance, object value)
        {
            // A null value passes the reference cast, so null reaches the Tags property setter
            // unchanged. A non-array value such as a List<string> throws InvalidCastException
            // instead of being converted.
            string[] tags = (string[])value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).Tags = tags;
        }

        private static object GetResourceSpecificationTags(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).Tags;
        }

        private static void SetResourceSpecificationId(object instance, object value)
        {
            // Id is uint while Number is ushort, so a value from one cannot be unboxed by the
            // other's setter. A boxed ushort id throws here even though it would fit.
            uint id = (uint)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).Id = id;
        }

        private static object GetResourceSpecificationId(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).Id;
        }

        private static void SetResourceSpecificationLabel(object instance, object value)
        {
            // A non-string value, such as a boxed number, throws InvalidCastException rather than
            // being turned into text with ToString.
            string label = (string)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).Label = label;
        }

        private static object GetResourceSpecificationLabel(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).Label;
        }

        private static void SetResourceSpecificationExistenceCondition(object instance, object value)
        {
            Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.ECondition existenceCondition = (Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.ECondition)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).ExistenceCondition = existenceCondition;
        }

        private static object GetResourceSpecificationExistenceCondition(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).ExistenceCondition;
        }

        private static void SetResourceSpecificationCompatibleWith(object instance, object value)
        {
            // CompatibleWith is typed as Tool from the Common namespace, the same type
            // NetCommandSpecification uses for its own CompatibleWith.
            Dalvato.Go.DataAcquisition.Common.Tool compatibleWith = (Dalvato.Go.DataAcquisition.Common.Tool)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).CompatibleWith = compatibleWith;
        }

        private static object GetResourceSpecificationCompatibleWith(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).CompatibleWith;
        }

        private static void SetResourceSpecificationResourceId(object instance, object value)
        {
            // The value must be a ResourceIdProxy instance. The same proxy type backs
            // NetCommandSpecification.ResourceId, so an object read from one specification can be
            // set on the other.
            Dalvato.Go.DataAcquisition.Engine.Proxies.ResourceIdProxy resourceId = (Dalvato.Go.DataAcquisition.Engine.Proxies.ResourceIdProxy)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).ResourceId = resourceId;
        }

        private static object GetResourceSpecificationResourceId(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).ResourceId;
        }

        private static void SetResourceSpecificationDescription(object instance, object value)
        {
            // Description is a DictionaryEntry from the Drivers namespace, not
            // System.Collections.DictionaryEntry. A value of the system struct would fail this
            // cast.
            Dalvato.Go.DataAcquisition.Engine.Drivers.DictionaryEntry description = (Dalvato.Go.DataAcquisition.Engine.Drivers.DictionaryEntry)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).Description = description;
        }

        private static object GetResourceSpecificationDescription(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).Description;
        }

        private static void SetResourceSpecificationValueAccessCoordinates(object instance, object value)
        {
            // Accepts an AccessCoordinates, which can come from CreateAccessCoordinates below and
            // be filled through its own setters before being attached here.
            Dalvato.Go.DataAcquisition.Engine.Drivers.AccessCoordinates valueAccessCoordinates = (Dalvato.Go.DataAcquisition.Engine.Drivers.AccessCoordinates)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).ValueAccessCoordinates = valueAccessCoordinates;
        }

        private static object GetResourceSpecificationValueAccessCoordinates(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).ValueAccessCoordinates;
        }

        private static void SetResourceSpecificationValueLookup(object instance, object value)
        {
            // The cast requires a runtime type that is SerializableDictionary closed over
            // DataValue keys and DictionaryEntry values, or one derived from it. A dictionary with
            // other type arguments throws InvalidCastException, even if its contents would match.
            Dalvato.Go.DataAcquisition.Common.SerializableDictionary<Dalvato.Go.DataAcquisition.Engine.DataModels.DataValue, Dalvato.Go.DataAcquisition.Engine.Drivers.DictionaryEntry> valueLookup = (Dalvato.Go.DataAcquisition.Common.SerializableDictionary<Dalvato.Go.DataAcquisition.Engine.DataModels.DataValue, Dalvato.Go.DataAcquisition.Engine.Drivers.DictionaryEntry>)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).ValueLookup = valueLookup;
        }

        private static object GetResourceSpecificationValueLookup(object instance)
        {
            // Returns the dictionary as object; callers must cast back to the same closed generic
            // type to use it.
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.ResourceSpecification)instance).ValueLookup;
        }

        /// <summary>
        /// Same guard as the other factories. Only an empty, non-null array yields a Driver, whose
        /// body properties are then assigned one by one through the setters that follow.
        /// </summary>
        private static object CreateDriver(int[] arguments)
        {
            if ((arguments == null) || (arguments.Length != 0))
            {
                return null;
            }

            return new Dalvato.Go.DataAcquisition.Engine.Drivers.Driver();
        }

        private static void SetDriverAnagraphics(object instance, object value)
        {
            // Each Driver setter casts the value to its own body type. A value of the wrong
            // runtime type throws InvalidCastException before the assignment, leaving that body
            // unchanged.
            Dalvato.Go.DataAcquisition.Engine.Drivers.Anagraphics anagraphics = (Dalvato.Go.DataAcquisition.Engine.Drivers.Anagraphics)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.Driver)instance).Anagraphics = anagraphics;
        }

        private static object GetDriverAnagraphics(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.Driver)instance).Anagraphics;
        }

        private static void SetDriverAutoAcquisitionBody(object instance, object value)
        {
            // The auto-acquisition body is set independently of the other bodies; the setters
            // impose no order among themselves.
            Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody autoAcquisitionBody = (Dalvato.Go.DataAcquisition.Engine.Drivers.AutoAcquisitionBody)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.Driver)instance).AutoAcquisitionBody = autoAcquisitionBody;
        }

        private static object GetDriverAutoAcquisitionBody(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.Driver)instance).AutoAcquisitionBody;
        }

        private static void SetDriverParametersBody(object instance, object value)
        {
            // Casts to ParametersBody; null passes through the reference cast and reaches the
            // property setter.
            Dalvato.Go.DataAcquisition.Engine.Drivers.ParametersBody parametersBody = (Dalvato.Go.DataAcquisition.Engine.Drivers.ParametersBody)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.Driver)instance).ParametersBody = parametersBody;
        }

        private static object GetDriverParametersBody(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.Driver)instance).ParametersBody;
        }

        private static void SetDriverRVDBody(object instance, object value)
        {
            // The local name keeps the property's letter casing, rVDBody, and the cast targets the
            // RVDBody type as it stands.
            Dalvato.Go.DataAcquisition.Engine.Drivers.RVDBody rVDBody = (Dalvato.Go.DataAcquisition.Engine.Drivers.RVDBody)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.Driver)instance).RVDBody = rVDBody;
        }

        private static object GetDriverRVDBody(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.Driver)instance).RVDBody;
        }

        private static void SetDriverAuxiliaryBody(object instance, object value)
        {
            Dalvato.Go.DataAcquisition.Engine.Drivers.AuxiliaryBody auxiliaryBody = (Dalvato.Go.DataAcquisition.Engine.Drivers.AuxiliaryBody)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.Driver)instance).AuxiliaryBody = auxiliaryBody;
        }

        private static object GetDriverAuxiliaryBody(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.Driver)instance).AuxiliaryBody;
        }

        private static void SetDriverRVDImagesBody(object instance, object value)
        {
            // RVDImagesBody is a separate property from RVDBody, and each has its own cast and
            // setter.
            Dalvato.Go.DataAcquisition.Engine.Drivers.RVDImagesBody rVDImagesBody = (Dalvato.Go.DataAcquisition.Engine.Drivers.RVDImagesBody)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.Driver)instance).RVDImagesBody = rVDImagesBody;
        }

        private static object GetDriverRVDImagesBody(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.Driver)instance).RVDImagesBody;
        }

        /// <summary>
        /// Same rule as the other factories: null or a non-empty argument array returns null, and
        /// an empty array returns a new NetCommandSpecification.
        /// </summary>
        private static object CreateNetCommandSpecification(int[] arguments)
        {
            if ((arguments == null) || (arguments.Length != 0))
            {
                return null;
            }

            return new Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification();
        }

        private static void SetNetCommandSpecificationId(object instance, object value)
        {
            // Id, Label, ExistenceCondition, Description, ResourceId, CompatibleWith and Tags
            // share types with the same-named ResourceSpecification properties. Pairing a getter
            // of one type with the matching setter of the other copies a value across without
            // conversion.
            uint id = (uint)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification)instance).Id = id;
        }

        private static object GetNetCommandSpecificationId(object instance)
        {
            // The uint id comes back boxed; unbox with (uint), since (int) on the object throws.
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification)instance).Id;
        }

        private static void SetNetCommandSpecificationLabel(object instance, object value)
        {
            string label = (string)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification)instance).Label = label;
        }

        private static object GetNetCommandSpecificationLabel(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification)instance).Label;
        }

        private static void SetNetCommandSpecificationCommandsSequence(object instance, object value)
        {
            // Only a List<string> is accepted. A string[] or any other IEnumerable<string> throws
            // InvalidCastException, so a sequence built as an array must be wrapped in a List
            // first.
            System.Collections.Generic.List<string> commandsSequence = (System.Collections.Generic.List<string>)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification)instance).CommandsSequence = commandsSequence;
        }

        private static object GetNetCommandSpecificationCommandsSequence(object instance)
        {
            // Returns whatever reference the property getter yields, typed as object; callers cast
            // back to List<string> to read the commands in order.
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification)instance).CommandsSequence;
        }

        private static void SetNetCommandSpecificationExistenceCondition(object instance, object value)
        {
            // The ECondition rules match the ResourceSpecification condition setters, so one
            // condition value can serve either specification type.
            Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.ECondition existenceCondition = (Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions.ECondition)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification)instance).ExistenceCondition = existenceCondition;
        }

        private static object GetNetCommandSpecificationExistenceCondition(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification)instance).ExistenceCondition;
        }

        private static void SetNetCommandSpecificationDescription(object instance, object value)
        {
            Dalvato.Go.DataAcquisition.Engine.Drivers.DictionaryEntry description = (Dalvato.Go.DataAcquisition.Engine.Drivers.DictionaryEntry)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification)instance).Description = description;
        }

        private static object GetNetCommandSpecificationDescription(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification)instance).Description;
        }

        private static void SetNetCommandSpecificationResourceId(object instance, object value)
        {
            Dalvato.Go.DataAcquisition.Engine.Proxies.ResourceIdProxy resourceId = (Dalvato.Go.DataAcquisition.Engine.Proxies.ResourceIdProxy)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification)instance).ResourceId = resourceId;
        }

        private static object GetNetCommandSpecificationResourceId(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification)instance).ResourceId;
        }

        private static void SetNetCommandSpecificationCompatibleWith(object instance, object value)
        {
            // The value must be a Tool from the Common namespace, the same type accepted by
            // SetResourceSpecificationCompatibleWith.
            Dalvato.Go.DataAcquisition.Common.Tool compatibleWith = (Dalvato.Go.DataAcquisition.Common.Tool)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification)instance).CompatibleWith = compatibleWith;
        }

        private static object GetNetCommandSpecificationCompatibleWith(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification)instance).CompatibleWith;
        }

        private static void SetNetCommandSpecificationTags(object instance, object value)
        {
            // The reference cast lets null through to the Tags property setter; any non-string[]
            // value throws.
            string[] tags = (string[])value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification)instance).Tags = tags;
        }

        private static object GetNetCommandSpecificationTags(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.NetCommandSpecification)instance).Tags;
        }

        /// <summary>
        /// Builds an AccessCoordinates only for an empty, non-null argument array, matching the
        /// rule of the other factories.
        /// </summary>
        private static object CreateAccessCoordinates(int[] arguments)
        {
            if ((arguments == null) || (arguments.Length != 0))
            {
                return null;
            }

            return new Dalvato.Go.DataAcquisition.Engine.Drivers.AccessCoordinates();
        }

        private static void SetAccessCoordinatesIsLittleEndian(object instance, object value)
        {
            // Unboxing requires a boxed bool. A boxed int 1 or the string "true" throws
            // InvalidCastException rather than being read as true.
            bool isLittleEndian = (bool)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.AccessCoordinates)instance).IsLittleEndian = isLittleEndian;
        }

        private static object GetAccessCoordinatesIsLittleEndian(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.AccessCoordinates)instance).IsLittleEndian;
        }

        private static void SetAccessCoordinatesIsSigned(object instance, object value)
        {
            // Follows the same strict bool rule as IsLittleEndian: only a boxed bool value is
            // accepted.
            bool isSigned = (bool)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.AccessCoordinates)instance).IsSigned = isSigned;
        }

        private static object GetAccessCoordinatesIsSigned(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.AccessCoordinates)instance).IsSigned;
        }

        private static void SetAccessCoordinatesLegacyIsFloat(object instance, object value)
        {
            // LegacyIsFloat follows the same strict bool unboxing rule.
            bool legacyIsFloat = (bool)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.AccessCoordinates)instance).LegacyIsFloat = legacyIsFloat;
        }

        private static void SetAccessCoordinatesNumericEncoding(object instance, object value)
        {
            // The value must be a boxed NumericEncoding from the DataModels namespace. A null
            // value throws NullReferenceException during unboxing.
            Dalvato.Go.DataAcquisition.Engine.DataModels.NumericEncoding numericEncoding = (Dalvato.Go.DataAcquisition.Engine.DataModels.NumericEncoding)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.AccessCoordinates)instance).NumericEncoding = numericEncoding;
        }

        private static object GetAccessCoordinatesNumericEncoding(object instance)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.AccessCoordinates)instance).NumericEncoding;
        }

        private static void SetAccessCoordinatesStartBit(object instance, object value)
        {
            // The ushort type bounds the start bit to 0 through 65535. A start bit boxed from a
            // plain literal such as 12 is an int and throws; pass (ushort)12 boxed instead.
            ushort startBit = (ushort)value;
            ((Dalvato.Go.DataAcquisition.Engine.Drivers.AccessCoordinates)instance).StartBit = startBit;
        }

        private static object GetAccessCoordinatesStartBit(object instance)
        {
            // Comes back as a boxed ushort, so it must be unboxed as ushort before any arithmetic
            // on the bit position.
            return ((Dalvato.Go.DataAcquisition.Engine.Drivers.AccessCoordinates)instance).StartBit;
        }
    }
}
