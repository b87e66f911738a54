/*
 * Turns a resource stream into a byte array, first undoing optional DES encryption and then
 * optional deflate compression, as the stream's first byte selects. Decryption writes into a
 * static MemoryStream, which inflation then reads from. Both static buffers are reused from one
 * call to the next, so the whole method runs under one static lock. When neither stage leaves a
 * buffer, the input bytes from its current position to the end are returned unchanged.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;

namespace Conversion
{
    internal class PayloadDecoder
    {
        /// <summary>
        /// The capacities start at int.MaxValue and int.MinValue as markers that mean "size the
        /// buffer from the input". These assignments run after the field initializers, so they
        /// replace the zeros.
        /// </summary>
        static PayloadDecoder()
        {
            decryptedCapacity = int.MaxValue;
            inflatedCapacity = int.MinValue;
            decryptedStream = null;
            inflatedStream = null;
            syncRoot = new object();
        }

        public PayloadDecoder()
        {
        }

        internal static byte[] Decode(Stream input)
        {
            object obj = PayloadDecoder.syncRoot;
            byte[] result;
            lock (obj)
            {
                Stream stream = input;
                MemoryStream memoryStream = null;
                // Bit 0 of the flag byte selects DES decryption and bit 1 selects deflate. With
                // both set, the data is decrypted first and the result is then inflated.
                byte b = (byte)input.ReadByte();
                if ((b & 1) != 0)
                {
                    DESCryptoServiceProvider desCryptoServiceProvider = new DESCryptoServiceProvider();
                    // After the flag byte the header holds 8 bytes of IV and then 8 bytes of key;
                    // the ciphertext starts at position 17.
                    byte[] array = new byte[8];
                    int num = input.Read(array, 0, 8);
                    desCryptoServiceProvider.IV = array;
                    byte[] array2 = new byte[8];
                    int num2 = input.Read(array2, 0, 8);
                    bool flag = true;
                    byte[] array3 = array2;
                    for (int i = 0; i < array3.Length; i++)
                    {
                        if (array3[i] != 0)
                        {
                            flag = false;
                            break;
                        }
                    }
                    // A key field of all zero bytes is replaced by the executing assembly's public
                    // key token.
                    if (flag)
                    {
                        array2 = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
                    }
                    desCryptoServiceProvider.Key = array2;
                    if (PayloadDecoder.decryptedStream == null)
                    {
                        if (PayloadDecoder.decryptedCapacity == int.MaxValue)
                        {
                            // On first use the buffer is sized to the whole input length.
                            // MemoryStream grows past this if it needs to.
                            PayloadDecoder.decryptedStream = new MemoryStream((int)input.Length);
                        }
                        else
                        {
                            PayloadDecoder.decryptedStream = new MemoryStream(PayloadDecoder.decryptedCapacity);
                        }
                    }
                    PayloadDecoder.decryptedStream.Position = 0L;
                    ICryptoTransform cryptoTransform = desCryptoServiceProvider.CreateDecryptor();
                    int inputBlockSize = cryptoTransform.InputBlockSize;
                    int outputBlockSize = cryptoTransform.OutputBlockSize;
                    byte[] array4 = new byte[cryptoTransform.OutputBlockSize];
                    byte[] array5 = new byte[cryptoTransform.InputBlockSize];
                    int num3 = (int)input.Position;
                    // Full blocks are decrypted only while at least one byte lies past them, so
                    // the last block always goes to TransformFinalBlock, which strips the padding.
                    // Example with 8-byte DES blocks and a 33-byte input: one block is read at
                    // position 17. Then 25 + 8 is not below 33, so bytes 25 to 32 form the final
                    // block.
                    while ((long)(num3 + inputBlockSize) < input.Length)
                    {
                        input.Read(array5, 0, inputBlockSize);
                        int num4 = cryptoTransform.TransformBlock(array5, 0, inputBlockSize, array4, 0);
                        PayloadDecoder.decryptedStream.Write(array4, 0, num4);
                        num3 += inputBlockSize;
                    }
                    int num5 = input.Read(array5, 0, (int)(input.Length - (long)num3));
                    byte[] array6 = cryptoTransform.TransformFinalBlock(array5, 0, (int)(input.Length - (long)num3));
                    PayloadDecoder.decryptedStream.Write(array6, 0, array6.Length);
                    // Inflation, if requested, reads the decrypted buffer instead of the raw
                    // input, so the buffer is rewound first.
                    stream = PayloadDecoder.decryptedStream;
                    stream.Position = 0L;
                    memoryStream = PayloadDecoder.decryptedStream;
                }
                if ((b & 2) != 0)
                {
                    // If inflation throws, the exception is ignored. The result then falls back to
                    // the decrypted bytes, or to the raw remainder when no decryption ran.
                    try
                    {
                        if (PayloadDecoder.inflatedStream == null)
                        {
                            if (PayloadDecoder.inflatedCapacity == int.MinValue)
                            {
                                // With no capacity set, the inflate buffer starts at twice the
                                // compressed length.
                                PayloadDecoder.inflatedStream = new MemoryStream((int)stream.Length * 2);
                            }
                            else
                            {
                                PayloadDecoder.inflatedStream = new MemoryStream(PayloadDecoder.inflatedCapacity);
                            }
                        }
                        PayloadDecoder.inflatedStream.Position = 0L;
                        DeflateStream deflateStream = new DeflateStream(stream, CompressionMode.Decompress);
                        int num6 = 1000;
                        byte[] buffer = new byte[num6];
                        int num7;
                        do
                        {
                            num7 = deflateStream.Read(buffer, 0, num6);
                            if (num7 > 0)
                            {
                                PayloadDecoder.inflatedStream.Write(buffer, 0, num7);
                            }
                        }
                        while (num7 >= num6);
                        memoryStream = PayloadDecoder.inflatedStream;
                    }
                    catch (Exception)
                    {
                    }
                }
                if (memoryStream != null)
                {
                    result = memoryStream.ToArray();
                }
                else
                {
                    // No stage produced a buffer, so the rest of the input is copied from its
                    // current position.
                    byte[] array7 = new byte[input.Length - input.Position];
                    input.Read(array7, 0, array7.Length);
                    result = array7;
                }
            }
            return result;
        }

        private static MemoryStream decryptedStream = null;

        private static MemoryStream inflatedStream = null;

        private static object syncRoot = null;

        private static int decryptedCapacity = 0;

        private static int inflatedCapacity = 0;
    }
}
