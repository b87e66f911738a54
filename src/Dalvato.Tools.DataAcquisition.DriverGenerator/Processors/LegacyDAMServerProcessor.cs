using System;
using System.Collections.Generic;
#if !__MonoCS__
using System.Windows.Forms;
#endif
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class LegacyDAMServerProcessor : DriverBuilderProcessor
    {
        public LegacyDAMServerProcessor()
        {
        }

        public override bool Run(ref Dictionary<string, ExcelSheet> sheetCollection, ref Driver driver)
        {
            var completed = true;

            // If the user don't want to build the dtm classes, we must not build them.
            if (CompilerConfiguration.CreateDtmClasses == false)
                return true;

            try
            {
                #region Prepare Vars

                var msk = CompilerConfiguration.Msk.Value;
                var dtmClass = string.Format("c_DTM_{0}", msk);
                var dtmClassFilename = CompilerConfiguration.AutoDriverDirectory + @"\" + dtmClass;

                var fastStringBuilder = new FastStringBuilder();
                completed &= CreateParamsDescriptions(fastStringBuilder, driver);

                #endregion

                #region Build C# file

                var bridge = new LegacyDamServerProcessorBridge(msk, driver, fastStringBuilder.ToString());
                bridge.AddressInHexFormat = true;
                var csSource = bridge.GenerateDamServer();

                FileSystemHelper.SafeDelete(dtmClassFilename, false);
                completed &= FileSystemHelper.ManagedWrite(dtmClassFilename, csSource);

                #endregion
                
                return completed;
            }
            catch (Exception)
            {
                var error = new Error(Common.LegacyResources.LegacyDAMServerProcessor_ErrorOnCSharpDtm);

                AddNotification(error);
                return false;
            }
        }

        private void OldComputeMethod(Driver driver)
        {
            var msk = CompilerConfiguration.Msk.Value;
            var dtmClass = string.Format("c_DTM_{0}", msk);
            var dtmClassFilename = CompilerConfiguration.AutoDriverDirectory + @"\" + dtmClass;

            var bridge = new LegacyDamServerProcessorBridge(msk, driver, null)
            {
                AddressInHexFormat = true
            };

            var csSource = bridge.GenerateDamServer();

            var completed = FileSystemHelper.ManagedWrite(dtmClassFilename, csSource);
        }

        private bool CreateParamsDescriptions(FastStringBuilder stringBuilder, Driver driver)
        {
            var modelArray = driver.Anagraphics.Models;

            stringBuilder.AppendLine(string.Empty);

            int tableIndex = 0;

            foreach (var model in modelArray)
            {
                stringBuilder.AppendLine(string.Empty);

                if (model.AsUInt32.HasValue)
                {
                    var modello = model.AsUInt32.Value.ToString();

                    foreach (var param in driver.Parameters)
                    {
                        stringBuilder.Append(@"DalParameterStore.AddParameterDescription((uint)DamServer.eKnownIdentityCodes.SmartIdSmartLink5, ");
                        stringBuilder.Append(modello);
                        stringBuilder.Append(", ");
                        stringBuilder.Append(param.Key.ToString());
                        stringBuilder.Append(", ");
                        stringBuilder.Append(param.Value.AccessClasses[tableIndex].ToString());
                        stringBuilder.AppendLine(" );");
                    }
                }

                tableIndex++;
            }

            return true;
        }
    }
}
