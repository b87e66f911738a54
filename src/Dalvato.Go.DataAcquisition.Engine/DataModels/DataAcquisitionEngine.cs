/*
 * Two groups of code live here. The first wraps display items (backgrounds, buttons, graphic
 * items, general timing info) and exposes fields of their driver specifications. The second is a
 * binary object serializer. BinaryStorageRecord turns an object graph into nested records, each
 * laid out as a packed total length, then a packed type code, then a payload; containers and
 * ordinary objects add their items and then their properties as further records.
 * BinaryStorageProcessor walks such records back into objects through the
 * BinarizationOfflineReflection type table. NumberPacker supplies the variable-length integers
 * used throughout, and ValueTypeBinarization encodes the scalar payloads.
 */
#pragma warning disable 1591

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    /// <summary>
    /// Pairs a size enum value with a maximum bit count and a one-byte code. Because this is a
    /// mutable struct, setting a property on a copy (for example an element read out of a
    /// collection) changes only that copy.
    /// </summary>
    internal struct BinaryDataSizeMapItem
    {
        // Fields
        private Engine.DataModels.NumericDataValueBinarySize _enumSize;
        private int _maxBitSize;
        private byte _binaryCode;

        // Methods
        internal BinaryDataSizeMapItem(
            Engine.DataModels.NumericDataValueBinarySize enumSize,
            int maxBitSize,
            byte binaryCode)
        {
            _enumSize = enumSize;
            _maxBitSize = maxBitSize;
            _binaryCode = binaryCode;
        }

        // Properties
        internal Engine.DataModels.NumericDataValueBinarySize EnumSize
        {
            get { return _enumSize; }
            set { _enumSize = value; }
        }
        internal int MaxBitSize
        {
            get { return _maxBitSize; }
            set { _maxBitSize = value; }
        }
        internal byte BinaryCode
        {
            get { return _binaryCode; }
            set { _binaryCode = value; }
        }
    }
}

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    internal class RVDBackground :
        Engine.DataModels.RVDElement<Engine.Drivers.RVD.BackgroundItemSpecification>,
        Common.Interfaces.IRVDBackground,
        Common.Interfaces.IRVDElement
    {
        // Methods
        public RVDBackground(
            int id,
            Engine.Drivers.RVD.BackgroundItemSpecification spec)
        : base (id, spec) {}

        // Properties
        public string BackgroundImage
        {
            // Backgrounds reuse the specification's on/down image slot as their single image.
            get { return ParentSpec.OnOrDownImage; }
        }
        public int XOffset
        {
            get { return ParentSpec.XOffset; }
        }
        public int YOffset
        {
            get { return ParentSpec.YOffset; }
        }
    }
}

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    /// <summary>
    /// Exposes a button's images and size from its specification. The down and up images come from
    /// the shared on/down and off/up slots.
    /// </summary>
    internal class RVDButton :
        Engine.DataModels.RVDElement<Engine.Drivers.RVD.ButtonItemSpecification>,
        Common.Interfaces.IRVDButton,
        Common.Interfaces.IRVDElement
    {
        // Methods
        public RVDButton(
            int id,
            Engine.Drivers.RVD.ButtonItemSpecification spec)
        : base (id, spec) {}

        // Properties
        public string DownImage
        {
            get { return ParentSpec.OnOrDownImage; }
        }
        public string UpImage
        {
            get { return ParentSpec.OffOrUpImage; }
        }
        public int XDim
        {
            get { return ParentSpec.XDim; }
        }
        public int YDim
        {
            get { return ParentSpec.YDim; }
        }
        public int FunctionCode
        {
            // A button has no separate function code field; its element id doubles as the function
            // code.
            get { return Id; }
        }
    }
}

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    /// <summary>
    /// Common base for the display element wrappers. It keeps the element id and the specification
    /// it was built from. Position and type are read from the specification on every access rather
    /// than captured at construction.
    /// </summary>
    internal abstract class RVDElement<T> :
        Common.Interfaces.IRVDElement
        where T : Engine.Drivers.RVD.PublicRVDItem
    {
        // Fields
        private int _id;
        private T _parentSpec;

        // Methods
        public RVDElement(
            int id,
            T parentSpec)
        {
            _id = id;
            _parentSpec = parentSpec;
        }

        // Properties
        public int Id
        {
            get { return _id; }
        }
        public int XPos
        {
            get { return _parentSpec.XPos; }
        }
        public int YPos
        {
            get { return _parentSpec.YPos; }
        }
        public Common.Interfaces.RVDType RVDType
        {
            get { return _parentSpec.RVDType; }
        }
        public T ParentSpec
        {
            get { return _parentSpec; }
        }
    }
}

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    /// <summary>
    /// Exposes the blink and key-press timings from the general info specification. It gets
    /// IRVDElement through the base class.
    /// </summary>
    internal class RVDGeneralInfo :
        Engine.DataModels.RVDElement<Engine.Drivers.RVD.GeneralInfoSpecification>,
        Common.Interfaces.IRVDGeneralInfo
    {
        // Methods
        public RVDGeneralInfo(
            int id,
            Engine.Drivers.RVD.GeneralInfoSpecification spec)
        : base (id, spec) {}

        // Properties
        public int BlinkTime
        {
            get { return ParentSpec.BlinkTime; }
        }
        public int KeyPressedTime
        {
            get { return ParentSpec.KeyPressedTime; }
        }
    }
}

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    /// <summary>
    /// A graphic item shows OnImage when lit and uses the off/up slot as the alternate image for
    /// blinking.
    /// </summary>
    internal class RVDGraphicItem :
        Engine.DataModels.RVDElement<Engine.Drivers.RVD.GraphicItemSpecification>,
        Common.Interfaces.IRVDGraphicItem,
        Common.Interfaces.IRVDElement
    {
        // Methods
        public RVDGraphicItem(
            int id,
            Engine.Drivers.RVD.GraphicItemSpecification spec)
        : base (id, spec) {}

        // Properties
        public string OnImage
        {
            get { return ParentSpec.OnOrDownImage; }
        }
        public string BlinkImage
        {
            get { return ParentSpec.OffOrUpImage; }
        }
    }
}

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    /// <summary>
    /// Immutable snapshot of one graphic item's state. All three values are fixed at construction
    /// and have no setters.
    /// </summary>
    internal class RVDGraphicItemStatus : Common.Interfaces.IRVDGraphicItemStatus
    {
        // Fields
        private int _id;
        private bool _isBlinking;
        private bool _isOn;

        // Methods
        internal RVDGraphicItemStatus(
            int id,
            bool isBlinking,
            bool isOn)
        {
            _id = id;
            _isBlinking = isBlinking;
            _isOn = isOn;
        }

        // Properties
        public int Id
        {
            get { return _id; }
        }
        public bool IsBlinking
        {
            get { return _isBlinking; }
        }
        public bool IsOn
        {
            get { return _isOn; }
        }
    }
}

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    /// <summary>
    /// A plain dictionary from uint keys to DataValue; it adds no behaviour of its own.
    /// </summary>
    internal class ParameterDataValueCollection :
        System.Collections.Generic.Dictionary<uint, Engine.DataModels.DataValue>
    {
        // Methods
        public ParameterDataValueCollection()
        {}
    }
}

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    /// <summary>
    /// Reader half of the serializer. FromPointer must run first: it finds a record, stores the
    /// record's type code in _typeCode and narrows Memory to that record's payload. ToObject then
    /// rebuilds the object from Memory. Callers use a fresh default instance for each nested
    /// record, so the two fields are state for one record only.
    /// </summary>
    internal struct BinaryStorageProcessor
    {
        // Fields
        private UnsafeMemoryPointer _memory;
        private uint _typeCode;

        // Methods
        internal unsafe UnsafeMemoryPointer FromPointer(
            UnsafeMemoryPointer memoryArg,
            int objToSkip)
        {
            // The method works on a cursor taken from memoryArg.Copy(). It returns that cursor
            // positioned just past the chosen record, or null when the skip loop runs out of data.
            UnsafeMemoryPointer cursor = memoryArg.Copy();
            UnsafeMemoryPointer result = null;
            bool recordFound = true;
            // Each record's packed size counts from the first cell of the size field itself. So
            // recordEnd, the address taken before unpacking, plus recordSize lands on the start of
            // the next record.
            while (objToSkip > 0)
            {
                int* recordEnd = cursor.Pointer;
                uint recordSize = NumberPacker.UnPack(cursor);
                // The size must fit in what remains and the advance must succeed. Otherwise the
                // search stops, result stays null and Memory stays null, so a later ToObject
                // returns null.
                if (recordSize <= cursor.End - recordEnd && cursor.Advance(recordEnd + recordSize))
                {
                    objToSkip--;
                }
                else
                {
                    cursor.ToEnd();
                    objToSkip = 0;
                    recordFound = false;
                }
            }
            if (recordFound)
            {
                int* recordEnd = cursor.Pointer;
                uint recordSize = NumberPacker.UnPack(cursor);
                _typeCode = NumberPacker.UnPack(cursor);
                // The size must not run past the buffer, and it must cover at least the size and
                // type-code fields just read. A record of length 3 with a one-cell size and a
                // one-cell type code leaves a payload of exactly one cell.
                if (recordSize > cursor.End - recordEnd || recordEnd + recordSize < cursor.Pointer)
                {
                    throw new System.Exception("Corrupted datas used in binary de-serialization");
                }
                recordEnd += recordSize;
                // The payload window runs from just after the type code to the record end.
                Memory = new UnsafeMemoryPointer(cursor.Pointer, (int)(recordEnd - cursor.Pointer));
                // This moves the returned cursor past the payload, so the caller can read whatever
                // follows this record.
                cursor.Advance(Memory.End);
                result = cursor;
            }
            return result;
        }

        /// <summary>
        /// Rebuilds the object from the payload that FromPointer selected. Scalar categories (null,
        /// enum, value type, string, Type) return at once. Arrays, dictionaries, lists and default
        /// objects first build the object. Any payload left after that is read as property pairs,
        /// in the same order BinaryStorageRecord.FromObject writes them: container items first,
        /// then properties.
        /// </summary>
        internal object ToObject()
        {
            if (Memory == null)
            {
                return null;
            }
            // A type code that is not in the reflection table yields null instead of an exception.
            if (!BinarizationOfflineReflection.ContainsTypeId(_typeCode))
            {
                return null;
            }
            UnsafeMemoryPointer cursor = Memory.Copy();
            object newObject = null;
            BinarizationCategory category = BinarizationOfflineReflection.GetTypeCategory(_typeCode);
            switch (category)
            {
                case BinarizationCategory.NullObject:
                    return ToNull();
                case BinarizationCategory.Enum:
                    System.Type enumType = BinarizationOfflineReflection.GetType(_typeCode);
                    return ValueTypeBinarization.ToEnum(cursor, enumType);
                case BinarizationCategory.ValueType:
                    return ValueTypeBinarization.ToValueType(cursor, _typeCode);
                case BinarizationCategory.String:
                    return ToStringObject();
                case BinarizationCategory.Type:
                    return ToType();
                case BinarizationCategory.Array:
                    // The container readers return a cursor past their items, so the loop below
                    // sees only the trailing property pairs.
                    cursor = ToArrayObject(ref newObject, cursor);
                    break;
                case BinarizationCategory.IDictionary:
                    cursor = ToDictionaryObject(ref newObject, cursor);
                    break;
                case BinarizationCategory.IList:
                    cursor = ToListObject(ref newObject, cursor);
                    break;
                case BinarizationCategory.DefaultObject:
                    newObject = InvokeDefaultConstructor(_typeCode);
                    break;
                default:
                    throw new System.Exception("Unknown category in binary de-serialization");
            }
            // A container reader that met an unknown type code leaves newObject null, and the
            // result is then null.
            if (newObject == null)
            {
                return null;
            }
            // Each remaining entry is a packed property id followed by one complete nested record
            // holding the value.
            while (cursor.Size > 0)
            {
                uint propertyId = NumberPacker.UnPack(cursor);
                BinaryStorageProcessor propertyProcessor = default(BinaryStorageProcessor);
                cursor = propertyProcessor.FromPointer(cursor, 0);
                object propertyValue = propertyProcessor.ToObject();
                // The property is assigned through the reflection table, keyed by this record's
                // type code and the property id.
                AddProperty(_typeCode, newObject, propertyValue, propertyId);
            }
            return newObject;
        }

        /// <summary>
        /// Steps a multi-dimensional index like an odometer, with dimension 0 changing fastest. For
        /// lengths {2,3} the sequence is {0,0},{1,0},{0,1},{1,1},{0,2},{1,2}. From {1,2}, dimension
        /// 0 reaches 2 and wraps to 0, dimension 1 reaches 3, and since it is the last dimension
        /// the method returns true. The writer and the reader both use this, so items are stored
        /// and read back in the same order.
        /// </summary>
        internal static bool ArrayIndexUpdater(
            int[] indexes,
            int[] dimensionLengths,
            int arrayDim)
        {
            indexes[0]++;
            for (int dimension = 0; dimension < arrayDim; dimension++)
            {
                if (indexes[dimension] < dimensionLengths[dimension])
                {
                    break;
                }
                if (dimension + 1 < arrayDim)
                {
                    indexes[dimension] = 0;
                    indexes[dimension + 1]++;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// ToArrayObject builds its array from _typeCode. The code is therefore switched to 104 for
        /// that call and then set to 3, the code FromString writes. Only a char[] result becomes a
        /// string; anything else gives null.
        /// </summary>
        private object ToStringObject()
        {
            object charArray = null;
            TypeCode = 104u;
            UnsafeMemoryPointer cursor = Memory.Copy();
            ToArrayObject(ref charArray, cursor);
            TypeCode = 3u;
            char[] chars = charArray as char[];
            if (chars == null)
            {
                return null;
            }
            return new string(chars);
        }

        /// <summary>
        /// The payload is a packed uint type id, written by BinaryStorageRecord.FromType. An id
        /// missing from the table gives null.
        /// </summary>
        private object ToType()
        {
            uint typeId = (uint)ValueTypeBinarization.ToValueType(Memory, 2u);
            if (!BinarizationOfflineReflection.ContainsTypeId(typeId))
            {
                return null;
            }
            return BinarizationOfflineReflection.GetType(typeId);
        }

        /// <summary>
        /// Reads the rank, then one packed length per dimension, then totalItems complete item
        /// records. It returns a cursor just past the last item.
        /// </summary>
        private UnsafeMemoryPointer ToArrayObject(ref object newObj, UnsafeMemoryPointer memoryArg)
        {
            if (!BinarizationOfflineReflection.ContainsTypeId(_typeCode))
            {
                return null;
            }
            UnsafeMemoryPointer cursor = memoryArg.Copy();
            int rank = (int)NumberPacker.UnPack(cursor);
            // The rank was unpacked as a uint; values above int.MaxValue turn negative in the cast
            // and are rejected here. A rank larger than the remaining cells cannot be genuine
            // either.
            if (rank < 0 || rank > cursor.Size)
            {
                throw new System.Exception("Corrupted datas used in binary de-serialization");
            }
            int[] dimensionLengths = new int[rank];
            int[] constructorArguments = new int[rank];
            int[] indexes = new int[rank];
            long totalItems = 1;
            for (int dimension = 0; dimension < rank; dimension++)
            {
                int length = (int)NumberPacker.UnPack(cursor);
                if (length < 0)
                {
                    throw new System.Exception("Corrupted datas used in binary de-serialization");
                }
                dimensionLengths[dimension] = length;
                constructorArguments[dimension] = length;
                // The running product is capped at int.MaxValue + 1 so it cannot overflow a long
                // and still fails the size check below. For lengths 3 and 4 it reaches 12.
                totalItems = System.Math.Min(totalItems * length, (long)int.MaxValue + 1L);
                indexes[dimension] = 0;
            }
            // Every item needs at least one cell. A product larger than the remaining cells is
            // rejected before any array is allocated, so corrupt lengths cannot trigger a huge
            // allocation.
            if (totalItems > cursor.Size)
            {
                throw new System.Exception("Corrupted datas used in binary de-serialization");
            }
            // The dimension lengths go to the constructor as its arguments.
            newObj = InvokeConstructor(_typeCode, constructorArguments);
            System.Array array = (System.Array)newObj;
            for (int item = 0; item < totalItems; item++)
            {
                BinaryStorageProcessor itemProcessor = default(BinaryStorageProcessor);
                cursor = itemProcessor.FromPointer(cursor, 0);
                object itemValue = itemProcessor.ToObject();
                array.SetValue(itemValue, indexes);
                // This stops the loop once the last index has been filled. A zero-length dimension
                // makes totalItems 0, and the loop body never runs.
                if (ArrayIndexUpdater(indexes, dimensionLengths, rank))
                {
                    break;
                }
            }
            return cursor;
        }

        /// <summary>
        /// A dictionary is stored as an object[count,2] array of key and value columns. The code is
        /// switched to 207 so ToArrayObject builds that array, then restored so the default
        /// constructor creates the real dictionary type.
        /// </summary>
        private UnsafeMemoryPointer ToDictionaryObject(ref object dictionary, UnsafeMemoryPointer memoryArg)
        {
            uint dictionaryTypeCode = TypeCode;
            TypeCode = 207u;
            object pairsObject = null;
            UnsafeMemoryPointer cursor = ToArrayObject(ref pairsObject, memoryArg.Copy());
            object[,] pairs = (object[,])pairsObject;
            // The first dimension is the number of entries; column 0 holds the keys and column 1
            // the values.
            int count = pairs.GetLength(0);
            TypeCode = dictionaryTypeCode;
            dictionary = InvokeDefaultConstructor(TypeCode);
            System.Collections.IDictionary target = (System.Collections.IDictionary)dictionary;
            for (int i = 0; i < count; i++)
            {
                object key = pairs[i, 0];
                object value = pairs[i, 1];
                // Duplicate keys are not merged. The first duplicate is logged as an error and
                // then raised as an exception, so the rest of the record is abandoned.
                if (!target.Contains(key))
                {
                    target.Add(key, value);
                }
                else
                {
                    string message = Dalvato.Go.DataAcquisition.Common.EngineLogStrings.DeBinarizationError("ToDictionaryObject", "Duplicate key in Dictionary");
                    Dalvato.Go.DataAcquisition.Common.EngineLog.AddMessage(Dalvato.Go.DataAcquisition.Common.EngineLogClass.Error, new string[] { message });
                    throw new System.Exception(message);
                }
            }
            return cursor;
        }

        /// <summary>
        /// A list is stored as a one-dimensional object[]. The code is switched to 107 to read that
        /// array, then restored before the list itself is constructed and filled in stored order.
        /// </summary>
        private UnsafeMemoryPointer ToListObject(ref object list, UnsafeMemoryPointer memoryArg)
        {
            uint listTypeCode = TypeCode;
            TypeCode = 107u;
            UnsafeMemoryPointer cursor = memoryArg.Copy();
            object itemsObject = null;
            cursor = ToArrayObject(ref itemsObject, cursor);
            object[] items = (object[])itemsObject;
            int count = items.GetLength(0);
            TypeCode = listTypeCode;
            list = InvokeDefaultConstructor(_typeCode);
            System.Collections.IList target = (System.Collections.IList)list;
            for (int i = 0; i < count; i++)
            {
                object item = items[i];
                target.Add(item);
            }
            return cursor;
        }

        /// <summary>
        /// Calls the table's constructor with no arguments. Any failure becomes an exception rather
        /// than a null object.
        /// </summary>
        private static object InvokeDefaultConstructor(uint typeId)
        {
            object newObject = null;
            if (!BinarizationOfflineReflection.InvokeConstructor(typeId, new int[0], out newObject))
            {
                throw new System.Exception("Error invoking constructor in de-binarization");
            }
            return newObject;
        }

        /// <summary>
        /// Used for arrays, where the arguments are the dimension lengths read from the stream.
        /// </summary>
        private static object InvokeConstructor(uint typeId, int[] parameters)
        {
            object newObject = null;
            if (!BinarizationOfflineReflection.InvokeConstructor(typeId, parameters, out newObject))
            {
                throw new System.Exception("Error invoking constructor in de-binarization");
            }
            return newObject;
        }

        /// <summary>
        /// The boolean result of the reflection setter is passed back; ToObject does not check it.
        /// </summary>
        private static bool AddProperty(uint typeCode, object parentObj, object valueObj, uint propertyId)
        {
            return BinarizationOfflineReflection.SetProperty(typeCode, propertyId, parentObj, valueObj);
        }

        private static object ToNull()
        {
            return null;
        }

        // Properties
        public uint TypeCode
        {
            get { return _typeCode; }
            set { _typeCode = value; }
        }
        /// <summary>
        /// The getter is readonly, so reading it from a readonly context does not force a defensive
        /// copy of the struct.
        /// </summary>
        private UnsafeMemoryPointer Memory
        {
            readonly get { return _memory; }
            set { _memory = value; }
        }
    }
}

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    /// <summary>
    /// Writer half of the serializer. FromObject fills TypeCode and DataBytes with a payload, and
    /// ToByteArray prefixes them into a complete record. ToObject works the other way: it treats
    /// _dataBytes as a sequence of complete records, as FromArray stores them, and parses one of
    /// them.
    /// </summary>
    internal class BinaryStorageRecord
    {
        // Fields
        private uint _typeCode;
        private byte[] _dataBytes;

        // Methods
        internal BinaryStorageRecord()
        {}

        internal unsafe object ToObject(int objToSkip)
        {
            // Each byte is widened to its own int cell because the readers walk an int*. One cell
            // is one serialized byte, so every pointer difference in the readers counts bytes.
            int[] memoryCells = new int[_dataBytes.Length];
            System.Array.Copy(_dataBytes, memoryCells, memoryCells.Length);
            // The array is pinned only while the object is rebuilt, and the result is fully built
            // before the block ends.
            fixed (int* pointer = memoryCells)
            {
                BinaryStorageProcessor processor = default(BinaryStorageProcessor);
                UnsafeMemoryPointer memory = new UnsafeMemoryPointer(pointer, memoryCells.Length);
                // The returned cursor is not needed. If skipping runs past the data,
                // processor.Memory stays null and ToObject returns null.
                processor.FromPointer(memory, objToSkip);
                return processor.ToObject();
            }
        }

        /// <summary>
        /// Emits size, type code and payload in that order. For a null, type code 0 with an empty
        /// payload, RecordDimension is 2, giving the two cells [2][0].
        /// </summary>
        internal byte[] ToByteArray()
        {
            return Dalvato.Go.Common.Helpers.ByteConversions.Merge(new byte[][] { NumberPacker.Pack(RecordDimension), NumberPacker.Pack(_typeCode), _dataBytes });
        }

        /// <summary>
        /// Stores the given array reference itself for a later ToObject.
        /// </summary>
        internal void FromArray(byte[] sourceArray)
        {
            _dataBytes = sourceArray;
        }

        /// <summary>
        /// Nulls and Type instances are handled before the registry lookup; any other object's
        /// runtime type must be registered or an error is logged and thrown. Enums, value types and
        /// strings return with just their payload. Arrays, dictionaries and lists write their items
        /// and then fall through, and so do default objects, which start with no payload. All four
        /// then get their properties appended.
        /// </summary>
        internal void FromObject(object mainObject)
        {
            if (mainObject == null)
            {
                FromNull();
                return;
            }
            if (mainObject is System.Type)
            {
                FromType(mainObject);
                return;
            }
            System.Type objectType = mainObject.GetType();
            if (!BinarizationOfflineReflection.ContatinsType(objectType))
            {
                string message = string.Format("Missing type [{0}] in type archive", objectType.ToString());
                Dalvato.Go.DataAcquisition.Common.EngineLog.AddMessage(Dalvato.Go.DataAcquisition.Common.EngineLogClass.Error | Dalvato.Go.DataAcquisition.Common.EngineLogClass.Error, new string[] { message });
                throw new System.Exception(message);
            }
            uint typeId = BinarizationOfflineReflection.GetTypeId(objectType);
            BinarizationCategory category = BinarizationOfflineReflection.GetTypeCategory(typeId);
            switch (category)
            {
                case BinarizationCategory.Enum:
                    FromEnum(mainObject, typeId);
                    return;
                case BinarizationCategory.ValueType:
                    FromValueType(mainObject, typeId);
                    return;
                case BinarizationCategory.String:
                    FromString(mainObject);
                    return;
                case BinarizationCategory.Array:
                    FromArrayObject(mainObject);
                    break;
                case BinarizationCategory.IDictionary:
                    FromDictionaryObject(mainObject);
                    break;
                case BinarizationCategory.IList:
                    FromListObject(mainObject);
                    break;
                case BinarizationCategory.DefaultObject:
                    break;
                default:
                    throw new System.Exception("Unknown category in binary de-serialization");
            }
            // FromArrayObject leaves TypeCode unset, so the object's own type id is assigned here
            // for every category that reaches this point.
            TypeCode = typeId;
            Dalvato.Go.Common.Helpers.ChainOfArrays<byte> chain = new Dalvato.Go.Common.Helpers.ChainOfArrays<byte>();
            // Any container payload goes first, so the reader's container step consumes it before
            // the property loop starts.
            if (DataBytes != null)
            {
                ((System.Collections.Generic.List<byte[]>)chain).Add(DataBytes);
            }
            foreach (uint propertyId in BinarizationOfflineReflection.GetPropertyList(TypeCode))
            {
                object propertyValue = null;
                // Only properties the reflection getter reports are written. Each is a packed
                // property id followed by a full nested record that is serialized recursively.
                if (BinarizationOfflineReflection.GetProperty(TypeCode, propertyId, mainObject, out propertyValue))
                {
                    ((System.Collections.Generic.List<byte[]>)chain).Add(NumberPacker.Pack(propertyId));
                    BinaryStorageRecord propertyRecord = new BinaryStorageRecord();
                    propertyRecord.FromObject(propertyValue);
                    ((System.Collections.Generic.List<byte[]>)chain).Add(propertyRecord.ToByteArray());
                }
            }
            DataBytes = chain.MergeAll();
        }

        /// <summary>
        /// Flattens the dictionary into an object[count,2] array in key enumeration order and
        /// writes it as an array. Because dimension 0 varies fastest, the stream holds every key
        /// first and then every value. For two entries that is k0, k1, v0, v1; ToArrayObject reads
        /// them back in the same order.
        /// </summary>
        private void FromDictionaryObject(object dictionary)
        {
            System.Collections.IDictionary source = dictionary as System.Collections.IDictionary;
            if (source == null)
            {
                throw new System.Exception("You can't convert to binary a dictionary without the IBDictionary interface");
            }
            object[,] pairs = new object[source.Count, 2];
            int index = 0;
            foreach (object key in source.Keys)
            {
                pairs[index, 0] = key;
                pairs[index, 1] = source[key];
                index++;
            }
            FromArrayObject(pairs);
            // The array step leaves the code unset, so the dictionary's own type id is recorded
            // for the reader.
            TypeCode = BinarizationOfflineReflection.GetTypeId(dictionary.GetType());
        }

        /// <summary>
        /// Writes the packed rank, one packed length per dimension, then one full record per item
        /// in ArrayIndexUpdater order. A 2x3 array yields 1+2 header numbers and 6 item records.
        /// </summary>
        private void FromArrayObject(object array)
        {
            System.Array source = array as System.Array;
            if (source == null)
            {
                throw new System.Exception("Can't convert a non array object to an array");
            }
            Dalvato.Go.Common.Helpers.ChainOfArrays<byte> chain = new Dalvato.Go.Common.Helpers.ChainOfArrays<byte>();
            int rank = source.Rank;
            ((System.Collections.Generic.List<byte[]>)chain).Add(NumberPacker.Pack((uint)rank));
            int[] dimensionLengths = new int[rank];
            int totalItems = 1;
            int[] indexes = new int[rank];
            for (int dimension = 0; dimension < rank; dimension++)
            {
                int length = source.GetLength(dimension);
                dimensionLengths[dimension] = length;
                ((System.Collections.Generic.List<byte[]>)chain).Add(NumberPacker.Pack((uint)length));
                totalItems *= length;
                indexes[dimension] = 0;
            }
            for (int item = 0; item < totalItems; item++)
            {
                object itemValue = source.GetValue(indexes);
                BinaryStorageRecord itemRecord = new BinaryStorageRecord();
                itemRecord.FromObject(itemValue);
                ((System.Collections.Generic.List<byte[]>)chain).Add(itemRecord.ToByteArray());
                if (BinaryStorageProcessor.ArrayIndexUpdater(indexes, dimensionLengths, rank))
                {
                    break;
                }
            }
            DataBytes = chain.MergeAll();
        }

        /// <summary>
        /// Copies the list into an object[] by index and stores it as an array, then records the
        /// list's own type id.
        /// </summary>
        private void FromListObject(object list)
        {
            System.Collections.IList source = list as System.Collections.IList;
            if (source == null)
            {
                throw new System.Exception("You can convert to binary a list without the IList interface");
            }
            object[] items = new object[source.Count];
            for (int i = 0; i < source.Count; i++)
            {
                object item = source[i];
                items[i] = item;
            }
            FromArrayObject(items);
            TypeCode = BinarizationOfflineReflection.GetTypeId(list.GetType());
        }

        /// <summary>
        /// The payload layout depends on the type code; see ValueTypeBinarization.FromValueType.
        /// </summary>
        private void FromValueType(object value, uint typeCode)
        {
            DataBytes = ValueTypeBinarization.FromValueType(value, typeCode);
            TypeCode = typeCode;
        }

        /// <summary>
        /// The enum is stored as its int value under the enum's own type code.
        /// </summary>
        private void FromEnum(object value, uint typeCode)
        {
            DataBytes = ValueTypeBinarization.FromEnum(value);
            TypeCode = typeCode;
        }

        /// <summary>
        /// A string is stored as its char array, with type code 3 in place of the array's code.
        /// FromObject returns right after, so strings carry no property pairs.
        /// </summary>
        public void FromString(object value)
        {
            string text = value as string;
            if (text == null)
            {
                throw new System.Exception("Wrong Type. String type expected");
            }
            char[] chars = text.ToCharArray();
            FromArrayObject(chars);
            TypeCode = 3u;
        }

        /// <summary>
        /// Type code 6 marks a Type value; the payload is the packed registry id, which ToType
        /// reads back.
        /// </summary>
        private void FromType(object type)
        {
            System.Type sourceType = type as System.Type;
            if (sourceType == null || !BinarizationOfflineReflection.ContatinsType(sourceType))
            {
                throw new System.Exception("Missing type in TypeArchive");
            }
            TypeCode = 6u;
            uint typeId = BinarizationOfflineReflection.GetTypeId(sourceType);
            DataBytes = ValueTypeBinarization.FromValueType(typeId, 2u);
        }

        /// <summary>
        /// An empty payload under type code 0.
        /// </summary>
        private void FromNull()
        {
            TypeCode = 0u;
            DataBytes = new byte[0];
        }

        // Properties
        internal byte[] DataBytes
        {
            get { return _dataBytes; }
            set { _dataBytes = value; }
        }
        internal uint TypeCode
        {
            get { return _typeCode; }
            set { _typeCode = value; }
        }
        /// <summary>
        /// Total record length, including the cells of the length field itself. Adding the length
        /// field can push the size across a 7-bit boundary, so it is sized twice. For content 126:
        /// SizeOf(126)=1 and SizeOf(127)=1, total 127. For content 127: SizeOf(127)=1 but
        /// SizeOf(128)=2, total 129.
        /// </summary>
        internal uint RecordDimension
        {
            get
            {
                int dataLength = 0;
                if (_dataBytes != null)
                {
                    dataLength = _dataBytes.Length;
                }
                int contentLength = NumberPacker.SizeOf(_typeCode) + dataLength;
                int headerLength = NumberPacker.SizeOf((uint)contentLength);
                return (uint)(NumberPacker.SizeOf((uint)(contentLength + headerLength)) + contentLength);
            }
        }
    }
}

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    /// <summary>
    /// Encodes uints in 1 to 5 big-endian bytes. The leading bits of the first byte give the
    /// length: 1xxxxxxx means 1 byte, 01xxxxxx 2, 001xxxxx 3, 0001xxxx 4 and 00001xxx 5. Pack(300)
    /// gives 0x41 0x2C and Pack(5) gives 0x85.
    /// </summary>
    internal static class NumberPacker
    {
        // Fields
        private static readonly int[] FAST_SIZE_TABLE = new int[] { 5, 4, 3, 3, 2, 2, 2, 2, 1, 1, 1, 1, 1, 1, 1, 1 };

        // Methods
        internal static unsafe uint UnPack(UnsafeMemoryPointer memory)
        {
            // A null memory or null pointer yields 0 without advancing.
            uint number = 0u;
            if (memory != null && memory.Pointer != null)
            {
                int size = SizeOf(memory.Pointer);
                // If there are too few cells left, the cursor jumps to the end and 0 is returned,
                // so the caller's later size checks fail.
                if (size <= memory.Size)
                {
                    int* current = memory.Pointer;
                    // The mask removes the length marker. For a 2-byte number it is 0x3F, so 0x41
                    // becomes 0x01, and then (0x01 << 8) + 0x2C = 300.
                    byte mask = (byte)(127 >> (size - 1));
                    int value = *current & mask;
                    current++;
                    while (--size > 0)
                    {
                        value <<= 8;
                        value += *current;
                        current++;
                    }
                    number = (uint)value;
                    memory.Advance(current);
                }
                else
                {
                    memory.ToEnd();
                }
            }
            return number;
        }

        /// <summary>
        /// The marker bit 128 &gt;&gt; (size-1) is added to the most significant of `size`
        /// big-endian bytes from ByteConversions. SizeOf leaves that byte's marker position zero.
        /// </summary>
        internal static byte[] Pack(uint number)
        {
            int size = SizeOf(number);
            byte sizeMarker = (byte)(128 >> (size - 1));
            byte[] bytes = Dalvato.Go.Common.Helpers.ByteConversions.FromUInt32(number, size, Dalvato.Go.Common.Helpers.Endianness.BigEndian);
            bytes[0] += sizeMarker;
            return bytes;
        }

        /// <summary>
        /// Counts 7-bit groups: 0..127 gives 1, 128..16383 gives 2, and values from 2^28 up give 5.
        /// </summary>
        internal static int SizeOf(uint number)
        {
            uint remaining = number;
            int size = 1;
            while (true)
            {
                remaining /= 128u;
                if (remaining == 0u)
                {
                    break;
                }
                size++;
            }
            return size;
        }

        private static unsafe int SizeOf(int* packedBytes)
        {
            // Only the high nibble is needed. 8 to 15 means 1 byte, 4 to 7 means 2, 2 to 3 means
            // 3, 1 means 4 and 0 means 5.
            int prefix = *packedBytes;
            prefix >>= 4;
            int size = FAST_SIZE_TABLE[prefix];
            if (size == 5 && (prefix & 15) != 0)
            {
                throw new System.Exception("Corrupted datas used in NumberPacker.UnPack");
            }
            return size;
        }
    }
}

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    /// <summary>
    /// Encodes scalar payloads by type code. Guid (16 bytes), the two 64-bit codes (8 big-endian
    /// bytes) and bool (one byte, 0 or 1) have fixed widths. The remaining codes are narrowed or
    /// widened to uint and written with NumberPacker.
    /// </summary>
    internal static class ValueTypeBinarization
    {
        // Fields
        private const byte BOOLEAN_ENCODE_TRUE = 1;
        private const byte BOOLEAN_ENCODE_FALSE = 0;
        private const uint GUID_ENCODING_LENGTH = 16u;
        private const uint UINT64_ENCODING_LENGTH = 8u;

        // Methods
        internal static unsafe object ToValueType(
            UnsafeMemoryPointer memoryArg,
            uint typeCode)
        {
            // The fixed-width readers advance this local pointer only; memoryArg itself is not
            // moved.
            int* pointer = memoryArg.Pointer;
            switch (typeCode)
            {
                case 9:
                    EnsureAvailable(memoryArg, GUID_ENCODING_LENGTH);
                    return ToGUID(&pointer);
                case 13:
                    EnsureAvailable(memoryArg, UINT64_ENCODING_LENGTH);
                    return (ulong)ToUInt64(&pointer);
                case 12:
                    EnsureAvailable(memoryArg, UINT64_ENCODING_LENGTH);
                    // The signed 64-bit value is read as ulong and reinterpreted, mirroring the
                    // (ulong)(long) cast in FromValueType.
                    return (long)(ulong)ToUInt64(&pointer);
                case 8:
                    EnsureAvailable(memoryArg, 1u);
                    return ToBoolean(&pointer);
                default:
                    uint number = NumberPacker.UnPack(memoryArg.Copy());
                    switch (typeCode)
                    {
                        case 1:
                            // Negative ints round-trip through the unchecked casts. -1 is written
                            // as 0xFFFFFFFF in five bytes and cast back to -1; sbyte uses the same
                            // path.
                            return (int)number;
                        case 2:
                            return number;
                        case 4:
                            return (char)number;
                        case 5:
                            return (byte)number;
                        case 10:
                            return (sbyte)number;
                        case 11:
                            return (ushort)number;
                        default:
                            throw new System.Exception("Missing type");
                    }
            }
        }

        internal static byte[] FromValueType(
            object obj,
            uint typeCode)
        {
            switch (typeCode)
            {
                case 1:
                    return NumberPacker.Pack((uint)(int)obj);
                case 2:
                    return NumberPacker.Pack((uint)obj);
                case 4:
                    return NumberPacker.Pack((char)obj);
                case 5:
                    return NumberPacker.Pack((byte)obj);
                case 10:
                    return NumberPacker.Pack((uint)(sbyte)obj);
                case 11:
                    return NumberPacker.Pack((ushort)obj);
                case 8:
                    return FromBoolean((bool)obj);
                case 9:
                    return FromGUID((System.Guid)obj);
                case 12:
                    return FromUInt64((ulong)(long)obj);
                case 13:
                    return FromUInt64((ulong)obj);
                default:
                    throw new System.Exception("Missing type");
            }
        }

        internal static object ToEnum(
            UnsafeMemoryPointer memoryArg,
            System.Type enumType)
        {
            // The enum value is read as an int and then converted to enumType.
            object value = ToValueType(memoryArg.Copy(), 1u);
            return System.Enum.ToObject(enumType, value);
        }

        internal static byte[] FromEnum(object obj)
        {
            // Unboxing to int succeeds only for enums whose underlying type is int; any other
            // underlying type throws InvalidCastException.
            obj = (int)obj;
            return FromValueType(obj, 1u);
        }

        private static unsafe void EnsureAvailable(UnsafeMemoryPointer memory, uint length)
        {
            if (memory == null || memory.Pointer == null || memory.Size < length)
            {
                throw new System.Exception("Corrupted datas used in binary de-serialization");
            }
        }

        /// <summary>
        /// Only the exact cells 0 and 1 are accepted; any other value throws.
        /// </summary>
        private static unsafe object ToBoolean(int** pBuffer)
        {
            int value = **pBuffer;
            (*pBuffer)++;
            if (value == BOOLEAN_ENCODE_FALSE)
            {
                return false;
            }
            if (value == BOOLEAN_ENCODE_TRUE)
            {
                return true;
            }
            throw new System.Exception("Unrecoginzed boolean value encoding");
        }

        private static byte[] FromBoolean(bool value)
        {
            if (value)
            {
                return new byte[] { BOOLEAN_ENCODE_TRUE };
            }
            return new byte[] { BOOLEAN_ENCODE_FALSE };
        }

        /// <summary>
        /// The bytes are taken in Guid.ToByteArray order, matching FromGUID.
        /// </summary>
        private static unsafe object ToGUID(int** pBuffer)
        {
            byte[] bytes = new byte[GUID_ENCODING_LENGTH];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = (byte)**pBuffer;
                (*pBuffer)++;
            }
            return new System.Guid(bytes);
        }

        private static byte[] FromGUID(System.Guid guid)
        {
            return guid.ToByteArray();
        }

        /// <summary>
        /// Most significant byte first: the cells 00 00 00 00 00 00 01 02 give 0x0102.
        /// </summary>
        private static unsafe object ToUInt64(int** pBuffer)
        {
            ulong value = 0ul;
            for (int i = 0; i < UINT64_ENCODING_LENGTH; i++)
            {
                byte current = (byte)**pBuffer;
                (*pBuffer)++;
                value <<= 8;
                value += current;
            }
            return value;
        }

        private static byte[] FromUInt64(ulong value)
        {
            byte[] bytes = new byte[UINT64_ENCODING_LENGTH];
            for (int i = 0; i < UINT64_ENCODING_LENGTH; i++)
            {
                // Fills the array from the last index, so bytes[0] ends up holding the most
                // significant byte.
                bytes[UINT64_ENCODING_LENGTH - 1 - i] = (byte)(value & 255ul);
                value >>= 8;
            }
            return bytes;
        }
    }
}

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    internal delegate object CtorDelegate(int[] args);
}

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    internal delegate object GetDelegate(object mainObj);
}

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    internal delegate void SetDelegate(object mainObj, object valueObj);
}

