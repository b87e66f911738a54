/*
 * Runs SQL script files against the first known SQL Server instance by starting a hidden external
 * process and waiting for it. Each script is read, its CRC tail checked by ReadScript, then either
 * expanded with String.Format arguments or given variables, written to a random temp file and
 * passed to RunSqlcmd with a command line built from string-table fragments, the server name and
 * either integrated security or the SQL login and password. The instance list is worked out once
 * and kept in the static instanceNames field, and SetHardcoded replaces it. AppendCrcToScripts
 * stamps CRC tails onto scripts so that ReadScript accepts them later.
 */
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Encryption;
using Dalvato.Go.Common.Helpers;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.Win32;
using System;
using System.Data;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dalvato.Go.Common;

namespace Dalvato.Utils.Persistence.Sql.ExecuteSql
{
    public static class ExecuteScriptFile
    {
        internal const string ErrorLogFileFormat = "gosqlerror.{0}.txt";
        internal const string InfoLogFileName = "gosqlinfo.txt";
        /// <summary>
        /// Cache behind SqlInstanceNames: null until the first read or a SetHardcoded call, then
        /// reused for the life of the process.
        /// </summary>
        private static String[] instanceNames;
        private static char[] GetPasswordPrefix() { return new[] { 'X', 'X', 'X', 'X', 'X', }; }
        private static string GetPasswordHeader(){ return Resources.StringTable.GetString(564); }
        
        public static String[] SqlInstanceNames
        {
            get
            {
                // Any non-null array counts as cached, so an empty result is kept too and the
                // lookup is not retried.
                if (instanceNames != null) return instanceNames;
                // Settings decide the source: the declared server and instance from settings, or
                // local SMO enumeration, which can itself fall back to the declared instance.
                instanceNames = GenericSettings.DatabaseAlwaysUseDeclaredInstance ? GetDeclaredInstance() : EnumerateSqlInstances();
                
                if (instanceNames.Length > 0)
                    Console.WriteLine(Resources.StringTable.GetString(1) + instanceNames[0]);
                return instanceNames;
            }
        }

        private static String[] GetDeclaredInstance()
        {
            // The name is the configured server name and the configured instance name joined by
            // string-table entry 311.
            String server_name = GenericSettings.DatabaseServerName.Value + Resources.StringTable.GetString(311) + GenericSettings.DatabaseInstanceName.Value;
            Console.WriteLine(Resources.StringTable.GetString(314) + server_name);
            return new[]{ server_name };
        }

        private static String[] EnumerateSqlInstances()
        {
            // Passing true asks SMO for local servers only.
            DataTable dataTable = SmoApplication.EnumAvailableSqlServers(true);
            String[] result = new String[dataTable.Rows.Count];

            // Only exactly one local row is used; zero rows or several rows (for example two local
            // instances) fall back to the declared instance from settings.
            if (dataTable.Rows.Count == 1)
            {
                int nInstance = 0;
                foreach (DataRow row in dataTable.Rows)
                {
                    // A null row leaves its slot in result as null.
                    if (row != null)
                    {
                        Console.WriteLine(string.Format(Resources.StringTable.GetString(399), nInstance, row[Resources.StringTable.GetString(460)], row[Resources.StringTable.GetString(469)]));
                        // Any exception while reading the row is swallowed, so the slot keeps
                        // whatever was assigned before it: null, or the bare server name if the
                        // failure came after that assignment.
                        try
                        {
                            result[nInstance] = row[Resources.StringTable.GetString(460)].ToString();
                            // When column 469 of the row is empty, the configured instance name is
                            // added: a server S becomes S, then entry 311, then
                            // DatabaseInstanceName.
                            if (String.IsNullOrEmpty(row[Resources.StringTable.GetString(469)].ToString()))
                            {
                                String actual = result[nInstance] + Resources.StringTable.GetString(311) +
                                                GenericSettings.DatabaseInstanceName.Value;
                                FileSystemHelper.PrimalTrace(Resources.StringTable.GetString(486) + actual);
                                result[nInstance] = actual;
                            }
                        }
                        catch (Exception) { }
                    }
                    nInstance++;
                }
            }
            else
            {
                Console.WriteLine(Resources.StringTable.GetString(535));
                result = GetDeclaredInstance();
            }
            return result;
        }

