/*
 * Creates the engine's data-value models and some common collections, and reads or writes single
 * model properties, all through untyped static helpers. Each Create method takes a dimensions
 * array whose length must match the rank of what it builds. That length is zero for single
 * objects, lists and dictionaries, one for arrays and two for matrices. On a wrong rank or a null
 * array it returns null instead of throwing. Each Set or Get method casts an object target to its
 * concrete model type and writes or reads one property, unboxing the incoming value or boxing the
 * result. All helpers share one of three signatures, so callers need not know the concrete types
 * at compile time.
 */
using System.Collections.Generic;
using Dalvato.Go.DataAcquisition.Engine.DataModels;

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    public static partial class BinarizationOfflineReflection
    {
        /// <summary>
        /// Dimensions must be a non-null, empty array, because a list has no fixed size to pass.
        /// For example, {} yields a new empty list, while {3} or null yields null.
        /// </summary>
        private static object CreateTimeEncodeList(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 0)
            {
                return (object)null;
            }

            return new List<Dalvato.Go.DataAcquisition.Engine.DataModels.TimeEncode>();
        }

        /// <summary>
        /// Builds a default Boolean value under the same zero-rank rule as the list factory above.
        /// </summary>
        private static object CreateBooleanDataValue(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 0)
            {
                return (object)null;
            }

            return new Dalvato.Go.DataAcquisition.Engine.DataModels.BooleanDataValue();
        }

        /// <summary>
        /// The target must be a DataValue or a subtype, or the cast throws InvalidCastException.
        /// The value must be a byte[] or null, since a reference cast lets null pass through as a
        /// null array.
        /// </summary>
        private static void SetRawBytes(object target,
                                        object value)
        {
            ((Dalvato.Go.DataAcquisition.Engine.DataModels.DataValue)target).RawBytes =
                    (byte[])value;
        }

        /// <summary>
        /// Casts to the DataValue base type, so this one getter serves any model derived from it.
        /// </summary>
        private static object GetRawBytes(object target)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.DataModels.DataValue)target).RawBytes;
        }

        /// <summary>
        /// Zero-rank factory: an empty dimensions array yields a default numeric value; any other
        /// length yields null.
        /// </summary>
        private static object CreateNumericDataValue(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 0)
            {
                return (object)null;
            }

            return new Dalvato.Go.DataAcquisition.Engine.DataModels.NumericDataValue();
        }

        /// <summary>
        /// Unboxing needs a boxed bool: a null value throws NullReferenceException, and a boxed int
        /// throws InvalidCastException.
        /// </summary>
        private static void SetHasSign2(object target,
                                        object value)
        {
            ((Dalvato.Go.DataAcquisition.Engine.DataModels.NumericDataValue)target).HasSign =
                    (bool)value;
        }

        private static object GetHasSign2(object target)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.DataModels.NumericDataValue)target).HasSign;
        }

        /// <summary>
        /// Unboxing accepts only a boxed sbyte. A boxed int such as 2 throws InvalidCastException
        /// even though 2 fits, so callers must box the exact type.
        /// </summary>
        private static void SetPowerOfTen(object target,
                                          object value)
        {
            ((Dalvato.Go.DataAcquisition.Engine.DataModels.NumericDataValue)target).PowerOfTen =
                    (sbyte)value;
        }

        private static object GetPowerOfTen(object target)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.DataModels.NumericDataValue)target).PowerOfTen;
        }

        /// <summary>
        /// The value must be a boxed NumericDataValueBinarySize, and a null value throws on
        /// unboxing.
        /// </summary>
        private static void SetBinaryDataSize(object target,
                                              object value)
        {
            ((Dalvato.Go.DataAcquisition.Engine.DataModels.NumericDataValue)target).BinaryDataSize =
                    (Dalvato.Go.DataAcquisition.Engine.DataModels.NumericDataValueBinarySize)value;
        }

        private static object GetBinaryDataSize(object target)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.DataModels.NumericDataValue)target).BinaryDataSize;
        }

        /// <summary>
        /// Unboxes a bool as SetHasSign2 does. It writes only this flag and leaves NumericEncoding
        /// as it was.
        /// </summary>
        private static void SetLegacyIsFloat(object target,
                                             object value)
        {
            ((Dalvato.Go.DataAcquisition.Engine.DataModels.NumericDataValue)target).LegacyIsFloat =
                    (bool)value;
        }

        private static void SetNumericEncoding(object target,
                                               object value)
        {
            ((Dalvato.Go.DataAcquisition.Engine.DataModels.NumericDataValue)target).NumericEncoding =
                    (Dalvato.Go.DataAcquisition.Engine.DataModels.NumericEncoding)value;
        }

        /// <summary>
        /// Boxes the current enum value, so each call allocates a new object.
        /// </summary>
        private static object GetNumericEncoding(object target)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.DataModels.NumericDataValue)target).NumericEncoding;
        }

        /// <summary>
        /// Zero-rank factory; a non-empty or null dimensions array yields null.
        /// </summary>
        private static object CreateResourceDataValue(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 0)
            {
                return (object)null;
            }

            return new Dalvato.Go.DataAcquisition.Engine.DataModels.ResourceDataValue();
        }

        private static object CreateStringDataValue(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 0)
            {
                return (object)null;
            }

            return new Dalvato.Go.DataAcquisition.Engine.DataModels.StringDataValue();
        }

        /// <summary>
        /// This helper checks no range and accepts only a boxed int; any other boxed type throws
        /// InvalidCastException.
        /// </summary>
        private static void SetStringLength(object target,
                                            object value)
        {
            ((Dalvato.Go.DataAcquisition.Engine.DataModels.StringDataValue)target).StringLength =
                    (int)value;
        }

        private static object GetStringLength(object target)
        {
            return ((Dalvato.Go.DataAcquisition.Engine.DataModels.StringDataValue)target).StringLength;
        }

        /// <summary>
        /// Returns a bare object instance for empty dimensions, and null otherwise.
        /// </summary>
        private static object CreateObject(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 0)
            {
                return (object)null;
            }

            return new object();
        }

        /// <summary>
        /// Rank-one factory: dimensions[0] is the length, so {4} gives an int[4] of zeros and {0}
        /// gives an empty array. A negative length such as {-1} throws OverflowException rather
        /// than returning null, because only the rank is checked.
        /// </summary>
        private static object CreateIntArray(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 1)
            {
                return (object)null;
            }

            return new int[dimensions[0]];
        }

        /// <summary>
        /// Same rank-one rule as CreateIntArray, with elements starting at zero.
        /// </summary>
        private static object CreateUIntArray(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 1)
            {
                return (object)null;
            }

            return new uint[dimensions[0]];
        }

        /// <summary>
        /// Elements start as the null character; a negative length throws OverflowException.
        /// </summary>
        private static object CreateCharArray(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 1)
            {
                return (object)null;
            }

            return new char[dimensions[0]];
        }

        /// <summary>
        /// Same rank-one rule, with elements starting at zero.
        /// </summary>
        private static object CreateByteArray(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 1)
            {
                return (object)null;
            }

            return new byte[dimensions[0]];
        }

        /// <summary>
        /// Elements start as null references.
        /// </summary>
        private static object CreateObjectArray(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 1)
            {
                return (object)null;
            }

            return new object[dimensions[0]];
        }

        /// <summary>
        /// Elements start as null, not as empty strings.
        /// </summary>
        private static object CreateStringArray(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 1)
            {
                return (object)null;
            }

            return new string[dimensions[0]];
        }

        /// <summary>
        /// Rank-two factory: {2, 3} gives a byte[2,3] with six zero elements. Either bound being
        /// negative throws OverflowException.
        /// </summary>
        private static object CreateByteMatrix(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 2)
            {
                return (object)null;
            }

            return new byte[dimensions[0], dimensions[1]];
        }

        /// <summary>
        /// Same rank-two rule, with every element starting as null.
        /// </summary>
        private static object CreateObjectMatrix(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 2)
            {
                return (object)null;
            }

            return new object[dimensions[0], dimensions[1]];
        }

        /// <summary>
        /// Lists take no dimension because they grow on demand, so only an empty array is accepted.
        /// </summary>
        private static object CreateIntList(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 0)
            {
                return (object)null;
            }

            return new List<int>();
        }

        private static object CreateStringList(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 0)
            {
                return (object)null;
            }

            return new List<string>();
        }

        private static object CreateCharList(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 0)
            {
                return (object)null;
            }

            return new List<char>();
        }

        private static object CreateByteList(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 0)
            {
                return (object)null;
            }

            return new List<byte>();
        }

        /// <summary>
        /// Same zero-rank rule as the other list factories.
        /// </summary>
        private static object CreateUShortList(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 0)
            {
                return (object)null;
            }

            return new List<ushort>();
        }

        /// <summary>
        /// Creates an empty map keyed by int; like the lists, it accepts only an empty dimensions
        /// array.
        /// </summary>
        private static object CreateIntCharDictionary(int[] dimensions)
        {
            if (dimensions == null || dimensions.Length != 0)
            {
                return (object)null;
            }

            return new Dictionary<int, char>();
        }
    }
}
