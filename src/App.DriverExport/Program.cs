using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Dalvato.Go.Common.Helpers;
using Dalvato.Go.BusinessObjects;
using Dalvato.Tools.DataAcquisition.DriverGenerator.CommandLine;
using Dalvato.Go.DataAcquisition.Engine;
using Dalvato.Go.DataAcquisition.Common;

namespace App.DriverExport {
    /// <summary>
    /// Command-line entry point: logs the architecture, runs the handler and reports any failure in
    /// a message box.
    /// </summary>
    static class Program {

        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main(string[] args) {
            FormConsoleWriter.Shared.WriteLine(StringTable.ReadString(1) + RuntimeInformation.ProcessArchitecture.ToString());

            // Registered before the handler runs so exceptions escaping other threads are also
            // shown.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);

            string installDir = FileSystemHelper.ApplicationFolder;
            if (args != null) {
                try {
                    CommandLineHandler.HandleCommandLine(args);
                } catch (Exception eExc) {
                    // Routes handler failures through the same dialog path as unhandled
                    // exceptions.
                    OnUnhandledException(null, new UnhandledExceptionEventArgs(eExc, true));
                }
            }
        }


        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e) {
            Exception eLocalCustom = e.ExceptionObject as Exception;
            // Falls back to table string 46 when the object is not an Exception or carries no
            // message.
            if (eLocalCustom == null || eLocalCustom.Message == null) {
                DialogResult dr = MessageBox.Show(StringTable.ReadString(46));
            } else {
                DialogResult dr = MessageBox.Show(eLocalCustom.Message);
            }
        }
    }
}