        public static void SetHardcoded(String instanceName)
        {
            // Later reads of SqlInstanceNames return this single name with no settings lookup,
            // enumeration or console output.
            instanceNames = new[] { instanceName };
        }

        /// <summary>
        /// If the path doesn't exist the result is FileNotFound; if the CRC doesn't match, the result is InvalidCrc.
        /// </summary>
        /// <param name="scriptPath">Path to the script that will be executed.</param>
        /// <param name="password">Password of the SQL login.</param>
        /// <param name="arguments">A sequence of strings to be replaced in the script (C++ style).</param>
        public static ExecuteScriptResult WithFormat(String scriptPath, String password, params String[] arguments)
        {
            // Resolving the instance first means a missing server yields InstanceNotFound before
            // the script file is touched.
            if (SqlInstanceNames.Length == 0) return ExecuteScriptResult.InstanceNotFound;
            String text;
            ExecuteScriptResult checkResult = ReadScript(scriptPath, out text);
            if (checkResult != ExecuteScriptResult.Ok) return checkResult;
            try
            {
                // Placeholders follow String.Format rules: with arguments ["Db"], "USE {0}"
                // becomes "USE Db"; a placeholder past the last argument or an unmatched brace
                // throws and is reported as FormatError.
                text = String.Format(text, arguments.Select(s => s).ToArray());
            }
            catch { return ExecuteScriptResult.FormatError; }
            return RunText(text, password);
        }

        /// <summary>
        /// GoFormat: as above, with the built-in login password.
        /// </summary>
        public static ExecuteScriptResult WithFormat(String scriptPath, ExecuteScriptMode mode, params String[] arguments)
        {
            // Forwards to the password overload with DefaultPassword; mode is passed no further.
            return WithFormat(scriptPath, DefaultPassword, arguments);
        }

        /// <summary>
        /// GoFormat: each variable is a sqlcmd ":setvar" line; the lines head the script text, which
        /// then runs as WithFormat runs it, with the built-in login password.
        /// </summary>
        public static ExecuteScriptResult WithVariables(String scriptPath, ExecuteScriptMode mode, params String[] variables)
        {
            if (SqlInstanceNames.Length == 0) return ExecuteScriptResult.InstanceNotFound;
            String text;
            ExecuteScriptResult checkResult = ReadScript(scriptPath, out text);
            if (checkResult != ExecuteScriptResult.Ok) return checkResult;
            // Variables are joined with newlines ahead of the script: ["a", "b"] gives "a",
            // newline, "b", newline, then the script; no variables gives a single leading newline.
            return RunText(String.Join(Environment.NewLine, variables) + Environment.NewLine + text, DefaultPassword);
        }

        /// <summary>
        /// Writes the text to a temp file and runs it against SqlInstanceNames[0]; callers check
        /// beforehand that the array is not empty.
        /// </summary>
        private static ExecuteScriptResult RunText(String text, String password)
        {
            String tempFilePath = WriteTempFile(text);

            // With integrated security the user name and password fragments are left out;
            // otherwise SqlUserName and the given password are put into the command line.
            String argument = GenericSettings.DatabaseIntegratedSecurity
                ? Resources.StringTable.GetString(70) + SqlInstanceNames[0] + Resources.StringTable.GetString(95) + tempFilePath + Resources.StringTable.GetString(122)
                : Resources.StringTable.GetString(70) + SqlInstanceNames[0] + Resources.StringTable.GetString(77) + SqlUserName + Resources.StringTable.GetString(86) + password + Resources.StringTable.GetString(95) + tempFilePath + Resources.StringTable.GetString(122);
            return RunSqlcmd(tempFilePath, argument);
        }

