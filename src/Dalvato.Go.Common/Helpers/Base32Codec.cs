/*
 * Base32 encoder and decoder that configures one shared BaseXXCodec and forwards every call to it.
 * Each block of 5 input bytes (40 bits) becomes 8 characters of 5 bits each, which is why the
 * shift is 5 and the mask 31. A short final block is completed with '=' characters. Unlike
 * Base64Codec, it also exposes Pad and UnPad for adding or stripping padding.
 */
namespace Dalvato.Go.Common.Helpers
{
    public static class Base32Codec
    {
        #region Constants
        private const int B32_BASIC_BLOCK_SIZE = 5;

        private const byte B32_PADDING_BYTE = 61; // '='

        private const int B32_PROCESS_MASK = 31;

        private const int B32_PROCESS_RIGHT_SHIFT = 5;

        private const int QUARTECT_SIZE = 8;
        #endregion

        #region Fields

        static Base32Codec()
        {
            // Values 0–25 map to 'A'–'Z' and 26–31 to '2'–'7'. The map must be assigned before the
            // codec below is created, because the codec keeps this reference.
            B32_ENCODING_MAP = new byte[][]
                                   {
                                       new byte[]{0,0},
                                       new byte[]{26,65},
                                       new byte[]{32,50}
                                   };

            _mainCodec = new BaseXXCodec(
                B32_BASIC_BLOCK_SIZE,
                QUARTECT_SIZE,
                B32_PROCESS_RIGHT_SHIFT,
                B32_PROCESS_MASK,
                B32_PADDING_BYTE,
                B32_ENCODING_MAP);
        }

        private static readonly BaseXXCodec _mainCodec;

        private static readonly byte[][] B32_ENCODING_MAP;
        #endregion

        #region Methods

        public static byte[] FromBase32(string base32Message)
        {
            return _mainCodec.FromBaseXX(base32Message);
        }

        public static byte[] FromBase32(byte[] base32Message)
        {
            return _mainCodec.FromBaseXX(base32Message);
        }

        public static byte[] Pad(byte[] originalBytes)
        {
            return _mainCodec.Pad(originalBytes);
        }

        public static byte[] ToBase32(byte[] originalBytes)
        {
            return _mainCodec.ToBaseXX(originalBytes);
        }

        public static byte[] UnPad(byte[] originalBytes)
        {
            return _mainCodec.UnPad(originalBytes);
        }
        #endregion
    }
}
