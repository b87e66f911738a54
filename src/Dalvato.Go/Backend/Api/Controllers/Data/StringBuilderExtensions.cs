/*
 * Adds Write overloads to StringBuilder that forward to Append or AppendFormat.
 */
using System.Text;

namespace Dalvato.Go.Backend.Api.Controllers.Data
{
    static class StringBuilderExtensions
    {
        public static void Write(this StringBuilder sb, string txt)
        {
            sb.Append(txt);
        }
        /// <summary>
        /// Literal braces in format must be doubled, because AppendFormat parses them.
        /// </summary>
        public static void Write(this StringBuilder sb, string format, params object[] args)
        {
            sb.AppendFormat(format, args);
        }
    }

}
