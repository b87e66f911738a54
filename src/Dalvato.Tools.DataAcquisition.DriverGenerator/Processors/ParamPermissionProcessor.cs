/*
 * Computes a numeric permission level for each parameter row of a parameter sheet.
 * ExtractParamPermissions first builds a MapStructure through the base class, and only if that
 * succeeds walks the sheet's key column. Each row key is parsed as a parameter ID, its DAM
 * category is read from the column P0435Translator gives for the current version, and its own
 * value plus any values reached through ProtectionLinks and VectorInfo are looked up in allValues.
 * CalculateParamPermission maps these to a PERMISSION constant, or to null when it cannot decide,
 * which is reported as an error.
 */
using App.DriverExport;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using System;
using System.Collections.Generic;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Drivers;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class ParamPermissionProcessor : MapBasedProcessor
    {
        /// <summary>
        /// Both fields are overwritten by each ExtractParamPermissions call and read later in that
        /// same call. The version picks the category column, and the flag changes how a PR level of
        /// 2 is mapped.
        /// </summary>
        private P0435Version p0435Version;
        private bool useLightParameters;

        #region Constants
        /* Password type is set, I've put placeholders here for
         * some possibly useful password types.
         */
        private const string DAMCATEGORY_SP = "SP"; //Service Password
        private const string DAMCATEGORY_MU = "MU"; //Manufacturer Password
        private const string DAMCATEGORY_PR = "PR"; //Password Restricted
        private const string DAMCATEGORY_PH = "PH"; //Password Hidden
        public const string DAMCATEGORY_VC = "VC"; //Visualizzazione e Visibile
        private const string DAMCATEGORY_VP = "VP"; //Password del sistema
        public const string DAMCATEGORY_VD = "VD"; //Visualizzazione e Chiave Scura
        private const string DAMCATEGORY_TA = "TA"; //Tastiera Acceza
        
        /// <summary>
        /// Several levels share the value 50, so a resulting permission does not show which
        /// category produced it.
        /// </summary>
        private const uint PERMISSION_SP  = 255; //Service Password
        private const uint PERMISSION_MU  = 230; //Manufacturer Password
        private const uint PERMISSION_PR  = 200; //Password Restricted
        private const uint PERMISSION_PH  = 100; //Password Hidden
        private const uint PERMISSION_PWD = 50;  //Password
        private const uint PERMISSION_LED = 50;  //Led
        private const uint PERMISSION_VC  = 50;  //Visualizzazione e Visibile
        private const uint PERMISSION_VP  = 70;  //Password del sistema
        private const uint PERMISSION_VD  = 50;  //Visualizzazione e Chiave Scura
        private const uint PERMISSION_TA  = 40;  //Tastiera Acceza
        /// <summary>
        /// Returned for TA. Because it is a value and not null, TA rows raise no error.
        /// </summary>
        private const uint PERMISSION_UNKNOWN = 0;
        #endregion Constants

        public ParamPermissionProcessor() : base() { }

        /// <summary>
        /// permissions is null when the map structure cannot be read. Otherwise it is filled even
        /// when some rows fail, and the return value tells whether every row succeeded.
        /// </summary>
        public bool ExtractParamPermissions(ExcelSheet pmSheet, P0435Version p0435Version,
            Dictionary<uint, string> allValues, bool useLightParameters,
            bool fixTimeParametersMadness ,
            out Dictionary<uint, uint?> permissions)
        {
            this.p0435Version        = p0435Version;
            this.useLightParameters  = useLightParameters;

            bool isEverythingFine = true;

            MapStructure lastAppEventsMap = null;

            // GetMapStructure comes from the base class; its ProtectionLinks and VectorInfo feed
            // the per-row lookups below.
            isEverythingFine &= this.GetMapStructure(pmSheet, p0435Version, fixTimeParametersMadness, out lastAppEventsMap);

            /* If I fail reading the map structure no point in going on. Exit with fail status */
            if (isEverythingFine == true)
            {
                isEverythingFine &= this.ExtractParamPermissionsViaMapStructure(pmSheet, lastAppEventsMap, allValues, out permissions);
            }
            else
            {
                permissions = null;
            }

            return isEverythingFine;
        }

        /// <summary>
        /// Calling Run always throws, so callers must use ExtractParamPermissions instead.
        /// </summary>
        public override bool Run(ref Dictionary<string, ExcelSheet> sheetCollection, ref Driver driver)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Where the magic happens, here you can read back the whole parameter permission thing.
        /// </summary>
        private bool ExtractParamPermissionsViaMapStructure(ExcelSheet pmSheet, MapStructure mapStructure,
           Dictionary<uint, string> allValues, out Dictionary<uint, uint?> permissions)
        {
            pmSheet.BuildFastRowSearch(StringTable.ReadString(1797));

            List<string> indexSourceColumn = pmSheet.GetIndexerColumn();
            permissions = new Dictionary<uint, uint?>();

            bool isEverythingFine = true;

            foreach (string row in indexSourceColumn)
            {
                // A row key that is not an unsigned decimal gets an error and no entry in
                // permissions.
                uint? val = row.FromUnsignedDecimalToUInt32();
                if (!val.HasValue)
                {
                    var error = new Error(StringTable.ReadString(2866), row);
                    error.RowName     = row;
                    error.ColumnName  = StringTable.ReadString(1797);
                    error.SheetName   = pmSheet.SheetName;
                    this.AddNotification(error);
                    isEverythingFine = false;
                    continue;
                }

                // The column name depends on the P0435 version stored by ExtractParamPermissions.
                string damCategColumn = P0435Translator.GetColumns(P0435Functions.COLUMN_4_DAM_CATEGORY, p0435Version);

                string damCategory = pmSheet.GetElement(
                    damCategColumn,
                    row);

                // Retrieve attribute and security password number.
                uint paramID = val.Value;
                // Holds the value allValues keeps under the parameter's own ID. It stays null when
                // the ID is absent, the stored string is null or it is not a number, and only the
                // VC and VP categories use it.
                uint? pwdOffAttr = null;
                if (allValues.ContainsKey(paramID))
                {
                    // String with a numeric value in it... has to exist else all went crazy..
                    string str = allValues[paramID];
                    if (str != null)
                    {
                        pwdOffAttr = str.FromUnsignedDecimalToUInt32();
                    }
                }

                /* I do not know exactly the diffruence between "Security password number" and PwdOFF,
                 * but I can read what's inside AppEvents parameters for pass. no... and other attributes...
                 * So we need to do some calculations.
                 */          
                uint[] appEventParameters = null;
                // A protection link gives an address. If VectorInfo lists addresses for it, all of
                // them are read; otherwise the link address itself is read as a single value.
                // Without a link, appEventParameters stays null.
                if (mapStructure.ProtectionLinks.ContainsKey(paramID))
                {
                    uint linkAddr = mapStructure.ProtectionLinks[paramID];

                    /* Fetch adresses for appevent addressing */
                    uint[] ParameterAddresses = null; 
                    if (mapStructure.VectorInfo != null && mapStructure.VectorInfo.ContainsKey(linkAddr))
                    {
                        ParameterAddresses = mapStructure.VectorInfo[linkAddr];
                        appEventParameters = new uint[ParameterAddresses.Length];
                    }
                    else
                    {
                        ParameterAddresses = new uint[1]
                        { 
                            linkAddr
                        };

                         appEventParameters = new uint[1];
                    }

                    // Fetch values
                    int index = 0;
                    // An address that is missing from allValues, or whose value is null or not
                    // numeric, discards the whole array, so a partial set is never used. Example:
                    // addresses {10, 11} holding "1" and "x" give null, not {1}.
                    foreach (uint id in ParameterAddresses)
                    {
                        if (!allValues.ContainsKey(id))
                        {
                            appEventParameters = null;
                            break;
                        }
                        string valStr = allValues[id];
                        if (valStr != null)
                        {
                            uint? currVal = valStr.FromUnsignedDecimalToUInt32();
                            if (currVal.HasValue)
                            {
                                appEventParameters[index] = currVal.Value;
                                index++;
                                continue;
                            }
                        }

                        appEventParameters = null;
                        break;
                    }


                }

                // The entry is added even when the result is null, so the dictionary has a key for
                // every parsed row; a repeated parameter ID makes Add throw.
                uint? packedPermission = CalculateParamPermission(damCategory, pwdOffAttr, appEventParameters);
                permissions.Add(paramID, packedPermission);

                if (!packedPermission.HasValue)
                {
                    var error = new Error(StringTable.ReadString(20634), damCategory);
                    error.RowName = row;
                    error.ColumnName = damCategColumn;
                    error.SheetName = pmSheet.SheetName;
                    this.AddNotification(error);
                    isEverythingFine = false;
                    continue;
                }

            }
            return isEverythingFine;
        }

        /// <summary>
        /// Categories are compared after upper-casing and trimming, so " pr" matches PR. A null
        /// result means the category is unknown or the values it needs are missing.
        /// </summary>
        private uint? CalculateParamPermission(string damCategory, uint? pwdOffAttr, uint[] appEventParamVals)
        {

            // May return null in case of failure.
            damCategory = damCategory.ToUpper().Trim();
            switch (damCategory)
            {
                case DAMCATEGORY_PH:
                    return PERMISSION_PH;
                case DAMCATEGORY_MU:
                    return PERMISSION_MU;
                case DAMCATEGORY_PR:                    
                    // PR uses the largest linked value. Example: values {0, 2, 1} give 2, which
                    // maps to PERMISSION_PWD (50) with light parameters and to PERMISSION_PH (100)
                    // without. An empty array leaves the maximum at 0 and gives PERMISSION_PWD,
                    // and values above 3 give null.
                    if (appEventParamVals == null) { return null; }

                    uint maxVal = 0;
                    foreach (uint val in appEventParamVals)
                    {
                        if (maxVal < val) { maxVal = val; }
                    }

                    switch (maxVal)
                    {
                        case 0: return PERMISSION_PWD;
                        case 1: case 3: return PERMISSION_PR;
                        case 2: if (useLightParameters) { return PERMISSION_PWD; } else { return PERMISSION_PH; }
                        default: return null; 
                    }
                // VC and VP share this branch: a stored value of 0 gives PERMISSION_PWD (50), any
                // other value gives PERMISSION_VP (70), and a missing value gives null.
                case DAMCATEGORY_VC:
                case DAMCATEGORY_VP:
                    if (!pwdOffAttr.HasValue) { return null; }
                    if (pwdOffAttr.Value == 0) { return PERMISSION_PWD; }
                    return PERMISSION_VP;
                case DAMCATEGORY_SP:
                    return PERMISSION_SP;
                case DAMCATEGORY_VD:
                    return PERMISSION_VD;
                case DAMCATEGORY_TA:
                    return PERMISSION_UNKNOWN;
                default:
                    return null;
            }
        }
    }
}
