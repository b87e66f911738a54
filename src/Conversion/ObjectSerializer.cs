/*
 * Encodes an object into a body plus a type id and frames it as length, type id and body, the
 * layout ObjectDeserializer reads. WriteObject picks a writer by the type's registered category.
 * Containers write rank, lengths and nested element records. Arrays, dictionaries, lists and plain
 * objects then get one property id and nested record per readable property. Each nested value uses
 * its own serializer, whose Serialize output is concatenated. Deserialize goes the other way over
 * a payload set by SetPayload, skipping records first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;

namespace Conversion
{
	internal class ObjectSerializer
	{
		internal ObjectSerializer()
		{
		}

		/// <summary>
		/// Array.Copy widens each payload byte into one int, matching the int-sized steps that
		/// ObjectDeserializer's pointer takes. The buffer stays pinned only inside the fixed block
		/// while the record at position skipCount is read.
		/// </summary>
		internal unsafe object Deserialize(int skipCount)
		{
			int[] array = new int[this.payload.Length];
			Array.Copy(this.payload, array, array.Length);
			object result;
			fixed (int* pointer = array)
			{
				ObjectDeserializer deserializer = default(ObjectDeserializer);
				UnsafeMemoryPointer dataPointer = new UnsafeMemoryPointer(pointer, array.Length);
				deserializer.SliceValues(dataPointer, skipCount);
				result = deserializer.ReadObject();
			}
			return result;
		}

		/// <summary>
		/// The length prefix counts itself, the type id and the payload, as EncodedLength computes.
		/// </summary>
		internal byte[] Serialize()
		{
			return ByteConversions.Merge(new byte[][]
			{
				VarIntHelper.WriteVarUInt32((uint)this.EncodedLength),
				VarIntHelper.WriteVarUInt32(this.typeId),
				this.payload
			});
		}

		internal void SetPayload(byte[] data)
		{
			this.payload = data;
		}

		/// <summary>
		/// An unregistered runtime type is logged and an exception thrown. Enums, value types and
		/// strings return right after writing their body. Containers and plain objects go on to
		/// append property records after any body already written.
		/// </summary>
		internal void WriteObject(object value)
		{
			if (value == null)
			{
				this.WriteNull();
			}
			else if (value is Type)
			{
				this.WriteType(value);
			}
			else
			{
				Type type = value.GetType();
				if (!BinarizationOfflineReflection.ContatinsType(type))
				{
					string text = string.Format(EmbeddedStringTable.ReadString(16322), type.ToString());
					EngineLog.AddMessage(EngineLogClass.Error, new string[]
					{
						text
					});
					throw new Exception(text);
				}
				uint typeId = BinarizationOfflineReflection.GetTypeId(type);
				BinarizationCategory typeCategory = BinarizationOfflineReflection.GetTypeCategory(typeId);
				switch (typeCategory)
				{
				case BinarizationCategory.Enum:
					this.WriteEnum(value, typeId);
					return;
				case BinarizationCategory.ValueType:
					this.WriteValueType(value, typeId);
					return;
				case BinarizationCategory.String:
					this.WriteString(value);
					return;
				case BinarizationCategory.Array:
					this.WriteArray(value);
					break;
				case BinarizationCategory.IDictionary:
					this.WriteDictionary(value);
					break;
				case BinarizationCategory.IList:
					this.WriteList(value);
					break;
				case BinarizationCategory.DefaultObject:
					break;
				default:
					throw new Exception(EmbeddedStringTable.ReadString(16052));
				}
				// Set before the property list is read, because that list is keyed by this type
				// id.
				this.TypeId = typeId;
				ChainOfArrays<byte> chainOfArrays = new ChainOfArrays<byte>();
				// For a fresh serializer a plain object has no payload here, so only properties
				// are written, while containers already hold their element data.
				if (this.EncodedBytes != null)
				{
					chainOfArrays.Add(this.EncodedBytes);
				}
				foreach (uint propertyId in BinarizationOfflineReflection.GetPropertyList(this.TypeId))
				{
					object propertyValue = null;
					// Only properties the registry reads successfully are written, each as a
					// property id followed by a full nested record.
					if (BinarizationOfflineReflection.GetProperty(this.TypeId, propertyId, value, out propertyValue))
					{
						chainOfArrays.Add(VarIntHelper.WriteVarUInt32(propertyId));
						ObjectSerializer serializer = new ObjectSerializer();
						serializer.WriteObject(propertyValue);
						chainOfArrays.Add(serializer.Serialize());
					}
				}
				this.EncodedBytes = chainOfArrays.MergeAll();
			}
		}

		internal byte[] EncodedBytes
		{
			get => this.payload;
			set => this.payload = value;
		}

		internal uint TypeId { get => this.typeId; set => this.typeId = value; }

		/// <summary>
		/// Total record size including the length prefix itself. The prefix is sized from the
		/// content plus a first estimate of its own size, so a total that crosses a varint size
		/// boundary gets the larger prefix. Example, if each varint here takes 1 unit and the
		/// payload 10: content 11, prefix 1, total 12.
		/// </summary>
		internal uint EncodedLength
		{
			get
			{
				int payloadLength = 0;
				if (this.payload != null)
				{
					payloadLength = this.payload.Length;
				}
				int contentLength = VarIntHelper.GetVarIntLength(this.typeId) + payloadLength;
				int lengthPrefixSize = VarIntHelper.GetVarIntLength((uint)contentLength);
				return (uint)(VarIntHelper.GetVarIntLength((uint)(contentLength + lengthPrefixSize)) + contentLength);
			}
		}

		/// <summary>
		/// Flattens entries into key and value rows in Keys order and writes them as a 2-D array.
		/// It then replaces TypeId with the dictionary's own type id, giving the shape
		/// ReadDictionary expects.
		/// </summary>
		private void WriteDictionary(object dictionaryObject)
		{
			IDictionary dictionary = dictionaryObject as IDictionary;
			if (dictionary == null)
			{
				throw new Exception(EmbeddedStringTable.ReadString(16391));
			}
			object[,] array = new object[dictionary.Count, 2];
			int row = 0;
			foreach (object key in dictionary.Keys)
			{
				array[row, 0] = key;
				array[row, 1] = dictionary[key];
				row++;
			}
			this.WriteArray(array);
			this.TypeId = BinarizationOfflineReflection.GetTypeId(dictionaryObject.GetType());
		}

		/// <summary>
		/// Writes the rank, each dimension length, then every element as a nested record in
		/// IncrementIndex order, replacing EncodedBytes. TypeId is left to the caller.
		/// </summary>
		private void WriteArray(object arrayObject)
		{
			Array array = arrayObject as Array;
			if (array == null)
			{
				throw new Exception(EmbeddedStringTable.ReadString(16543));
			}
			ChainOfArrays<byte> chainOfArrays = new ChainOfArrays<byte>();
			int rank = array.Rank;
			chainOfArrays.Add(VarIntHelper.WriteVarUInt32((uint)rank));
			int[] lengths = new int[rank];
			int elementCount = 1;
			int[] indices = new int[rank];
			for (int i = 0; i < rank; i++)
			{
				int length = array.GetLength(i);
				lengths[i] = length;
				chainOfArrays.Add(VarIntHelper.WriteVarUInt32((uint)length));
				// An empty dimension makes elementCount 0, so only the header is written.
				elementCount *= length;
				indices[i] = 0;
			}
			for (int j = 0; j < elementCount; j++)
			{
				object value = array.GetValue(indices);
				ObjectSerializer serializer = new ObjectSerializer();
				serializer.WriteObject(value);
				chainOfArrays.Add(serializer.Serialize());
				if (ObjectDeserializer.IncrementIndex(indices, lengths, rank))
				{
					break;
				}
			}
			this.EncodedBytes = chainOfArrays.MergeAll();
		}

		/// <summary>
		/// Copies the items into an object[] so the body matches ReadList's one-dimensional object
		/// array.
		/// </summary>
		private void WriteList(object listObject)
		{
			IList list = listObject as IList;
			if (list == null)
			{
				throw new Exception(EmbeddedStringTable.ReadString(16632));
			}
			object[] array = new object[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				array[i] = list[i];
			}
			this.WriteArray(array);
			this.TypeId = BinarizationOfflineReflection.GetTypeId(listObject.GetType());
		}

		private void WriteValueType(object value, uint typeId)
		{
			this.EncodedBytes = PointerConverter.WriteValue(value, typeId);
			this.TypeId = typeId;
		}

		/// <summary>
		/// Enums are written through WriteInt32; ReadEnum rebuilds them using the type looked up
		/// from typeId.
		/// </summary>
		private void WriteEnum(object value, uint typeId)
		{
			this.EncodedBytes = PointerConverter.WriteInt32(value);
			this.TypeId = typeId;
		}

		/// <summary>
		/// Writes the characters as a char array, then overrides TypeId with STRING so that
		/// ReadString is chosen when reading back.
		/// </summary>
		public void WriteString(object value)
		{
			string text = value as string;
			if (!(value is string))
			{
				throw new Exception(EmbeddedStringTable.ReadString(16753));
			}
			char[] characters = text.ToCharArray();
			this.WriteArray(characters);
			this.TypeId = TypeCodes.STRING;
		}

		/// <summary>
		/// The body is the referenced type's registry id as a 32-bit value under the TYPE code; an
		/// unregistered type throws.
		/// </summary>
		private void WriteType(object typeObject)
		{
			Type type = typeObject as Type;
			if (type == null || !BinarizationOfflineReflection.ContatinsType(type))
			{
				throw new Exception(EmbeddedStringTable.ReadString(16818));
			}
			this.TypeId = TypeCodes.TYPE;
			uint typeId = BinarizationOfflineReflection.GetTypeId(type);
			this.EncodedBytes = PointerConverter.WriteValue(typeId, TypeCodes.UINT_32);
		}

		/// <summary>
		/// Gives an empty body, so the record holds only its length and type id.
		/// </summary>
		private void WriteNull()
		{
			this.TypeId = TypeCodes.NULL_OBJECT;
			this.EncodedBytes = new byte[0];
		}

		private uint typeId;

		private byte[] payload;
	}
}
