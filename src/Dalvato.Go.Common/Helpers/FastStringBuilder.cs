/*
 * Collects appended strings in a list and keeps a running character count. The strings are
 * concatenated only when ToString runs, and the count presizes the StringBuilder there.
 */
using System.Collections.Generic;
using System.Text;

namespace Dalvato.Go.Common.Helpers
{
    /// <summary>
    ///     Optimizes use cases where the most string building will be consecutive appending of strings, which is the case for
    ///     custom serialization.
    /// </summary>
    public sealed class FastStringBuilder
    {
        private readonly List<string> _accumulator = new List<string>();
        private int _accumulatorSize;

        #region Properties

        public int Length
        {
            get
            {
                return _accumulatorSize;
            }
        }

        #endregion

        #region Public Methods

        public void Append(string text)
        {
            _accumulator.Add( text );
            // The count must follow every append, because ToString uses it as the initial
            // capacity.
            _accumulatorSize += text.Length;
        }

        public void Append(char text)
        {
            Append( new string( new[] {text} ) );
        }

        public void AppendLine(string text)
        {
            Append( text );
            // Line ends are always CRLF and add two to Length.
            Append( "\r\n" );
        }

        public override string ToString()
        {
            StringBuilder contents = new StringBuilder(_accumulatorSize);
            foreach (string atom in _accumulator)
            {
                contents.Append( atom );
            }

            return contents.ToString();
        }

        #endregion
    }
}
