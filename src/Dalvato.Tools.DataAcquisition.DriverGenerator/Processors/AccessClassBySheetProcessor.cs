/*
 * For each model code, copies every parameter's access class from the permissions sheet into the
 * driver's parameter specifications. The column comes from the model code and the driver's network
 * protocol, and the row from the parameter id. The model code's position in the driver's identity
 * code list picks the slot in the parameter's AccessClasses array. The first invalid cell or
 * unknown model code is reported as a notification and stops the run. The whole step is skipped
 * when params permissions are ignored.
 */
using System;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class AccessClassBySheetProcessor : IdentityCodeIteratorProcessor
    {

        /// <summary>
        /// Column suffixes: _M goes with protocol D and _U with protocol d.
        /// </summary>
        private const String ModelCodeAccessU = "_U";
        private const String ModelCodeAccessM = "_M";


        public AccessClassBySheetProcessor() : base() { }

        protected override Boolean RunSingleIdentityCode(IdentityCode modelCode, ExcelSheet sheet, Driver driver)
        {
            if (CompilerConfiguration.IgnoreParamsPermissions)
                return true;
            
            SerializableDictionary<UInt32, ParameterSpecification> paramDict = driver.Parameters;

            // Column name is the model code plus a protocol suffix, for example 1234 on protocol D
            // gives "1234_M".
            String strColumnName = modelCode.AsUInt32.Value.ToString();
            // Any protocol other than D or d throws before any parameter is read.
            switch (driver.Anagraphics.NetworkProtocol)
            {
                case Go.Constants.Enums.NetworkProtocol.D:
                    strColumnName += ModelCodeAccessM;
                    break;
                case Go.Constants.Enums.NetworkProtocol.d:
                    strColumnName += ModelCodeAccessU;
                    break;
                default:
                    throw new Exception("Error while determining Network protocol");
            }

            foreach (UInt32 paramID in paramDict.Keys)
            {
                ParameterSpecification specs = paramDict[paramID];

                String rawAccessClass = sheet.GetElement(strColumnName, specs.Id.ToString());
                Int32? valAccessClass = rawAccessClass.ToInt32();

                Error err = null;

                Int32 idx = 0;

                // Only an integer from 0 to 255 is accepted; a missing or non-numeric cell also
                // counts as invalid.
                if (rawAccessClass == null || !valAccessClass.HasValue || valAccessClass.Value > 0xFF || valAccessClass.Value < 0)
                {
                    err = new Error(Strings.INVALID_ELEMENT);
                }
                else
                {
                    // The index is looked up only after the cell value has passed the check.
                    System.Nullable<Int32> ncodeindex = driver.GetIdentityCodeIndex(modelCode);
                    if (!ncodeindex.HasValue)
                    {
                        err = new Error(Strings.MODELCODE_NOTINSTRINGLIST, new String[] { modelCode.ToString() });

                    }
                    else
                    {

                        idx = ncodeindex.Value;
                    }
                }

                // The error records the sheet, column and row of the cell, and the method returns
                // false without reading the remaining parameters.
                if (err != null)
                {
                    err.SheetName = sheet.SheetName;
                    err.ColumnName = strColumnName;
                    err.RowName = specs.Id.ToString();
                    AddNotification(err);
                    return false;
                }



                // The array grows to idx + 1 and new slots are filled with -1, so slots for unset
                // model codes stay -1. For example, length 2 and idx 3 give [a, b, -1, -1] before
                // slot 3 is written.
                if (idx >= specs.AccessClasses.Length)
                {
                    // significa che non è mai stato usato sto driver e non ho la colonna, la creo a -1 e poi la faccio diventare con l'indice corretto
                    Int32[] tmp = new Int32[idx + 1];
                    for (Int32 x = 0; x < tmp.Length; x++)
                        tmp[x] = -1;

                    System.Array.Copy(specs.AccessClasses, tmp, specs.AccessClasses.Length);
                    specs.AccessClasses = tmp;
                }

                specs.AccessClasses[idx] = valAccessClass.Value;



            }
            // Reached only when every parameter held a valid value.
            return true;
        }

        protected override String IndexColumn
        {
            // The row labels in this column are matched against parameter ids.
            get { return P0435Functions.COLUMN_INDEX; }
        }

        protected override String SheetName
        {
            // The sheet name is resolved through the translator for the current P0435Version.
            get { return P0435Translator.GetSheet(P0435Functions.SHEET_4_PARAM_PERMISSION, P0435Version); }
        }
    }
}
