using System.IO;

namespace Dalvato.Go.Common.Helpers
{
    public static class BinaryStreamHelper
    {
        /// <summary>
        /// Everything the stream holds from its current position on.
        /// </summary>
        public static byte[] ReadAllBytes(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