namespace Dalvato.Go.DataAcquisition.Engine.Drivers
{
    internal delegate void FixReference(
        Engine.DataModels.ParameterDataModel parameterModel,
        Engine.DataModels.ParameterDataModel reference);
}

namespace Dalvato.Go.DataAcquisition.Engine.Drivers
{
    internal delegate uint? GetReference(Engine.DataModels.ParameterDataModel parameterModel);
}

namespace Dalvato.Go.DataAcquisition.Engine.Drivers
{
    internal delegate bool SetProperty(Engine.Drivers.Driver driver, object candidate);
}

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    internal delegate short EWCM9000LegacyConverter(
        short inputValue,
        ushort[] gasTable);
}

namespace Dalvato.Go.DataAcquisition.Engine.FieldBusManagement
{
    /// <summary>
    /// Each member has an explicit value, so casts between these statuses and ints always give the
    /// numbers shown.
    /// </summary>
    internal enum CommunicationStreamStatusCore
    {
        ToBeSent = 0,
        AwaitingReply = 1,
        ReplyReceived = 2,
        TimeoutExpired = 3,
        TimeoutExpiredAndNoRetries = 4,
        Killed = 5,
        UncodedStatus = 6,
    }
}

namespace Dalvato.Go.DataAcquisition.Engine.FieldBusManagement
{
    internal enum ReceivingProcessAction
    {
        Skip = 0,
        Enqueue = 1,
        Remove = 2,
    }
}

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    internal delegate bool DiscoveryCommandProcessor(byte[] incomingDatas);
}

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    /// <summary>
    /// Verify and ResourceRead are separate bits, so Verify | ResourceRead is 3, and None (0) means
    /// neither.
    /// </summary>
    [System.Flags]
    internal enum AutoacquisitionAction
    {
        None = 0,
        Verify = 1,
        ResourceRead = 2,
    }
}

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    internal delegate bool TunnelingCommandProcessor(byte[] incomingDatas);
}