        public static ExecuteScriptResult WithVariables(String scriptPath, String password, params String[] variables)
        {
            if (SqlInstanceNames.Length == 0) return ExecuteScriptResult.InstanceNotFound;
            String text;
            ExecuteScriptResult checkResult = ReadScript(scriptPath, out text);
            if (checkResult != ExecuteScriptResult.Ok) return checkResult;
            // Unlike the overload above, the temp file holds the script unchanged and the
            // variables go onto the command line instead.
            String tempFilePath = WriteTempFile(text);

            List<String> list = new List<String>();
            
            foreach (var variable in variables)
            {
                // Each variable is preceded by entry 159, so ["x", "y"] becomes [entry 159, "x",
                // entry 159, "y"] before being combined with separator entry 164.
                list.Add(Resources.StringTable.GetString(159));
                list.Add(variable);
            }

            String varList = Dalvato.Go.Common.Helpers.StringHelper.Listing(list, Resources.StringTable.GetString(164));

            String argument = GenericSettings.DatabaseIntegratedSecurity
                ? Resources.StringTable.GetString(70) + SqlInstanceNames[0] + Resources.StringTable.GetString(167) + tempFilePath + Resources.StringTable.GetString(178) + varList
                : Resources.StringTable.GetString(70) + SqlInstanceNames[0] + Resources.StringTable.GetString(77) + SqlUserName + Resources.StringTable.GetString(86) + password + Resources.StringTable.GetString(167) + tempFilePath + Resources.StringTable.GetString(178) + varList;

            return RunSqlcmd(tempFilePath, argument);
        }

        internal static String SqlUserName{get{return Resources.StringTable.GetString(217);}}
        /// <summary>
        /// Rebuilt by BuildDefaultPassword on every read; nothing is cached.
        /// </summary>
        internal static String DefaultPassword { get { return BuildDefaultPassword(); } }

        /// <summary>
        /// Starts the hidden process and blocks until it exits. A null process or a positive exit
        /// code gives SqlcmdError; on success tempFilePath is deleted, and on failure it is kept.
        /// </summary>
        internal static ExecuteScriptResult RunSqlcmd(String tempFilePath, String arguments)
        {
            Process hidden = ProcessHelper.CreateHidden(Resources.StringTable.GetString(222), arguments);

            if (hidden == null) return ExecuteScriptResult.SqlcmdError;

            hidden.Start();

            hidden.WaitForExit();

            if (hidden.ExitCode > 0)
            {
                // If we got an error, keep a timestamped copy of the output file
                if (File.Exists(Resources.StringTable.GetString(235)))
                    File.Copy(Resources.StringTable.GetString(235), string.Format(Resources.StringTable.GetString(262), StringHelper.LexicographicTimestampFormat(DateTime.Now)), true);
                return ExecuteScriptResult.SqlcmdError;
            }

            FileSystemHelper.SafeDelete(tempFilePath, false);
            return ExecuteScriptResult.Ok;
        }

        private static String WriteTempFile(String text)
        {
            // Path.GetRandomFileName gives a fresh name under Paths.GetTempPath, so concurrent
            // runs do not share a file.
            String tempFilePath = Path.Combine(Paths.GetTempPath(), Path.GetRandomFileName());
            // StreamWriter with only a path writes UTF-8 without a byte order mark, whatever
            // encoding the source script had.
            using (StreamWriter sw = new StreamWriter(tempFilePath))
            {
                sw.Write(text);
                sw.Flush();
            }
            return tempFilePath;
        }

        private static ExecuteScriptResult ReadScript(String scriptPath, out String text)
        {
            text = "";
            // A missing file yields FileNotFound with text left empty.
            if (!File.Exists(scriptPath)) return ExecuteScriptResult.FileNotFound;

            // Byte order marks in the script pick the decoding; otherwise the reader's default
            // UTF-8 is used.
            using (StreamReader sr = new StreamReader(scriptPath, true))
            {
                text = sr.ReadToEnd();
            }
            // The text handed on is whatever VerifyAndChopCrcTail leaves in the ref variable; a
            // failed check yields InvalidCrc.
            return PolynomialCrc.VerifyAndChopCrcTail(ref text) ? ExecuteScriptResult.Ok : ExecuteScriptResult.InvalidCrc;
        }

