using System.IO;
using System.Text;

namespace Dalvato.Go.Ews.Helpers
{
    /// <summary>
    /// Response filter that passes everything written on to the inner filter and keeps a copy, so
    /// the written response can be read back (ReadStream) when the request ends.
    /// </summary>
    public class OutputFilterStream : Stream
    {
        private readonly Stream innerStream;
        private readonly MemoryStream copyStream = new MemoryStream();

        public OutputFilterStream(Stream inner)
        {
            innerStream = inner;
        }

        public string ReadStream()
        {
            lock (innerStream)
            {
                return Encoding.UTF8.GetString(copyStream.GetBuffer(), 0, (int)copyStream.Length);
            }
        }

        public override bool CanRead => innerStream.CanRead;
        public override bool CanSeek => false;
        public override bool CanWrite => innerStream.CanWrite;
        public override long Length => innerStream.Length;

        public override long Position
        {
            get => innerStream.Position;
            set => innerStream.Position = value;
        }

        public override void Flush() => innerStream.Flush();
        public override long Seek(long offset, SeekOrigin origin) => innerStream.Seek(offset, origin);
        public override void SetLength(long value) => innerStream.SetLength(value);
        public override int Read(byte[] buffer, int offset, int count) => innerStream.Read(buffer, offset, count);

        public override void Write(byte[] buffer, int offset, int count)
        {
            lock (innerStream)
            {
                copyStream.Write(buffer, offset, count);
            }
            innerStream.Write(buffer, offset, count);
        }

        public override void Close()
        {
            innerStream.Close();
            base.Close();
        }
    }
}
