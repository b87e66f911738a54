using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;

namespace App.DriverExport
{
    /// <summary>
    /// Decodes a flagged payload: bit 0x1 means DES-encrypted, bit 0x2 means deflate-compressed;
    /// both may be set.
    /// </summary>
    internal class PayloadDecoder
    {
        /// <summary>
        /// Scratch streams are shared across calls and reused, so every call runs under syncRoot.
        /// </summary>
        private static MemoryStream decryptBuffer;
        private static MemoryStream inflateBuffer;
        private static int decryptCapacity;
        private static int inflateCapacity;

        private static object syncRoot;

        static PayloadDecoder()
        {
            // Sentinel values meaning the buffer is sized from the input length on first use.
            decryptCapacity = int.MaxValue;
            inflateCapacity = int.MinValue;

            decryptBuffer = null;
            inflateBuffer = null;

            syncRoot = new object();
        }

        public PayloadDecoder()
        {
        }

        internal static byte[] DecodePayload(Stream input)
        {
            lock (syncRoot)
            {
                Stream source = input;

                MemoryStream result = null;
                // First byte is the flag byte; the IV and key follow it only when bit 0x1 is set.
                byte flags = (byte)input.ReadByte();
                if ((flags & 0x1) != 0)
                {
                    DESCryptoServiceProvider cipher = new DESCryptoServiceProvider();

                    byte[] iv = new byte[8];
                    int ivRead = input.Read(iv, 0, 8);
                    cipher.IV = iv;

                    byte[] key = new byte[8];
                    int keyRead = input.Read(key, 0, 8);
                    // An all-zero key in the stream means the assembly's public key token is used
                    // instead.
                    bool keyIsEmpty = true;
                    foreach (byte keyByte in key)
                        if (keyByte != 0)
                        {
                            keyIsEmpty = false;
                            break;
                        }

                    if (keyIsEmpty)
                        key = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
                    cipher.Key = key;

                    if (decryptBuffer == null)
                        if (decryptCapacity == int.MaxValue)
                            decryptBuffer = new MemoryStream((int)input.Length);
                        else
                            decryptBuffer = new MemoryStream(decryptCapacity);
                    // Rewinds the reused buffer; bytes beyond what is written now stay from an
                    // earlier, longer payload.
                    decryptBuffer.Position = 0;

                    ICryptoTransform decryptor = cipher.CreateDecryptor();
                    int blockSize = decryptor.InputBlockSize;
                    byte[] outputBlock = new byte[decryptor.OutputBlockSize];
                    byte[] inputBlock = new byte[decryptor.InputBlockSize];

                    int position = (int)input.Position;
                    // Stops one block short so the last, padded block goes through
                    // TransformFinalBlock.
                    for (; (position + blockSize) < input.Length; position += blockSize)
                    {
                        int blockRead = input.Read(inputBlock, 0, blockSize);
                        int transformed = decryptor.TransformBlock(inputBlock, 0, blockSize, outputBlock, 0);
                        decryptBuffer.Write(outputBlock, 0, transformed);
                    }
                    // Remaining length is at most one block, since the loop stops once a full
                    // block would reach the end.
                    input.Read(inputBlock, 0, (int)(input.Length - position));
                    byte[] finalBlock = decryptor.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position));
                    decryptBuffer.Write(finalBlock, 0, finalBlock.Length);

                    // Decompression then reads the decrypted bytes instead of the raw input.
                    source = decryptBuffer;
                    source.Position = 0;
                    result = decryptBuffer;
                }

                if ((flags & 0x2) != 0)
                {
                    try
                    {
                        if (inflateBuffer == null)
                            if (inflateCapacity == int.MinValue)
                                inflateBuffer = new MemoryStream((int)source.Length * 2);
                            else
                                inflateBuffer = new MemoryStream(inflateCapacity);
                        inflateBuffer.Position = 0;

                        DeflateStream inflater = new DeflateStream(source, CompressionMode.Decompress);

                        int chunkSize = 1000;
                        byte[] chunk = new byte[chunkSize];

                        int read;
                        do
                        {
                            read = inflater.Read(chunk, 0, chunkSize);
                            if (read > 0)
                                inflateBuffer.Write(chunk, 0, read);
                        }
                        while (read > 0);
                        result = inflateBuffer;
                    }
                    catch (Exception) { }
                }

                if (result != null)
                    return result.ToArray();

                // With neither flag set, the bytes after the flag byte are returned unchanged.
                byte[] rest = new byte[input.Length - input.Position];
                input.Read(rest, 0, rest.Length);
                return rest;
            }
        }
    }
}
