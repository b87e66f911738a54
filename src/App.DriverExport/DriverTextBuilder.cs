/*
 * Builds one text document in a StringBuilder from an ExcelResourceSource. Generate writes a
 * header comment block and a line containing the source's Mask, then calls writeBackup, which adds
 * two more comment blocks with Mask lines and then one line for each resource that its type filter
 * keeps. Every piece is appended to the shared m_sb through three comment-block helpers, so the
 * order of the calls is the order of the output.
 */
using System;
using System.Collections;
using System.Text;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Legacy;

namespace App.DriverExport
{
    internal class DriverTextBuilder
    {
        /// <summary>
        /// Supplies the Mask value, which is inserted into several lines, and the resource
        /// enumeration that writeBackup walks.
        /// </summary>
        private ExcelResourceSource m_Source;
        /// <summary>
        /// Collects all output and is never cleared, so a second Generate call on the same instance
        /// returns the first call's text followed by the new text.
        /// </summary>
        private StringBuilder m_sb = new StringBuilder();

        public DriverTextBuilder(ExcelResourceSource source)
        {
            this.m_Source = source;
        }

        /// <summary>
        /// Appends the header and calls writeBackup last, so the resource section always follows
        /// the header.
        /// </summary>
        public string Generate()
        {
            this.writeOpenCommentBlock();
            this.writeCommentLine(StringTable.ReadString(30374) + this.m_Source.Mask.ToString() + StringTable.ReadString(30413));
            this.writeCommentLine(StringTable.ReadString(30432));
            this.writeCommentLine("");
            this.writeCommentLine("");
            this.writeCommentLine(StringTable.ReadString(29874));
            this.writeCommentLine(StringTable.ReadString(30481));
            this.writeCommentLine(StringTable.ReadString(30621) + this.m_Source.Mask.ToString() + StringTable.ReadString(30700));
            this.writeCommentLine(StringTable.ReadString(30749));
            this.writeCommentLine(StringTable.ReadString(30876));
            this.writeCloseCommentBlock();
            this.m_sb.Append(StringTable.ReadString(30939) + this.m_Source.Mask.ToString() + StringTable.ReadString(30970));
            this.m_sb.Append(StringTable.ReadString(1686));

            this.writeBackup();
            return this.m_sb.ToString();
        }
        #region "Output Code Flush"
        /// <summary>
        /// Appends two comment blocks, each followed by a line that embeds Mask, then one line per
        /// kept resource, then a fixed closing string.
        /// </summary>
        private void writeBackup()
        {
            this.writeOpenCommentBlock();
            this.writeCommentLine(StringTable.ReadString(182964));
            this.writeCommentLine(StringTable.ReadString(183108));
            this.writeCommentLine("");
            this.writeCommentLine("");
            this.writeCommentLine(StringTable.ReadString(31123));
            this.writeCommentLine("");
            this.writeCommentLine(StringTable.ReadString(31255));
            this.writeCommentLine(StringTable.ReadString(31366));
            this.writeCommentLine(StringTable.ReadString(31510));
            this.writeCloseCommentBlock();
            this.m_sb.Append(StringTable.ReadString(70542) + this.m_Source.Mask.ToString() + StringTable.ReadString(183203));

            this.writeOpenCommentBlock();
            this.writeCommentLine(StringTable.ReadString(185083));
            this.writeCommentLine(StringTable.ReadString(185219));
            this.writeCommentLine(StringTable.ReadString(183108));
            this.writeCommentLine("");
            this.writeCommentLine("");
            this.writeCommentLine(StringTable.ReadString(57823));
            this.writeCommentLine(StringTable.ReadString(57910));
            this.writeCloseCommentBlock();
            this.m_sb.Append(StringTable.ReadString(72630) + this.m_Source.Mask.ToString() + StringTable.ReadString(185363));

            // The enumerator is disposed in the finally block when it implements IDisposable,
            // which is what a foreach loop would do.
            IEnumerator resources = this.m_Source.GetResources();
            try
            {
                while (resources.MoveNext())
                {
                    Resource res = (Resource)resources.Current;
                    // Trimming and uppercasing make the type comparisons ignore case and
                    // surrounding spaces, so " abc " is compared as "ABC"; a null ResType throws
                    // here.
                    string s_restype = res.ResType.Trim().ToUpper();

                    // Resources of these six types produce no output at all.
                    if (s_restype == StringTable.ReadString(27233)
                        || s_restype == StringTable.ReadString(187043)
                        || s_restype == StringTable.ReadString(27228)
                        || s_restype == StringTable.ReadString(187048)
                        || s_restype == StringTable.ReadString(187064)
                        || s_restype == StringTable.ReadString(187075))
                    {
                        continue;
                    }

                    // Resources of this one type are written with their DtmVariableName rather
                    // than their index and label.
                    if (s_restype == StringTable.ReadString(187053))
                    {
                        this.m_sb.Append(StringTable.ReadString(187098) + res.DtmVariableName + StringTable.ReadString(12833));
                        continue;
                    }

                    // Every other type gets a line built from its Index and its Label.
                    this.m_sb.Append(StringTable.ReadString(187133) + res.Index.ToString() + StringTable.ReadString(16334) + res.Label + StringTable.ReadString(1686));
                }
            }
            finally
            {
                IDisposable disposable = resources as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }

            // Appended even when the source yields no resources.
            this.m_sb.Append(StringTable.ReadString(187138));
        }

        /// <summary>
        /// writeCloseCommentBlock appends the same two strings in the reverse order, so the two
        /// mirror each other.
        /// </summary>
        private void writeOpenCommentBlock()
        {
            this.m_sb.Append(StringTable.ReadString(8406));
            this.m_sb.Append(StringTable.ReadString(8570));
        }

        private void writeCommentLine(string text)
        {
            // Text shorter than 75 characters is padded with spaces so the closing string lines
            // up, and an empty string becomes 75 spaces; longer text is not cut, so that line runs
            // past the others.
            this.m_sb.Append(StringTable.ReadString(8734) + text.PadRight(75, ' ') + StringTable.ReadString(8739));
        }

        private void writeCloseCommentBlock()
        {
            this.m_sb.Append(StringTable.ReadString(8570));
            this.m_sb.Append(StringTable.ReadString(8406));
        }
        #endregion
    }
}
