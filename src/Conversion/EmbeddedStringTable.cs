/*
 * Loads a byte table from an embedded resource once, when the class is first used, and reads
 * length-prefixed UTF-16 strings out of it by byte offset. Blackboard and BugBuster get their log
 * texts this way.
 */
using System.IO;
using System.Reflection;
using System.Text;

namespace Conversion
{
    class EmbeddedStringTable
    {
        static EmbeddedStringTable()
        {
            if (EmbeddedStringTable.stringData == null)
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                string name = executingAssembly.GetName().Name;
                // The resource name is the assembly's simple name written twice in a row.
                // PayloadDecoder.Decode turns the stream into the table and may decrypt and
                // inflate it on the way.
                Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(name + name);
                EmbeddedStringTable.stringData = PayloadDecoder.Decode(manifestResourceStream);
            }
        }

        internal static string ReadString(int offset)
        {
            int num = 0;
            // The high bit of the prefix byte picks its form. When the bit is clear, the byte
            // itself is a length of 0 to 127 bytes, so 0x05 gives 5 bytes.
            if ((EmbeddedStringTable.stringData[offset] & 128) == 0)
            {
                num = (int)EmbeddedStringTable.stringData[offset];
                offset++;
            }
            else
            {
                // Prefix bits 10 use two bytes with 14 length bits, so 0x81 0x02 gives (1 << 8) |
                // 2 = 258 bytes. Prefix bits 11 use four bytes with 30 length bits.
                if ((EmbeddedStringTable.stringData[offset] & 64) == 0)
                {
                    num = ((int)(EmbeddedStringTable.stringData[offset] & 127) << 8);
                    num |= (int)EmbeddedStringTable.stringData[offset + 1];
                    offset += 2;
                }
                else
                {
                    num = ((int)(EmbeddedStringTable.stringData[offset] & 63) << 24);
                    num |= (int)EmbeddedStringTable.stringData[offset + 1] << 16;
                    num |= (int)EmbeddedStringTable.stringData[offset + 2] << 8;
                    num |= (int)EmbeddedStringTable.stringData[offset + 3];
                    offset += 4;
                }
            }
            if (num < 1)
            {
                return string.Empty;
            }
            // The length counts bytes, not characters, decoded as UTF-16 little-endian, so 258
            // bytes give 129 characters. Interning hands back one shared instance per distinct
            // text.
            string str = Encoding.Unicode.GetString(EmbeddedStringTable.stringData, offset, num);
            return string.Intern(str);
        }

        internal static readonly byte[] stringData;
    }
}
