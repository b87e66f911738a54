/*
 * Converts values to and from their binary form, chosen by a type code. GUIDs, 64-bit integers and
 * booleans have fixed widths and are read one element at a time from an int cursor over the
 * pointer's memory. Other integral types and chars go through VarIntHelper's variable-length
 * 32-bit encoding. ReadEnum and WriteInt32 send enums through the signed 32-bit path. An unknown
 * type code throws.
 */
using Dalvato.Go.DataAcquisition.Engine.Binarization;

namespace Conversion { internal static class PointerConverter {
		const byte BooleanTrue = 1;
		const byte BooleanFalse = 0;
		const uint GuidLength = 16;
		const uint Int64Length = 8;
	/// <summary>
	/// Each fixed-width read takes the low byte of one int slot and moves the local cursor on by
	/// one slot. A GUID therefore spans 16 slots and a 64-bit value spans 8.
	/// </summary>
	internal unsafe static object ReadValue(global::Dalvato.Go.DataAcquisition.Engine.Binarization.UnsafeMemoryPointer pointer, uint typeCode) {
		int* cursor = pointer.Pointer;
		
		switch(typeCode) {
			case TypeCodes.GUID:
			return PointerConverter.ReadGuid(&cursor);
			
			case TypeCodes.UINT64:
			return (ulong)PointerConverter.ReadUInt64(&cursor);
			
			case TypeCodes.INT64:
			return (long)(ulong)PointerConverter.ReadUInt64(&
								cursor);
			
			case TypeCodes.BOOLEAN:
			return PointerConverter.ReadBoolean(&cursor);
			
			// Each remaining type is decoded as an unsigned varint from a copy of the pointer and
			// then narrowed. An SBYTE stored as 0xFFFFFFFF comes back as -1.
			default:
			uint value = global::Conversion.VarIntHelper.ReadVarUInt32(pointer.Copy());

			switch(typeCode) {
				case TypeCodes.INT_32:
				return (int)value;
				
				case TypeCodes.UINT_32:
				return value;
				
				case TypeCodes.CHAR:
				return (char)value;
				
				case TypeCodes.BYTE:
				return (byte)value;
				
				case TypeCodes.SBYTE:
				return (sbyte)value;
				
				case TypeCodes.UINT16:
				return (ushort)value;
				
				default:
				throw new global::System.Exception(Conversion.EmbeddedStringTable.ReadString(16960));
			}
		}
	}
	
	/// <summary>
	/// The casts unbox, so the boxed value must have the named type (or be an enum over it), or an
	/// InvalidCastException is thrown. Signed values are sign-extended before the varint is
	/// written.
	/// </summary>
	internal static byte[] WriteValue(object value, uint typeCode) {
		switch(typeCode) {
			case TypeCodes.INT_32:
			return Conversion.VarIntHelper.WriteVarUInt32((uint)(int)value);
			
			case TypeCodes.UINT_32:
			return Conversion.VarIntHelper.WriteVarUInt32((uint)value);
			
			case TypeCodes.CHAR:
			return Conversion.VarIntHelper.WriteVarUInt32((char)value);
			
			case TypeCodes.BYTE:
			return Conversion.VarIntHelper.WriteVarUInt32((byte)value);
			
			case TypeCodes.SBYTE:
			return Conversion.VarIntHelper.WriteVarUInt32((uint)(sbyte)value);
			
			case TypeCodes.UINT16:
			return Conversion.VarIntHelper.WriteVarUInt32((ushort)value);
			
			case TypeCodes.BOOLEAN:
			return PointerConverter.WriteBoolean((bool)value);
			
			case TypeCodes.GUID:
			return PointerConverter.WriteGuid((global::System.Guid)value);
			
			case TypeCodes.INT64:
			return PointerConverter.WriteUInt64((ulong)(long)value);
			
			case TypeCodes.UINT64:
			return PointerConverter.WriteUInt64((ulong)value);
			
			default:
			throw new global::System.Exception(Conversion.EmbeddedStringTable.ReadString(16960));
		}
	}
	
	internal static object ReadEnum(global::Dalvato.Go.DataAcquisition.Engine.Binarization.UnsafeMemoryPointer pointer, global::System.Type enumType) {
		object rawValue = PointerConverter.ReadValue(pointer.Copy(), TypeCodes.INT_32);
		
		return global::System.Enum.ToObject(enumType, rawValue);
	}
	
	internal static byte[] WriteInt32(object value) {
		// Unboxing a boxed enum whose underlying type is int yields a plain int here.
		value = (int)value;

		return PointerConverter.WriteValue(value, TypeCodes.INT_32);
	}
	
	static unsafe object ReadBoolean(int** cursor) {
		int value = **cursor;
		*cursor = *cursor + 1;
		
		// Only 0 and 1 are accepted; any other slot value throws.
		if(value == BooleanFalse) {
			return false;
		} else if(value == BooleanTrue) {
			return true;
		}
		
		throw new global::System.Exception(Conversion.EmbeddedStringTable.ReadString(16985));
	}
	
	static byte[] WriteBoolean(bool value) {
		return value? new byte[] {
		BooleanTrue}
		 : new byte[1];
	}
	
	static unsafe object ReadGuid(int** cursor) {
		byte[] bytes = new byte[GuidLength];
		
		for(int index = 0; index < bytes.Length; index++) {
			bytes[index] = (byte)(**cursor);
			*cursor = *cursor + 1;
		}
		
		return new global::System.Guid(bytes);
	}
	
	static byte[] WriteGuid(global::System.Guid value) {
		return value.ToByteArray();
	}
	
	static unsafe object ReadUInt64(int** cursor) {
		ulong result = 0;
		
		for(int index = 0; index < Int64Length; index++) {
			byte current = (byte)(**cursor);
			*cursor = *cursor + 1;
			// This builds the value big-endian: each new byte shifts the earlier ones up. Slots
			// 0,0,0,0,0,0,1,2 give 258.
			result <<= 8;
			result += (ulong)current;
		}
		
		return result;
	}
	
	static byte[] WriteUInt64(ulong value) {
		byte[] bytes = new byte[Int64Length];
		
		for(int index = 0; index < Int64Length; index++) {
			// The array is filled from the last index backwards, so it is big-endian and matches
			// ReadUInt64. For 258 it ends in 1,2.
			bytes[7L - index] = (byte)(value & (ulong)0xFFL);
			value >>= 8;
		}
		
		return bytes;
	}
}
 }
