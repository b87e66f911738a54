namespace Dalvato.Go.Business
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using Dalvato.Go.Trace;
    using TraceLevel = Dalvato.Go.Trace.TraceLevel;

    /// <summary>
    /// Helper class to run a program as the currently logged in user of the TerminalServices
    /// session.
    /// </summary>
    public static class ProcessAsUser
    {
        /**
         * Items required to implement ProcessAsUser feature.
         */

        #region Win32
        /// <summary>
        /// Win32 CloseHandle API.
        /// </summary>
        /// <param name="hObject">Handle to close.</param>
        /// <returns>True if successfull.</returns>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Win32 CreateEnvironmentBlock API.
        /// </summary>
        /// <param name="lpEnvironment">Pointer to allocated environmental variables.</param>
        /// <param name="hToken">Token to create environment block with.</param>
        /// <param name="bInherit">True if inheriting.</param>
        /// <returns></returns>
        [DllImport("userenv.dll", SetLastError = true)]
        private static extern bool CreateEnvironmentBlock(
            ref IntPtr lpEnvironment,
            IntPtr hToken,
            bool bInherit);

        /// <summary>
        /// Win32 CreateProcessAsUser API.
        /// </summary>
        /// <param name="hToken">Token representing user.</param>
        /// <param name="lpApplicationName">Application Name.</param>
        /// <param name="lpCommandLine">Command line parameters.</param>
        /// <param name="lpProcessAttributes">Process security attributes.</param>
        /// <param name="lpThreadAttributes">Token security attributes.</param>
        /// <param name="bInheritHandles">Inherits handles.</param>
        /// <param name="dwCreationFlags">Process creation flags.</param>
        /// <param name="lpEnvironment">Pointer to environment.</param>
        /// <param name="lpCurrentDirectory">Current directory.</param>
        /// <param name="lpStartupInfo">Startup information, station, desktop, etc.</param>
        /// <param name="lpProcessInformation">Process info structure.</param>
        /// <returns>True if successful.</returns>
        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool CreateProcessAsUser(
            IntPtr hToken,
            string lpApplicationName,
            string lpCommandLine,
            ref SECURITY_ATTRIBUTES lpProcessAttributes,
            ref SECURITY_ATTRIBUTES lpThreadAttributes,
            bool bInheritHandles,
            uint dwCreationFlags,
            IntPtr lpEnvironment,
            string lpCurrentDirectory,
            ref STARTUPINFO lpStartupInfo,
            out PROCESS_INFORMATION lpProcessInformation);

        /// <summary>
        /// Win32 DestroyEnvironmentBlock API.
        /// </summary>
        /// <param name="lpEnvironment">Pointer to environment.</param>
        /// <returns>True if succussful.</returns>
        [DllImport("userenv.dll", SetLastError = true)]
        private static extern bool DestroyEnvironmentBlock(IntPtr lpEnvironment);

        /// <summary>
        /// Win32 DuplicateTokenEx API.
        /// </summary>
        /// <param name="hExistingToken">Existing token.</param>
        /// <param name="dwDesiredAccess">Process access level.</param>
        /// <param name="lpThreadAttributes">Thread security attributes.</param>
        /// <param name="ImpersonationLevel">Impersonation level.</param>
        /// <param name="dwTokenType">TokenType (Primary vs. Impersonation).</param>
        /// <param name="phNewToken">New duplicated token.</param>
        /// <returns>True if successful.</returns>
        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool DuplicateTokenEx(
            IntPtr hExistingToken,
            uint dwDesiredAccess,
            ref SECURITY_ATTRIBUTES lpThreadAttributes,
            int ImpersonationLevel,
            int dwTokenType,
            ref IntPtr phNewToken);

        /// <summary>
        /// Win32 LogonUser API.
        /// </summary>
        /// <param name="username">Username to login.</param>
        /// <param name="domain">Domain that user is a part of.</param>
        /// <param name="password">Password of the user specified.</param>
        /// <param name="logonType">Logon type.</param>
        /// <param name="logonProvider">Login provier.</param>
        /// <param name="userToken">Result of logging in as user.</param>
        /// <returns>True if successful.</returns>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool LogonUser(
            string username,
            string domain,
            string password,
            LogonType logonType,
            LogonProvider logonProvider,
            out IntPtr userToken);

        /// <summary>
        /// Win32 OpenProcessToken API.
        /// </summary>
        /// <param name="ProcessHandle">Handle to process.</param>
        /// <param name="DesiredAccess">Requested level of access.</param>
        /// <param name="TokenHandle">Resulting token.</param>
        /// <returns>True if successful.</returns>
        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr ProcessHandle, uint DesiredAccess, ref IntPtr TokenHandle);

        #endregion

        #region Win32 Constants

        /// <summary>
        /// Default Value.
        /// </summary>
        private const int GENERIC_ALL_ACCESS = 0x10000000;

        /// <summary>
        /// Forces start feedback cursor on.
        /// </summary>
        private const int STARTF_FORCEONFEEDBACK = 0x00000040;

        /// <summary>
        /// Permits usage of wShowWindow member.
        /// </summary>
        private const int STARTF_USESHOWWINDOW = 0x00000001;

        /// <summary>
        /// STARTUP INFORMATION.
        /// </summary>
        private const short SW_SHOW = 5;

        /// <summary>
        /// Brand new token.
        /// </summary>
        private const uint TOKEN_ASSIGN_PRIMARY = 0x00000001;

        /// <summary>
        /// Token Duplication.
        /// </summary>
        private const uint TOKEN_DUPLICATE = 0x00000002;

        /// <summary>
        /// Token Access Level.
        /// </summary>
        private const uint TOKEN_QUERY = 0x00000008;

        /// <summary>
        /// Environment creation flag.
        /// </summary>
        private const uint CREATE_UNICODE_ENVIRONMENT = 0x00000400;

        #endregion

        /// <summary>
        /// Logs on with explicit credentials and launches with that token. A failed logon still
        /// calls Launch, which then does nothing and returns false.
        /// </summary>
        public static bool Launch(string programPath, string arguments, string user, string domain, string password)
        {
            // Obtain user token for interactive user login.
            IntPtr token = UserToken(user, domain, password);
            return Launch(programPath, arguments, token);
        }

        /// <summary>
        /// Runs cmdLine in the token's user context. Takes ownership of the token and closes it, so
        /// callers must not reuse or close it. A zero token returns false without any trace.
        /// </summary>
        public static bool Launch(string programPath, string arguments, IntPtr token)
        {
            bool success = false;

            try
            {
                if (token != IntPtr.Zero)
                {
                    // Get Environment for user.
                    IntPtr environment = GetEnvironmentBlock(token);

                    // Launch process as user.
                    success = LaunchProcessAsUser("\"" + programPath + "\" " + arguments, token, environment);

                    // Clean up.
                    if (environment != IntPtr.Zero)
                    {
                        // The block is released only after the process is created, because
                        // CreateProcessAsUser reads it during the call.
                        DestroyEnvironmentBlock(environment);
                    }

                    // Exceptions thrown before this line leave the token open, since the catch
                    // does not close it.
                    CloseHandle(token);
                }
            }
            catch (Exception ex)
            {
                Tracer.Trace(
                    TraceLevel.Error,
                    typeof(ProcessAsUser),
                    "Launch(String, String, IntPtr)",
                    new object[] { programPath, arguments, token },
                    "Error while executing a command as the current user.",
                    ex);
            }

            return success;
        }

        /// <summary>
        /// Detects a logged-in user by the presence of an explorer process and launches in that
        /// user's context. Otherwise it may start the program directly in the calling process's own
        /// context.
        /// </summary>
        public static bool Launch(
            string programPath,
            string arguments,
            bool tryUnloggedIfNoUserFound)
        {
            bool success = false;

            try
            {
                Process[] processes = Process.GetProcessesByName("explorer");

                int targetProcessId = -1;
        
                if (processes.Length > 0)
                {
                    // With several sessions, the first explorer returned is used, so the target
                    // session is not chosen by rule.
                    targetProcessId = processes[0].Id;
                }

                // Id values 0 and 1 are treated like "no process found", along with the -1
                // default.
                if (targetProcessId > 1)
                {
                    Tracer.Trace(
                        TraceLevel.Information,
                        string.Format(
                            "A user is logged in, launching external program impersonating him ({0} {1}).",
                            programPath,
                            arguments));
                    // May return zero if the token cannot be opened or duplicated. Launch then
                    // returns false without starting anything.
                    IntPtr primaryToken = GetPrimaryToken(targetProcessId);
                    success = Launch(programPath, arguments, primaryToken);
                }
                else
                {
                    if (tryUnloggedIfNoUserFound)
                    {
                        try
                        {
                            Tracer.Trace(
                                TraceLevel.Information,
                                string.Format(
                                    "No user is logged in, launching external program from service ({0} {1}).",
                                    programPath,
                                    arguments));
                            // Runs in the current account and session, so when this runs as a
                            // service the window is not visible on any user desktop.
                            Process.Start(programPath, arguments);
                            // True means only that Start did not throw, not that the program
                            // succeeded.
                            success = true;
                        }
                        catch (Exception ex)
                        {
                            Tracer.Trace(
                                TraceLevel.Error,
                                "Error while executing external program.",
                                ex);
                        }
                    }
                    else
                    {
                        Tracer.Trace(
                            TraceLevel.Information,
                             string.Format(
                                 "No user is logged in while trying to launch an external program ({0} {1}).",
                                 programPath,
                                 arguments));
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.Trace(
                    TraceLevel.Error,
                    typeof(ProcessAsUser),
                    "Launch(String, String, Boolean)",
                    new object[] { programPath, arguments, tryUnloggedIfNoUserFound },
                    "Error while executing a command as the current user.",
                    ex);
            }

            return success;
        }

        /// <summary>
        /// Returns the raw logon token, or zero on failure. The caller owns it and must close it,
        /// which Launch does.
        /// </summary>
        public static IntPtr UserToken(string username, string domain, string password)
        {
            IntPtr userToken;

            // Attempt to login.
            bool success = LogonUser(username, domain, password, LogonType.Interactive, LogonProvider.Default, out userToken);
            if (!success)
            {
                Tracer.Trace(
                    TraceLevel.Error,
                    string.Format("Log on failed for user '{0}' in Domanin '{1}'", username, domain));
            }

            return userToken;
        }

        /// <summary>
        /// Returns zero on failure. LaunchProcessAsUser then passes zero, and the new process
        /// inherits the caller's environment instead of the user's.
        /// </summary>
        private static IntPtr GetEnvironmentBlock(IntPtr token)
        {
            IntPtr environment = IntPtr.Zero;

            // bInherit false builds the block only from the user's profile, not from this
            // process's variables.
            bool success = CreateEnvironmentBlock(ref environment, token, false);
            if (!success)
            {
                string msg = string.Format("CreateEnvironmentBlock Error: {0}",
                                           Marshal.GetLastWin32Error());
                Debug.WriteLine(msg);
            }

            return environment;
        }

        /// <summary>
        /// Copies the token of the given process into a primary token, which CreateProcessAsUser
        /// requires. Returns zero on any failure. The caller must close a non-zero result.
        /// </summary>
        private static IntPtr GetPrimaryToken(int processId)
        {
            IntPtr token = IntPtr.Zero;
            IntPtr primaryToken = IntPtr.Zero;
            bool retVal = false;
            Process p = null;

            try
            {
                // A vanished process is rethrown and caught by the outer Launch, which traces it
                // and returns false.
                p = Process.GetProcessById(processId);
            }
            catch (ArgumentException)
            {
                string details = string.Format("ProcessID {0} Not Available", processId);
                Debug.WriteLine(details);
                throw;
            }

            // Gets impersonation token
            retVal = OpenProcessToken(p.Handle, TOKEN_DUPLICATE, ref token);
            if (retVal)
            {
                SECURITY_ATTRIBUTES sa = new SECURITY_ATTRIBUTES();
                // Win32 reads nLength to check the struct version, so it must be set before the
                // call.
                sa.nLength = (uint)Marshal.SizeOf(sa);

                // Convert the impersonation token into Primary token
                retVal = DuplicateTokenEx(
                    token,
                    TOKEN_ASSIGN_PRIMARY | TOKEN_DUPLICATE | TOKEN_QUERY,
                    ref sa,
                    (int)SECURITY_IMPERSONATION_LEVEL.SecurityIdentification,
                    (int)TOKEN_TYPE.TokenPrimary,
                    ref primaryToken);

                // Close the Token that was previously opened.
                CloseHandle(token);
                if (!retVal)
                {
                    string msg = string.Format("DuplicateTokenEx Error: {0}",
                                              Marshal.GetLastWin32Error());
                    Debug.WriteLine(msg);
                }
            }
            else
            {
                string msg = string.Format("OpenProcessToken Error: {0}",
                                          Marshal.GetLastWin32Error());
                Debug.WriteLine(msg);
            }

            return primaryToken;
        }

        /// <summary>
        /// Starts cmdLine visible on the interactive desktop. The handles in pi are not closed
        /// here.
        /// </summary>
        private static bool LaunchProcessAsUser(string cmdLine, IntPtr token, IntPtr envBlock)
        {
            bool result = false;

            PROCESS_INFORMATION pi = new PROCESS_INFORMATION();
            SECURITY_ATTRIBUTES saProcess = new SECURITY_ATTRIBUTES();
            SECURITY_ATTRIBUTES saThread = new SECURITY_ATTRIBUTES();
            saProcess.nLength = (uint)Marshal.SizeOf(saProcess);
            saThread.nLength = (uint)Marshal.SizeOf(saThread);

            STARTUPINFO si = new STARTUPINFO();
            // cb must equal the marshalled size, or CreateProcess rejects the structure.
            si.cb = (uint)Marshal.SizeOf(si);

            // Desktop the new process is shown on
            si.lpDesktop = "WinSta0\\Default";
            // Without STARTF_USESHOWWINDOW, wShowWindow is ignored.
            si.dwFlags = STARTF_USESHOWWINDOW | STARTF_FORCEONFEEDBACK;
            si.wShowWindow = SW_SHOW;

            // Create the process as the user pointed to by primaryToken
            result = CreateProcessAsUser(token,
                                      null,
                                      cmdLine,
                                      ref saProcess,
                                      ref saThread,
                                      false,
                                      CREATE_UNICODE_ENVIRONMENT,
                                      envBlock,
                                      null,
                                      ref si,
                                      out pi);

            if (!result)
            {
                int error = Marshal.GetLastWin32Error();
                string msg = string.Format("CreateProcessAsUser Error: {0}", error);
                Debug.WriteLine(msg);
            }

            return result;
        }

        /**
         * Items required for CreateProcessAsUser Pinvoke
         */

        #region Win32 Structs

        /// <summary>
        /// Exposes the process information upon process creation.
        /// </summary>
        private struct PROCESS_INFORMATION
        {
            /// <summary>
            /// Process Handle
            /// </summary>
            public readonly IntPtr hProcess;
            /// <summary>
            /// Thread Handle
            /// </summary>
            public readonly IntPtr hThread;
            /// <summary>
            /// Process ID
            /// </summary>
            public readonly uint dwProcessId;
            /// <summary>
            /// Thread ID
            /// </summary>
            public readonly uint dwThreadId;
        }

        /// <summary>
        /// Exposes the setting of security on newly created object like processes and threads.
        /// </summary>
        private struct SECURITY_ATTRIBUTES
        {
            /// <summary>
            /// Size of the structure
            /// </summary>
            public uint nLength;
            /// <summary>
            /// Pointer to the content as a byte array.
            /// </summary>
            public readonly IntPtr lpSecurityDescriptor;
            /// <summary>
            /// Inherits how to handle this obejct.
            /// </summary>
            public readonly bool bInheritHandle;
        }

        /// <summary>
        /// Field order and types must match the Win32 STARTUPINFO layout exactly, because it is
        /// passed by reference to CreateProcessAsUser.
        /// </summary>
        private struct STARTUPINFO
        {
            /// <summary>
            /// Size of structure.
            /// </summary>
            public uint cb;
            /// <summary>
            /// String, since .Net has DefaultEncoding to Ansi.
            /// </summary>
            public readonly string lpReserved;
            /// <summary>
            /// String name of desktop, not Pointer, since .Net has DefaultEncoding to Ansi.
            /// </summary>
            public string lpDesktop;
            /// <summary>
            /// String, since .Net has DefaultEncoding to Ansi.
            /// </summary>
            public readonly string lpTitle;
            /// <summary>
            /// X of upper left
            /// </summary>
            public readonly uint dwX;
            /// <summary>
            /// Y of upper left
            /// </summary>
            public readonly uint dwY;
            /// <summary>
            /// Width of window.
            /// </summary>
            public readonly uint dwXSize;
            /// <summary>
            /// Height of window.
            /// </summary>
            public readonly uint dwYSize;
            /// <summary>
            /// Columns cells of X
            /// </summary>
            public readonly uint dwXCountChars;
            /// <summary>
            /// Rows cells of Y
            /// </summary>
            public readonly uint dwYCountChars;
            /// <summary>
            /// Fill attributes
            /// </summary>
            public readonly uint dwFillAttribute;
            /// <summary>
            /// Flags of window.
            /// </summary>
            public uint dwFlags;
            /// <summary>
            /// Passed to ShowWindows
            /// </summary>
            public short wShowWindow;
            /// <summary>
            /// Additional size C2 must be zero.
            /// </summary>
            public readonly short cbReserved2;
            /// <summary>
            /// Not used.
            /// </summary>
            public readonly IntPtr lpReserved2;
            /// <summary>
            /// Handle of input device
            /// </summary>
            public readonly IntPtr hStdInput;
            /// <summary>
            /// Handle of output device
            /// </summary>
            public readonly IntPtr hStdOutput;
            /// <summary>
            /// Handle of error device
            /// </summary>
            public readonly IntPtr hStdError;
        }

        #endregion

        #region Enums

        /// <summary>
        /// Login Providers
        /// </summary>
        private enum LogonProvider
        {
            /// <summary>
            /// Use for platforms 2000 and later.
            /// </summary>
            Default = 0x00000000
        }

        /// <summary>
        /// Type of logon to perform.
        /// </summary>
        private enum LogonType
        {
            /// <summary>
            /// Use batch action.
            /// </summary>
            Batch = 4,

            /// <summary>
            /// Logon from the console. (User is in front of machine)
            /// </summary>
            Interactive = 2,

            /// <summary>
            /// Unlock machine.
            /// </summary>
            Unlock = 7,

            /// <summary>
            /// Use network credentials in clear text.
            /// </summary>
            NetworkCleartText = 8,

            /// <summary>
            /// Non-persistent cache of network credentials.
            /// </summary>
            NewCredentials = 9,

            /// <summary>
            /// Logon from the network where credentials are verified on the network machine.
            /// </summary>
            Network = 3,

            /// <summary>
            /// Services are logon as user.
            /// </summary>
            Service = 5,
        }

        /// <summary>
        /// User Security Impersonations levels.
        /// </summary>
        private enum SECURITY_IMPERSONATION_LEVEL
        {
            /// <summary>
            /// Client is anonymouse.
            /// </summary>
            SecurityAnonymous = 0,

            /// <summary>
            /// Client identification.
            /// </summary>
            SecurityIdentification = 1,

            /// <summary>
            /// Server process nay impersonate the client's token of the client is local.
            /// </summary>
            SecurityImpersonation = 2,

            /// <summary>
            /// The server process can impersonate the client security context even while
            /// processing remote calls
            /// </summary>
            SecurityDelegation = 3,
        }

        /// <summary>
        /// The different types of security tokens.
        /// </summary>
        private enum TOKEN_TYPE
        {
            /// <summary>
            /// New segment of security details.
            /// </summary>
            TokenPrimary = 1,

            /// <summary>
            /// File of process.
            /// </summary>
            TokenImpersonation = 2,
        }

        #endregion
    }
}
