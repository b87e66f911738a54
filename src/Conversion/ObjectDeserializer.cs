/*
 * Rebuilds object graphs from length-prefixed records, each holding a length, a type id and a
 * body, where the length counts from the start of its own prefix. SliceValues positions a fresh
 * deserializer on one record, storing its type id and body span, and returns a cursor just past
 * that record. ReadObject then turns the body into a value according to the type's category. For
 * array elements and for each property record that follows a body, it recurses through the same
 * SliceValues and ReadObject pair. ReadString, ReadDictionary and ReadList borrow ReadArray by
 * swapping typeId temporarily, so typeId must be restored before it is used again.
 */
using System;
using System.Collections;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;

namespace Conversion
{
	/// <summary>
	/// A value type. Each nested record gets its own default instance, so Memory starts null and
	/// stays null when slicing fails, which ReadObject reports as null.
	/// </summary>
	internal struct ObjectDeserializer
	{
		/// <summary>
		/// Works on a copy of source, so the caller's cursor never moves. It skips skipCount whole
		/// records and then reads the next record's header. On success it returns a cursor placed
		/// after that record; otherwise it returns null.
		/// </summary>
		internal unsafe UnsafeMemoryPointer SliceValues(UnsafeMemoryPointer source, int skipCount)
		{
			UnsafeMemoryPointer unsafeMemoryPointer = source.Copy();
			UnsafeMemoryPointer result = null;
			bool allSkipped = true;
			while (skipCount > 0)
			{
				// ptr is taken before the length is read because a record's length includes its
				// own prefix, so ptr plus the length lands on the next record.
				int* ptr = unsafeMemoryPointer.Pointer;
				uint skippedLength = VarIntHelper.ReadVarUInt32(unsafeMemoryPointer);
				ptr += skippedLength;
				// When Advance fails, the cursor is moved to the end and allSkipped blocks the
				// read below, so the result stays null.
				if (unsafeMemoryPointer.Advance(ptr))
				{
					skipCount--;
				}
				else
				{
					unsafeMemoryPointer.ToEnd();
					skipCount = 0;
					allSkipped = false;
				}
			}
			if (allSkipped)
			{
				int* ptr2 = unsafeMemoryPointer.Pointer;
				uint recordLength = VarIntHelper.ReadVarUInt32(unsafeMemoryPointer);
				this.typeId = VarIntHelper.ReadVarUInt32(unsafeMemoryPointer);
				// Rejects a length that runs past the end of the buffer, counted from the start of
				// the prefix. Example: a record starting 12 units before End passes with length 12
				// and fails with length 13, and the method then returns null.
				if ((long)recordLength <= (long)(unsafeMemoryPointer.End - ptr2))
				{
					ptr2 += recordLength;
					// ptr2 now marks the record's end. It must not fall before the body start,
					// which a length shorter than its own header would cause.
					if (ptr2 >= unsafeMemoryPointer.Pointer)
					{
						// Memory covers only the body after the length and type id, and the
						// returned cursor is moved to the record's end, which is the start of the
						// next record.
						this.Memory = new UnsafeMemoryPointer(unsafeMemoryPointer.Pointer, (int)(ptr2 - unsafeMemoryPointer.Pointer));
						unsafeMemoryPointer.Advance(this.Memory.End);
						result = unsafeMemoryPointer;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns null for a missing body or an unregistered type id. Value-like categories return
		/// directly from their reader. Arrays, dictionaries, lists and plain objects are created
		/// first and then filled from the property records left in the body.
		/// </summary>
		internal object ReadObject()
		{
			object result;
			if (this.Memory == null)
			{
				result = null;
			}
			else if (!BinarizationOfflineReflection.ContainsTypeId(this.typeId))
			{
				result = null;
			}
			else
			{
				// Reads from a copy so that Memory keeps pointing at the body start for ReadString
				// and ReadType, which read Memory themselves.
				UnsafeMemoryPointer unsafeMemoryPointer = this.Memory.Copy();
				object item = null;
				BinarizationCategory typeCategory = BinarizationOfflineReflection.GetTypeCategory(this.typeId);
				switch (typeCategory)
				{
				case BinarizationCategory.NullObject:
					return ReadNull();
				case BinarizationCategory.Enum:
				{
					Type type = BinarizationOfflineReflection.GetType(this.typeId);
					return PointerConverter.ReadEnum(unsafeMemoryPointer, type);
				}
				case BinarizationCategory.ValueType:
					return PointerConverter.ReadValue(unsafeMemoryPointer, this.typeId);
				case BinarizationCategory.String:
					return ReadString();
				case BinarizationCategory.Type:
					return ReadType();
				case BinarizationCategory.Array:
					// The container readers return a cursor placed after their elements, so the
					// loop below sees only property records.
					unsafeMemoryPointer = ReadArray(ref item, unsafeMemoryPointer);
					break;
				case BinarizationCategory.IDictionary:
					unsafeMemoryPointer = ReadDictionary(ref item, unsafeMemoryPointer);
					break;
				case BinarizationCategory.IList:
					unsafeMemoryPointer = ReadList(ref item, unsafeMemoryPointer);
					break;
				case BinarizationCategory.DefaultObject:
					// Plain objects have no element data: the whole body is property records, read
					// from its start.
					item = CreateInstance(this.typeId);
					break;
				default:
					throw new Exception(EmbeddedStringTable.ReadString(16052));
				}
				if (item == null)
				{
					result = null;
				}
				else
				{
					// Each property record is a property id varint followed by a full nested
					// record, the layout WriteObject emits.
					while (unsafeMemoryPointer.Size > 0U)
					{
						uint propertyId = VarIntHelper.ReadVarUInt32(unsafeMemoryPointer);
						// skipCount 0 reads the record at the cursor, and the returned cursor is
						// the start of the next property.
						ObjectDeserializer deserializer = default(ObjectDeserializer);
						unsafeMemoryPointer = deserializer.SliceValues(unsafeMemoryPointer, 0);
						object value = deserializer.ReadObject();
						SetProperty(this.typeId, item, value, propertyId);
					}
					result = item;
				}
			}
			return result;
		}

		/// <summary>
		/// Advances a multi-dimensional index with dimension 0 changing fastest, carrying into
		/// higher dimensions, and returns true once the last dimension overflows. Example for
		/// lengths {2,3}: {0,0}, {1,0}, {0,1} and so on up to {1,2}; the next call carries to {0,3}
		/// and returns true. Serializer and deserializer both use it, so element order matches on
		/// both sides.
		/// </summary>
		internal static bool IncrementIndex(int[] indices, int[] lengths, int rank)
		{
			indices[0]++;
			for (int i = 0; i < rank; i++)
			{
				if (indices[i] < lengths[i])
				{
					break;
				}
				if (i + 1 >= rank)
				{
					return true;
				}
				indices[i] = 0;
				indices[i + 1]++;
			}
			return false;
		}

		/// <summary>
		/// Strings are stored as char arrays. typeId is switched to the char-array code so that
		/// ReadArray's type check and CreateArray build a char[], then set back to STRING. The
		/// cursor ReadArray returns is discarded, so nothing after the characters is read.
		/// </summary>
		private object ReadString()
		{
			object obj = null;
			TypeId = TypeCodes.CHAR_SINGLE_ARRAY;
			UnsafeMemoryPointer memory = this.Memory.Copy();
			ReadArray(ref obj, memory);
			TypeId = TypeCodes.STRING;
			char[] array = obj as char[];
			object result;
			if (array == null)
			{
				result = null;
			}
			else
			{
				result = new string(array);
			}
			return result;
		}

		/// <summary>
		/// The body is a 32-bit type id; an id not in the registry yields null instead of a Type.
		/// </summary>
		private object ReadType()
		{
			uint referencedTypeId = (uint)PointerConverter.ReadValue(this.Memory, TypeCodes.UINT_32);
			object result;
			if (!BinarizationOfflineReflection.ContainsTypeId(referencedTypeId))
			{
				result = null;
			}
			else
			{
				result = BinarizationOfflineReflection.GetType(referencedTypeId);
			}
			return result;
		}

		/// <summary>
		/// Body layout is the rank, one length per dimension, then each element as a nested record
		/// in IncrementIndex order. Returns the cursor after the last element, or null when the
		/// type is unknown or the header is rejected, in which case array is left unset.
		/// </summary>
		private UnsafeMemoryPointer ReadArray(ref object array, UnsafeMemoryPointer source)
		{
			UnsafeMemoryPointer result;
			if (!BinarizationOfflineReflection.ContainsTypeId(this.typeId))
			{
				result = null;
			}
			else
			{
				UnsafeMemoryPointer unsafeMemoryPointer = source.Copy();
				int rank = (int)VarIntHelper.ReadVarUInt32(unsafeMemoryPointer);
				// rank is read unsigned and cast to int, so very large values turn negative. Both
				// those and ranks above 32 are rejected.
				if (rank < 0 || rank > 32)
				{
					return null;
				}
				int[] lengths = new int[rank];
				int[] constructorArguments = new int[rank];
				int[] indices = new int[rank];
				long elementCount = 1;
				for (int i = 0; i < rank; i++)
				{
					int length = (int)VarIntHelper.ReadVarUInt32(unsafeMemoryPointer);
					// Lengths above int.MaxValue become negative after the cast and are rejected.
					if (length < 0)
					{
						return null;
					}
					lengths[i] = length;
					constructorArguments[i] = length;
					// The product is capped at 2^32 so the long never overflows. Example: lengths
					// {3,4} give 12, while three lengths of 70000 reach the cap at the second step
					// and stay there.
					elementCount = Math.Min(elementCount * length, (long)uint.MaxValue + 1L);
					indices[i] = 0;
				}
				// Each element record needs at least one unit of data, so a count larger than what
				// remains cannot be valid; this check runs before CreateArray allocates anything.
				if (elementCount > unsafeMemoryPointer.Size)
				{
					return null;
				}
				array = CreateArray(this.typeId, constructorArguments);
				Array target = (Array)array;
				// A zero length in any dimension gives elementCount 0 and no reads. IncrementIndex
				// returning true ends the loop after the last element.
				for (int j = 0; j < elementCount; j++)
				{
					ObjectDeserializer deserializer = default(ObjectDeserializer);
					unsafeMemoryPointer = deserializer.SliceValues(unsafeMemoryPointer, 0);
					object value = deserializer.ReadObject();
					target.SetValue(value, indices);
					if (IncrementIndex(indices, lengths, rank))
					{
						break;
					}
				}
				result = unsafeMemoryPointer;
			}
			return result;
		}

		/// <summary>
		/// Dictionaries are stored as an n-by-2 object array of key and value rows. typeId is
		/// switched to the 2-D object array code for ReadArray and then restored. The restore must
		/// come before CreateInstance and before ReadObject's property loop, because both use
		/// typeId.
		/// </summary>
		private UnsafeMemoryPointer ReadDictionary(ref object dictionaryObject, UnsafeMemoryPointer source)
		{
			uint dictionaryTypeId = TypeId;
			TypeId = TypeCodes.OBJECT_DOUBLE_ARRAY;
			object obj = null;
			UnsafeMemoryPointer unsafeMemoryPointer = ReadArray(ref obj, source.Copy());
			object[,] array = (object[,])obj;
			int length = array.GetLength(0);
			TypeId = dictionaryTypeId;
			dictionaryObject = CreateInstance(TypeId);
			IDictionary dictionary = (IDictionary)dictionaryObject;
			for (int i = 0; i < length; i++)
			{
				object key = array[i, 0];
				object value = array[i, 1];
				// A duplicate key is logged and thrown rather than overwritten.
				if (!dictionary.Contains(key))
				{
					dictionary.Add(key, value);
				}
				else
				{
					string text = EngineLogStrings.DeBinarizationError(EmbeddedStringTable.ReadString(16139), EmbeddedStringTable.ReadString(16176));
					EngineLog.AddMessage(EngineLogClass.Driver, new string[]
					{
						text
					});
					throw new Exception(text);
				}
			}
			return unsafeMemoryPointer;
		}

		/// <summary>
		/// Lists are stored as a one-dimensional object array. As with dictionaries, typeId is
		/// swapped for ReadArray and restored before the list is constructed, and items are added
		/// in stored order.
		/// </summary>
		private UnsafeMemoryPointer ReadList(ref object listObject, UnsafeMemoryPointer source)
		{
			uint listTypeId = TypeId;
			TypeId = TypeCodes.OBJECT_SINGLE_ARRAY;
			UnsafeMemoryPointer unsafeMemoryPointer = source.Copy();
			object obj = null;
			UnsafeMemoryPointer unsafeMemoryPointer2 = ReadArray(ref obj, unsafeMemoryPointer);
			object[] array = (object[])obj;
			int count = array.GetLength(0);
			TypeId = listTypeId;
			listObject = CreateInstance(TypeId);
			IList list = (IList)listObject;
			for (int i = 0; i < count; i++)
			{
				object value = array[i];
				list.Add(value);
			}
			return unsafeMemoryPointer2;
		}

		/// <summary>
		/// Calls the registered constructor with no arguments; if construction fails, an exception
		/// is thrown instead of a value being returned.
		/// </summary>
		private static object CreateInstance(uint typeId)
		{
			object result;
			if (!BinarizationOfflineReflection.InvokeConstructor(typeId, new int[0], out result))
			{
				throw new Exception(EmbeddedStringTable.ReadString(16231));
			}
			return result;
		}

		/// <summary>
		/// The dimension lengths are passed as constructor arguments, so the array has its final
		/// shape before any element is set.
		/// </summary>
		private static object CreateArray(uint typeId, int[] lengths)
		{
			object result;
			if (!BinarizationOfflineReflection.InvokeConstructor(typeId, lengths, out result))
			{
				throw new Exception(EmbeddedStringTable.ReadString(16231));
			}
			return result;
		}

		/// <summary>
		/// ReadObject ignores the returned flag.
		/// </summary>
		private static bool SetProperty(uint typeId, object target, object value, uint propertyId)
		{
			return BinarizationOfflineReflection.SetProperty(typeId, propertyId, target, value);
		}

		private static object ReadNull()
		{
			return null;
		}

		public uint TypeId { get => this.typeId; set => this.typeId = value; }
		/// <summary>
		/// Set by SliceValues to span only the current record's body.
		/// </summary>
		private UnsafeMemoryPointer Memory { readonly get => this.memory; set => this.memory = value; }

		private UnsafeMemoryPointer memory;

		private uint typeId;
	}
}