        /// <summary>
        /// Concatenates the prefix characters, header entry 564 and the hex form of the secret
        /// bytes, converts that hex text to bytes, descrambles it and maps each resulting byte to
        /// one char with the same code.
        /// </summary>
        private static String BuildDefaultPassword()
        {
            char[] processedPassword = GetPasswordPrefix();
            String header = GetPasswordHeader();
            String secret = StringHelper.ByteHexSequenceToHexString(GetSecretBytes(), false);
            byte[] shatteredPassword = HashScrambler.Descramble(StringHelper.HexStringToByteHexSequence(new String(processedPassword) + header + secret), true);
            char[] cleanPassword = new char[shatteredPassword.Length];
            for (int i = 0; i < cleanPassword.Length; i++) cleanPassword[i] = (char)(shatteredPassword[i]);
            return new String(cleanPassword);
        }

        private static String FindSqlcmdPath()
        {
            String regkey = Resources.StringTable.GetString(575);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(regkey))
            {
                if (key == null) return null;

                foreach (String subKeyName in key.GetSubKeyNames())
                {
                    if (subKeyName.StartsWith(Resources.StringTable.GetString(654)) == false) return null;

                    using (RegistryKey subKey = key.OpenSubKey(subKeyName))
                    {
                        if (subKey == null) return null;

                        if (subKey.GetValue("").ToString() != Resources.StringTable.GetString(667)) continue;
                        RegistryKey setupRegkey = subKey.OpenSubKey(Resources.StringTable.GetString(690));
                        if (setupRegkey == null) return null;

                        return Path.Combine(setupRegkey.GetValue(Resources.StringTable.GetString(701)).ToString(), Resources.StringTable.GetString(722));
                    }
                }
            }

            return "";
        }

        private static byte[] GetSecretBytes()
        {
            return StringHelper.HexStringToByteHexSequence(Resources.StringTable.GetString(749));
        }

        /// <summary>
        /// Append a CRC tail to all matching scripts and write them to the destination path
        /// </summary>
        internal static ExecuteScriptResult AppendCrcToScripts(String password, String scriptFolder, String destination, String scriptSpec)
        {
            // A caller must supply DefaultPassword; any other value returns InvalidPassword before
            // any file is read or written.
            if (password != DefaultPassword) return ExecuteScriptResult.InvalidPassword;

            List<FileInfo> scripts = new List<FileInfo>();
            // A null or empty scriptFolder means the folder named by entry 299.
            String folder = (String.IsNullOrEmpty(scriptFolder)) ? Resources.StringTable.GetString(299) : scriptFolder;

            // A missing folder leaves the list empty, and the method still returns Ok.
            if (Directory.Exists(folder))
            {
                // scriptSpec is a Directory.GetFiles search pattern, matched in the top folder
                // only.
                scripts.AddRange(Directory.GetFiles(folder, scriptSpec).Select(s => new FileInfo(s)));
            }

            foreach (FileInfo fileInfo in scripts)
            {
                String path = fileInfo.FullName;
                String content;

                using (StreamReader sr = new StreamReader(path, true))
                {
                    content = sr.ReadToEnd();
                }
                
                String contentWithCrc = PolynomialCrc.AppendCrcTail(content);
                
                String destFilePath = Path.Combine(destination, fileInfo.Name);

                // When source and destination paths are the same string, entry 302 is appended to
                // the name so the source is not overwritten; a different spelling of the same
                // folder is not caught by this comparison.
                if (destFilePath.Equals(path)) destFilePath = path + Resources.StringTable.GetString(302);
                
                // Passing false overwrites any existing destination file.
                using (StreamWriter sw = new StreamWriter(destFilePath, false))
                {
                    sw.Write(contentWithCrc);
                    sw.Flush();
                }
            }

            return ExecuteScriptResult.Ok;
        }
    }
}
