/*
 * Base64 encoder and decoder built on a shared BaseXXCodec. Each 3 input bytes (24 bits) become 4
 * characters carrying 6 bits each, hence shift 6 and mask 63, and a short final block is filled
 * out with '='. Both methods only forward to that codec, which returns null when decoding meets an
 * invalid character or malformed padding.
 */
namespace Dalvato.Go.Common.Helpers
{
    public static class Base64Codec
    {
        #region Constants
        private const int B64_BASIC_BLOCK_SIZE = 3;

        private const byte B64_PADDING_BYTE = 61; // '='

        private const int B64_PROCESS_MASK = 63;

        private const int B64_PROCESS_RIGHT_SHIFT = 6;

        private const int QUARTECT_SIZE = 4;
        #endregion

        #region Fields

        static Base64Codec()
        {
            // Values 0–25 map to 'A'–'Z', 26–51 to 'a'–'z', 52–61 to '0'–'9', 62 to '+' and 63 to
            // '/'. The map is assigned before the codec that stores it.
            B64_ENCODING_MAP = new byte[][]
                                   {
                                       new byte[]{ 0, 0 },
                                       new byte[]{ 26,  65 },
                                       new byte[]{ 52,  97 },
                                       new byte[]{ 62,  48 },
                                       new byte[]{ 63,  43 },
                                       new byte[]{ 64,  47 }
                                   };

            _mainCodec = new BaseXXCodec(
                B64_BASIC_BLOCK_SIZE,
                QUARTECT_SIZE,
                B64_PROCESS_RIGHT_SHIFT,
                B64_PROCESS_MASK,
                B64_PADDING_BYTE,
                B64_ENCODING_MAP);
        }

        private static readonly BaseXXCodec _mainCodec;

        private static readonly byte[][] B64_ENCODING_MAP;
        #endregion

        #region Methods

        public static byte[] FromBase64(string base64Message)
        {
            return _mainCodec.FromBaseXX(base64Message);
        }

        public static byte[] ToBase64(byte[] originalBytes)
        {
            return _mainCodec.ToBaseXX(originalBytes);
        }
        #endregion
    }
}
