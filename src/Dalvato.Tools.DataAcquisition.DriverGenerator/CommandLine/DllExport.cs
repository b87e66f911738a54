namespace Dalvato.Tools.DataAcquisition.DriverGenerator.CommandLine {
    using System;
    using System.Linq;
    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Engine.Drivers;
    using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
    using Dalvato.Tools.DataAcquisition.DriverGenerator.GUI;
    using Dalvato.Tools.DataAcquisition.DriverGenerator.Processors;
    using Dalvato.Go.Constants.Enums;

    public static class DllExport
    {

        public static string GetVersion()
        {
            var versionAndRelease = VersionAndRelease.GetVersion();
#if DEBUG
            Console.WriteLine("DLLExport.GetVersion)");
            Console.WriteLine(versionAndRelease.ToString());
#endif
            return Dalvato.Go.DataAcquisition.Common.XmlHelper.Serialize(versionAndRelease);
        }

        public static string StartCompilation(string excelFileName, string xmlOptions)
        {
            var cr = new CompilerReport();
            
            try
            {
                var cc = new CompilerConfiguration();
                cc.SetAs3rdPartyProfile();

                CompilerOptions co =  Dalvato.Go.DataAcquisition.Common.XmlHelper.Deserialize<CompilerOptions>(xmlOptions);
                co.SetOptions(cc);

                cc.CompilingProtocol = NetworkProtocol.ETHERNET | NetworkProtocol.RS485;
                cc.P0435FileName = excelFileName;
                cc.Dizionario2Filename = null;
                cc.RTCOverrider = null;
                cc.FilterLevel = 100;
                cc.IgnoreModbusREV = false;
                cc.ForceDriverName = "MyTest.drx";
                
             
                var driverCompiler = new DriverCompiler();
                driverCompiler.Run(cc);
                
                cr.DriverFilename = cc.ForceDriverName;
                if (DriverCompilerStatus.DriverSuccessFullyCreated == driverCompiler.CompilerStatus)
                {
#if DEBUG
                    Console.WriteLine("DriverCompilation done");
#endif
                    cr.IsSuccessful = true;
                }
                else
                {
                    cr.IsSuccessful = false;
                    foreach (var n in driverCompiler.NotificationList)
                    {
                        if (n is Error e)
                        {
                            cr.Add(e);
                        }
                    }
                }
            }
            catch (Exception e)
            {
#if DEBUG
                Console.WriteLine(e);
#endif

                Dalvato.Go.Common.Helpers.FormConsoleWriter.Shared.WriteLine($"Errori durante la compilazione dei dati.\n{e}");

                cr.IsSuccessful = false;
                cr.Errors = new System.Collections.Generic.List<Error> {
                    new Error("Errori durante la compilazione dei dati.")
                    };
            }
            
            return Dalvato.Go.DataAcquisition.Common.XmlHelper.Serialize(cr);

        }

        public static string GetXmlOptions()
        {
            var op = new CompilerOptions();
            op.InitValues();
            var optionDesired =  op.Options.FirstOrDefault(c => c.Description == "Abilita il Driver EtherPLC float 32bit (DLL)");
            if (optionDesired != null)
                 optionDesired.Value = true;

            return Dalvato.Go.DataAcquisition.Common.XmlHelper.Serialize(op);

        }

    }
}
