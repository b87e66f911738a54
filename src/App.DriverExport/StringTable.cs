using System.IO;
using System.Reflection;
using System.Text;

namespace App.DriverExport
{
    internal class StringTable
    {
        internal static readonly byte[] StringData;

        static StringTable()
        {
            if (StringData == null)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                // Resource name is the assembly name written twice.
                Stream resource = assembly.GetManifestResourceStream(assembly.GetName().Name + assembly.GetName().Name);

                StringData = PayloadDecoder.DecodePayload(resource);
            }
        }

        public StringTable()
        {
        }

        /// <summary>
        /// index is a byte offset into StringData, not an ordinal.
        /// </summary>
        internal static string ReadString(int index)
        {
            int length = 0;
            // Length prefix is one byte when the top bit is clear (0-127), two bytes with 10 (e.g.
            // 0x81 0x00 = 256), else four bytes with the top two bits dropped.
            if ((StringData[index] & 0x80) == 0)
            {
                length = StringData[index];
                index++;
            }
            else if ((StringData[index] & 0x40) == 0)
            {
                length = (StringData[index] & ~0x80) << 8;
                length = length | StringData[index + 1];
                index += 2;
            }
            else
            {
                length = (StringData[index] & ~0xC0) << 24;
                length = length | StringData[index + 1] << 16;
                length = length | StringData[index + 2] << 8;
                length = length | StringData[index + 3];
                index += 4;
            }

            if (length < 1)
                return string.Empty;

            // Length counts bytes of UTF-16 text, so two per character.
            string text = Encoding.Unicode.GetString(StringData, index, length);
            return string.Intern(text);
        }
    }
}
