namespace Dalvato.Go.DataAcquisition.Constants
{
    using Conversion;

    /// <summary>
    /// The keywords of the custom pattern bricks in a raw access pattern. They are the same
    /// keywords RpnOperatorRawAccessCoordinates reads from the string table, under the same ids.
    /// The Modbus target address keyword's id is named by no file, so it is null and matches no
    /// token.
    /// </summary>
    public static class CPB
    {
        public static readonly string CRC_MODBUS = EmbeddedStringTable.ReadString(6242);
        public static readonly string CRC_MICRONET = EmbeddedStringTable.ReadString(6231);
        public static readonly string IGNORE_SIZE = EmbeddedStringTable.ReadString(6253);
        public static readonly string LENGTH_MICRONET = EmbeddedStringTable.ReadString(6258);
        public static readonly string DATA_EXTRACTION = EmbeddedStringTable.ReadString(6265);
        public static readonly string DATA_INDEX = EmbeddedStringTable.ReadString(6272);
        public static readonly string IGNORE_BYTE = EmbeddedStringTable.ReadString(6275);
        public static readonly string NUMBER_OF_IGNORED_BYTES = EmbeddedStringTable.ReadString(6272);
        public static readonly string MICRONET_SOURCE_ADDRESS = EmbeddedStringTable.ReadString(6282);
        public static readonly string MICRONET_TARGET_ADDRESS = EmbeddedStringTable.ReadString(6289);
        public static readonly string MODBUS_TARGET_ADDRESS = null;
    }
}
