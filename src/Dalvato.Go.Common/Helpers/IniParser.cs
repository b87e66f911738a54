/*
 * Parses INI text line by line into an IniFile. Each line goes through INI_PROCESSORS in order
 * (empty line, remark, section header, key=value), and the first check that accepts it wins. A
 * line no check accepts, a key repeated within a section, or a section name that already appeared
 * earlier makes the whole parse return null. A header replaces the current section through the ref
 * parameter, and ParseText registers the new section when its name differs from the previous one.
 */
using System.Text;

namespace Dalvato.Go.Common.Helpers
{
    public static class IniParser
    {
        private const char CR = '\r';
        private const char KEY_VALUE_SEPARATOR = '=';
        private const char LF = '\n';
        private const string REMARK_OPENER = ";";
        private const string SECTION_CLOSER = "]";
        private const string SECTION_OPENER = "[";

        private static readonly IniProcessor[] INI_PROCESSORS =
        {
            IsEmptyLine,
            IsRemark,
            IsSectionHeader,
            IsValue
        };

        /// <summary>
        /// Splitting on CR and LF separately turns each CRLF into an extra empty string, which
        /// IsEmptyLine accepts.
        /// </summary>
        private static readonly char[] LINE_TERMINATOR = {CR, LF};

        #region Public Methods

        public static IniFile ParseFile( string filename )
        {
            byte[] bytes = FileSystemHelper.ManagedRead( filename );
            // A null read gives null; otherwise the bytes are decoded as UTF-8.
            return bytes != null ? ParseText( Encoding.UTF8.GetString( bytes, 0, bytes.Length ) ) : null;
        }

        public static IniFile ParseText( string iniText )
        {
            // Key lines before the first header go into this section, whose name is empty.
            IniSection section = new IniSection();
            IniFile file = new IniFile();
            file.AddSection( section );
            string[] lines = iniText.Split( LINE_TERMINATOR );
            foreach ( string fileLine in lines )
            {
                IniSection prevSection = section;
                if ( !ProcessLine( fileLine, ref section ) )
                {
                    return null;
                }

                if ( section == null )
                {
                    continue;
                }

                // A non-header line leaves the same section in place, so equal names mean there is
                // nothing new to register.
                if ( prevSection != null && ( prevSection.Name == section.Name ) )
                {
                    continue;
                }

                if ( file.AddSection( section ) )
                {
                    continue;
                }

                // AddSection refused a name used earlier in the file, so the parse fails as a
                // whole.
                file = null;
                break;
            }

            return file;
        }

        #endregion

        #region Private Methods

        private static bool IsEmptyLine( string line, ref IniSection currentSection )
        {
            return string.IsNullOrEmpty( line );
        }

        private static bool IsRemark( string line, ref IniSection currentSection )
        {
            // Only lines that start with ';' count; a line with leading spaces or starting with
            // '#' falls through to the later checks.
            return line.StartsWith( REMARK_OPENER );
        }

        private static bool IsSectionHeader( string line, ref IniSection currentSection )
        {
            // ConditionalChop returns null when the line is not a bracketed header; otherwise its
            // result becomes the new section's name.
            string sectionName = line.ConditionalChop( SECTION_OPENER, SECTION_CLOSER );
            if ( sectionName != null )
            {
                currentSection = new IniSection {Name = sectionName};
                return true;
            }

            return false;
        }

        private static bool IsValue( string line, ref IniSection currentSection )
        {
            System.Collections.Generic.List<string> keyValuePair = line.SplitAt( KEY_VALUE_SEPARATOR );
            if ( ( currentSection != null ) && ( keyValuePair != null ) )
            {
                // Only the first two parts returned by SplitAt are used, as the key and the value.
                string key = keyValuePair[0];
                string value = keyValuePair[1];
                // A repeated key returns false, which fails the whole parse rather than
                // overwriting the first value.
                if ( !currentSection.Values.ContainsKey( key ) )
                {
                    currentSection.Values.Add( key, value );
                    return true;
                }
            }

            return false;
        }

        private static bool ProcessLine( string line, ref IniSection currentSection )
        {
            // Order matters: a remark is claimed before IsValue could read a line such as ";a=b"
            // as a key=value pair.
            foreach ( IniProcessor pass in INI_PROCESSORS )
            {
                if ( pass( line, ref currentSection ) )
                {
                    return true;
                }
            }

            return false;
        }

        #endregion
    }
}
