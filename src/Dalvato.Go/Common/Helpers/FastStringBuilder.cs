/*
 * Collects appended pieces in a list and keeps a running total of their lengths. ToString can then
 * create one StringBuilder with exactly that capacity and copy every piece into it in order.
 */
using System.Collections.Generic;
using System.Text;

namespace Dalvato.Go.Common.Helpers
{
    public sealed class FastStringBuilder
    {
        readonly List<string> _accumulator = new List<string>();
        private int _accumulatorSize;

        public int Length => _accumulatorSize;

        public void Append(string text)
        {
            _accumulator.Add(text);
            _accumulatorSize += text.Length;
        }

        public void Append(char text)
        {
            // A single char is wrapped as a one-character string so that the length total stays in
            // characters.
            Append(new string(new char[] { text }));
        }

        public void AppendLine(string text)
        {
            Append(text);
            // The line ending is always CRLF, whatever the platform; that adds 2 to Length for
            // each AppendLine call.
            Append("\r\n");
        }

        public override string ToString()
        {
            StringBuilder serialBuilder = new StringBuilder(_accumulatorSize);
            foreach (string builderAccumulation in _accumulator)
            {
                serialBuilder.Append(builderAccumulation);
            }

            return serialBuilder.ToString();
        }
    }
}
