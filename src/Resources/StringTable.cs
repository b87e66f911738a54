/*
 * Serves every text fragment the program uses from one byte blob read out of an embedded resource
 * in the static constructor. An entry is addressed by byte offset and stores a big-endian length
 * prefix of one, two or four bytes, followed by that many bytes of UTF-16 little-endian text.
 */
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Encryption;
using Dalvato.Go.Common.Helpers;
using System;
using System.IO;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Utils.Persistence.Sql.ExecuteSql;

namespace Resources
{
    internal class StringTable 
    {
        internal static readonly byte[] StringData;
        static StringTable()
        {
            if (StringData == null) {
                System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
                // The resource name is the assembly name written twice in a row.
                System.IO.Stream stream = asm.GetManifestResourceStream(asm.GetName().Name + asm.GetName().Name);
                StringData = BinaryStreamHelper.ReadAllBytes(stream);
            }
        }

        /// <summary>
        /// index is a byte offset into StringData, not an ordinal, and length counts bytes.
        /// Example: a first byte 0x0A gives 10 bytes, or five chars; bytes 0x81 0x04 give (0x01
        /// &lt;&lt; 8) | 0x04 = 260; a first byte with its top two bits set uses its low six bits
        /// plus three more bytes.
        /// </summary>
        internal static String GetString(Int32 index)
        {
            Int32 length = 0;

            if ((StringTable.StringData[index] & 0x80) == 0)
            {
                length = StringTable.StringData[index];
                index++;
            }
            else if ((StringTable.StringData[index] & 0x40) == 0)
            {
                length = (StringTable.StringData[index] & ~0x80) << 8;
                length |= StringTable.StringData[index + 1];
                index += 2;
            }
            else
            {
                length = (StringTable.StringData[index] & ~0xC0) << 24;
                length |= StringTable.StringData[index + 1] << 16;
                length |= StringTable.StringData[index + 2] << 8;
                length |= StringTable.StringData[index + 3];
                index += 4;
            }

            // A zero length returns the empty string without decoding.
            if (length < 1) return String.Empty;
            
            String text = System.Text.Encoding.Unicode.GetString(StringTable.StringData, index, length);
            // Interning makes repeated lookups of the same text return one shared instance.
            return String.Intern(text);
        }
    }
}
