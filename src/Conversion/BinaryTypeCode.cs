/*
 * Lists the type categories a binary record can tag values with.
 */
namespace Conversion {
	internal enum BinaryTypeCode {
		NullValue = 0, ValueKind = 1, EnumKind = 2, TextKind = 3, TypeKind = 4, ArrayKind = 5, DictionaryKind = 6
	}
}
