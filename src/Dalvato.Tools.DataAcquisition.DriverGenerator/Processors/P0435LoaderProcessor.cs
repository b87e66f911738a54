/*
 * Loads a P0435 Excel workbook into a dictionary of sheets keyed by sheet name, for use by the
 * later driver-generation steps. Run checks that the file exists and opens it once to match its
 * sheet names against the fixed version maps. It stores the chosen version in
 * CompilerConfiguration, then reopens the file and loads every sheet listed in the chosen map.
 * That map is kept in the static currentMap, so identification must come before loading, and the
 * value is shared by all instances. Failures are reported as notifications and returned as false.
 */
using App.DriverExport;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class P0435LoaderProcessor : DriverBuilderProcessor
    {
        /// <summary>
        /// Absolute path of the P0435 file that we wish to load.
        /// </summary>
        private string P0435FileName;

        /// <summary>
        /// Only stores the path; nothing is checked or opened until Run.
        /// </summary>
        public P0435LoaderProcessor(string P0435fileName)
        {
            P0435FileName = P0435fileName;
        }

        #region List of structural maps for the supported P0435 versions
        /// <summary>
        /// Entries are read back through SheetName, IndexerColumnName and IsMandatory. Only the
        /// mandatory ones decide whether a workbook matches this version, and every listed sheet is
        /// loaded once the version is chosen.
        /// </summary>
        private static SheetExtractionMap[] SheetsMap_V3_16 =
            new SheetExtractionMap[]
        {
                new SheetExtractionMap(StringTable.ReadString(17682), StringTable.ReadString(1797),  true),
                new SheetExtractionMap(StringTable.ReadString(6848),  StringTable.ReadString(1797),  false),
                new SheetExtractionMap(StringTable.ReadString(20279), null,                          true),
                new SheetExtractionMap(StringTable.ReadString(20296), null,                          true),
                new SheetExtractionMap(StringTable.ReadString(20305), StringTable.ReadString(20320), true),
                new SheetExtractionMap(StringTable.ReadString(20341), StringTable.ReadString(1797),  true),
                new SheetExtractionMap(StringTable.ReadString(20368), StringTable.ReadString(1797),  true),
                new SheetExtractionMap(StringTable.ReadString(17695), StringTable.ReadString(1797),  true),
                new SheetExtractionMap(StringTable.ReadString(6913),  StringTable.ReadString(1797),  false),
                new SheetExtractionMap(StringTable.ReadString(20393), StringTable.ReadString(1797),  false),
                new SheetExtractionMap(StringTable.ReadString(20428), null,                          false),
                new SheetExtractionMap(StringTable.ReadString(20473), StringTable.ReadString(1797),  false),
                new SheetExtractionMap(StringTable.ReadString(20492), StringTable.ReadString(1797),  true),
                new SheetExtractionMap(StringTable.ReadString(20499), StringTable.ReadString(17784), false),
                new SheetExtractionMap(StringTable.ReadString(4107),  null,                          false)
        };

        /// <summary>
        /// Checked only after the V3_16 map fails, so a workbook that holds the mandatory sheets of
        /// both maps is treated as V3_16.
        /// </summary>
        private static SheetExtractionMap[] SheetsMap_V4_1 =
            new SheetExtractionMap[]
        {
                new SheetExtractionMap(StringTable.ReadString(20526), null,                          true),
                new SheetExtractionMap(StringTable.ReadString(20541), StringTable.ReadString(20554), true),
                new SheetExtractionMap(StringTable.ReadString(4107),  null,                          true),
                new SheetExtractionMap(StringTable.ReadString(20563), StringTable.ReadString(1797),  false),
                new SheetExtractionMap(StringTable.ReadString(20598), StringTable.ReadString(1797),  true),
                new SheetExtractionMap(StringTable.ReadString(18131), StringTable.ReadString(1797),  true),
                new SheetExtractionMap(StringTable.ReadString(17682), StringTable.ReadString(1797),  true),
                new SheetExtractionMap(StringTable.ReadString(20473), StringTable.ReadString(1797),  true),
                new SheetExtractionMap(StringTable.ReadString(17695), StringTable.ReadString(1797),  true),
                new SheetExtractionMap(StringTable.ReadString(20492), StringTable.ReadString(1797),  true),
                new SheetExtractionMap(StringTable.ReadString(20627), StringTable.ReadString(17784), false)
        };
        #endregion

        /// <summary>
        /// Written by IdentifyP0435Version and iterated directly by LoadForestOutOfMyP0435, so
        /// loading relies on Run having identified a version first. Being static, it holds
        /// whichever map the latest identification on any instance chose.
        /// </summary>
        private static SheetExtractionMap[] currentMap;
        /// <summary>
        /// Loads the complete P0435 file and extracts the relevant data for performing driver generation.
        /// </summary>
        public override bool Run(ref Dictionary<string, ExcelSheet> sheetCollection, ref Driver driver)
        {           
            // A missing file ends the run at once with a console line and an error notification,
            // and sheetCollection is left as the caller passed it.
            if (File.Exists(P0435FileName) == false)
            {
                FormConsoleWriter.Shared.WriteLine(StringTable.ReadString(19986));
                this.AddNotification(new Error(StringTable.ReadString(20041)));
                return false;
            }

            // Start loading the P0435
            ExcelRW P0435RW = new ExcelRW(P0435FileName);
            try
            {
                P0435RW.Open();
            }
            catch (Exception wex)
            {                 
                // The reader is closed even when Open itself throws. The exception text goes only
                // to the console, while the notification carries a fixed message.
                P0435RW.Close();
                FormConsoleWriter.Shared.WriteLine(string.Format(StringTable.ReadString(20082), wex));
                this.AddNotification(new Error(StringTable.ReadString(20103)));
                return false;
            }

            /* Identify the P0435 version corresponding to the input file.
             * In case the version cannot be recognized exits. */
            P0435Version iP0435Version;
            try
            {
                iP0435Version = this.IdentifyP0435Version(P0435RW);
            }
            finally
            {
                // The workbook is only needed here for the sheet-name test. The finally closes it
                // whether or not identification throws, and LoadForestOutOfMyP0435 opens the file
                // again afterwards.
                P0435RW.Close();
            }
            // The version is recorded before the check, so even Unrecognized is written to the
            // configuration.
            CompilerConfiguration.P0435Version = iP0435Version;
            if (iP0435Version == P0435Version.Unrecognized)
            {
                Error error = new Error(StringTable.ReadString(20152));
                this.AddNotification(error);
                return false;
            }

            // The milestone is added before any sheet is loaded, so it is present even when
            // loading then fails.
            Milestone m = new Milestone(StringTable.ReadString(20203), this.P0435FileName);
            this.AddNotification(m);

            // sheetCollection is replaced through the out parameter. Run returns the loading
            // result, so a missing mandatory sheet or a failed key index makes it false even
            // though the version matched.
            return LoadForestOutOfMyP0435(P0435FileName, out sheetCollection);
        }

        /// <summary>
        /// Probes a file by running the whole loader with a fresh configuration and discarding the
        /// sheets. It returns true only when a version matches and every mandatory sheet and key
        /// index loads; missing optional sheets only add warnings. As a side effect it also sets
        /// the static currentMap.
        /// </summary>
        public static bool IsSupportedFile(string fullFilename)
        {
            Dictionary<string, ExcelSheet> sheetCollection = null;
            Driver driver = null;
            P0435LoaderProcessor loader = new P0435LoaderProcessor(fullFilename);
            loader.CompilerConfiguration = new CompilerConfiguration();
            return loader.Run(ref sheetCollection, ref driver);
        }

        protected override bool CheckAnagraphics
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Identifies the version of the P0435 matching the given Excel workbook.
        /// </summary>
        /// <returns>Returns P0435Version.Unrecognized if the file isn't matching any of the known versions.</returns>
        private P0435Version IdentifyP0435Version(ExcelRW P0435RW)
        {
            // V3_16 is tried first, and its map is stored before returning so that the later load
            // uses the matching sheet list.
            if (AreMandatorySheetsPresent(P0435RW, SheetsMap_V3_16))
            {
                currentMap = SheetsMap_V3_16;
                return P0435Version.V3_16;
            }

            if (AreMandatorySheetsPresent(P0435RW, SheetsMap_V4_1))
            {
                currentMap  = SheetsMap_V4_1;
                return P0435Version.V4_1;
            }
            
            return P0435Version.Unrecognized;
        }

        /// <summary>
        /// Tests that the given Excel workbook contains all the mandatory sheets.
        /// </summary>
        private bool AreMandatorySheetsPresent(ExcelRW excelRW, SheetExtractionMap[] sheetsMap)
        {
            // Only mandatory entries are tested, and optional sheets may be absent. A map with no
            // mandatory entries matches any workbook.
            foreach (SheetExtractionMap map in sheetsMap)
            {
                if (map.IsMandatory && !excelRW.HasSheet(map.SheetName))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Loads the sheets from the P0435 file.
        /// </summary>
        /// <param name="filename">Absolute path of the P0435 file we wish to load.</param>
        private bool LoadForestOutOfMyP0435(string filename, out Dictionary<string, ExcelSheet> p0435)
        {
            // Starts true and is only ever cleared, so every sheet is still attempted after a
            // failure and all problems are reported in one pass.
            bool isEverythingFine = true;

            // Now that we've got the file, Open() it 
            ExcelRW excelRW = new ExcelRW(filename);
            // Assigned null first so the out parameter is set on the early return when Open fails;
            // callers then get null rather than an empty dictionary.
            p0435           = null;
            try
            {
                excelRW.Open();
            }
            catch
            {
                excelRW.Close();
                Error error = new Error(StringTable.ReadString(7066), filename);
                this.AddNotification(error);
                return false;
            }

            p0435 = new Dictionary<string, ExcelSheet>();

            // Load the sheets in memory.
            ExcelSheet xj;

            // Entries are fetched in map order. A sheet that GetSheet returns as null is skipped
            // and never added to the dictionary, with an error if it is mandatory and only a
            // warning if not.
            foreach (SheetExtractionMap map in currentMap)
            {
                string sheetName = map.SheetName;

                xj = excelRW.GetSheet(sheetName);

                // If the sheet is null we've probably had a problem retrieving it
                if (xj == null)
                {
                    if (map.IsMandatory)
                    {
                        var error = new Error(StringTable.ReadString(20240), sheetName);
                        this.AddNotification(error);
                        isEverythingFine = false;
                    }
                    else
                    {
                        var warning = new Warning(StringTable.ReadString(20240), sheetName);
                        this.AddNotification(warning);
                    }
                    continue;
                }

                // Has a keyfield?
                string keyFieldName = map.IndexerColumnName;
                if (keyFieldName != null)
                {
                    // A non-null notification means the key index could not be built. It is tagged
                    // with the sheet name and makes the result false, but the sheet is still added
                    // below.
                    var searchNotification = xj.BuildFastRowSearch(keyFieldName);
                    if (searchNotification != null)
                    {
                        searchNotification.SheetName = sheetName;
                        this.AddNotification(searchNotification);
                        isEverythingFine = false;
                    }
                }
                // Dictionary.Add throws if two map entries share a sheet name.
                p0435.Add(sheetName, xj);
            }

            excelRW.Close();
            return isEverythingFine;
        }
    }
}
