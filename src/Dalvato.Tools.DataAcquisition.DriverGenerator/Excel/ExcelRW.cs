namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Excel
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.IO;
    using System.Windows.Forms;

    using App.DriverExport;

    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.Common.Helpers;

    using ExcelDataReader;

    /// <summary>
    /// Main class for reading Excel file
    /// </summary>
    public class ExcelRW
    {
        /// <summary>
        /// Name of Excel driver to use
        /// </summary>
        private static string driverName;

        /// <summary>
        /// The file name
        /// </summary>
        private string fileName;

        /// <summary>
        /// OLE db connection
        /// </summary>
        private OleDbConnection myConnection;

        /// <summary>
        /// The db command
        /// </summary>
        private OleDbDataAdapter myCommand;

        /// <summary>
        /// The workbook's sheets, read by ExcelDataReader where there is no OLE DB (Mono)
        /// </summary>
        private DataSet workbook;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelRW"/> class. 
        /// </summary>
        /// <param name="filename">
        /// The filename.
        /// </param>
        public ExcelRW(string filename)
        {
            this.fileName = filename;
        }

        /// <summary>
        /// Operation progress
        /// </summary>
        public event EventHandler<Go.Common.DataTypes.EventArgs<Pair<int, int>>> OperationProgress;

        /// <summary>
        /// Open current file
        /// </summary>
        public void Open()
        {
            // The driver name is cached in a static field after the first lookup, so the provider
            // enumeration runs at most once per process even across several instances.
            string driver;
            try
            {
                driver = GetExcelDriver();
            }
            catch (NotImplementedException)
            {
                // Mono has no OLE DB: the reads go to ExcelDataReader.
                this.workbook = ReadWorkbook(this.fileName);
                return;
            }

            // With HDR=YES the provider treats the first sheet row as the header, so the DataTable
            // columns take their names from it and the data rows start right after it.
            this.myConnection = new OleDbConnection(@"provider=Microsoft." + driver + @".OLEDB.12.0;Extended Properties=""Excel 12.0 Xml;HDR=YES"";data source=""" + this.fileName + @"""");


            // Must be called before any sheet lookup, because BuildTableContent and GetAllSheets
            // use this connection.
            this.myConnection.Open();
        }

        /// <summary>
        /// Close current file
        /// </summary>
        public void Close()
        {
            this.myConnection?.Close();
        }

        /// <summary>
        /// Check if sheet exists
        /// </summary>
        /// <param name="sheetName">
        /// Sheet to find
        /// </param>
        /// <returns>
        /// True if current sheet exists on file; false, otherwise.
        /// </returns>
        public bool HasSheet(string sheetName)
        {
            ExcelSheet tmpEx;
            // Passing false runs the query only to see whether it succeeds, without building an
            // ExcelSheet.
            return this.BuildTableContent(sheetName, out tmpEx, false);
        }

        /// <summary>
        /// Get a specific sheet
        /// </summary>
        /// <param name="sheetName">
        /// Sheet name to get.
        /// </param>
        /// <returns>
        /// The <see cref="ExcelSheet"/>.
        /// </returns>
        public ExcelSheet GetSheet(string sheetName)
        {
            ExcelSheet ex;
            // Any failure while filling the table, not only a missing sheet, gives null here.
            if (this.BuildTableContent(sheetName, out ex))
            {
                return ex;
            }
            return null;
        }

        /// <summary>
        /// Get all sheets present on current excel file.
        /// </summary>
        /// <returns>List of ExcelSheet, or null if the file has no sheets</returns>
        public List<ExcelSheet> GetAllSheets()
        {
            var ret = new List<ExcelSheet>();

            if (this.workbook != null)
            {
                if (this.workbook.Tables.Count < 1)
                {
                    return null;
                }

                var sheetIndex = 1;
                foreach (DataTable table in this.workbook.Tables)
                {
                    ret.Add(this.GetSheet(table.TableName));
                    this.PrintProgress(sheetIndex++, this.workbook.Tables.Count);
                }

                return ret;
            }

            // Each worksheet is exposed by the provider as a table whose name ends in "$"; other
            // entries are filtered out below.
            var sheets = this.myConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
            if ((sheets == null) || (sheets.Rows.Count < 1))
            {
                // An empty schema gives null rather than an empty list, so callers must check
                // both.
                return null;
            }

            var cnt = sheets.Rows.Count;
            var index = 1;
            foreach (DataRow dr in sheets.Rows)
            {
                var tabName = dr[StringTable.ReadString(28444)].ToString();

                // N.B.: If table name is like 'PrintArea$.FilterDatabase_145A00', means that sheet is pretty and not really a sheet
                var arrCheck = tabName.Split(new[] { "$" }, StringSplitOptions.None);
                // Only names with exactly one "$" at the very end are real worksheets; for example
                // "Data$" splits into "Data" and "", while "Data$Area" has a non-empty second part
                // and is skipped.
                if ((arrCheck.Length != 2) || (arrCheck[1].Length != 0))
                {
                    continue;
                }

                // GetSheet can return null, so the list may hold null entries.
                ret.Add(this.GetSheet(arrCheck[0]));
                // The total is the count of all schema rows, including skipped ones, so the
                // reported progress may never reach the total.
                this.PrintProgress(index++, cnt);
            }

            return ret;
        }

        /// <summary>
        /// Try to get datatable
        /// </summary>
        /// <param name="sheetName">
        /// The sheet name
        /// </param>
        /// <param name="myTable">
        /// The my table.
        /// </param>
        /// <param name="doRead">
        /// Determines whether only check (false) or also build dictionaries (true)
        /// </param>
        /// <returns>
        /// True if sheet found, false otherwise
        /// </returns>
        private bool BuildTableContent(string sheetName, out ExcelSheet myTable, bool doRead = true)
        {
            var myData = new DataTable();
            myTable = null;

            // Sheet names cannot contain ']', so such a name can only break out of the bracketed identifier
            if ((sheetName != null) && sheetName.Contains("]"))
            {
                return false;
            }

            if (this.workbook != null)
            {
                if (!this.workbook.Tables.Contains(sheetName))
                {
                    return false;
                }

                myData = this.workbook.Tables[sheetName];
            }
            else
            {
                // The trailing "$" makes the provider read the whole worksheet rather than a named
                // range.
                var myOleDbCommand = new OleDbCommand(@"SELECT * FROM [" + sheetName + @"$]");

                myOleDbCommand.Connection = this.myConnection;

                this.myCommand = new OleDbDataAdapter();
                this.myCommand.SelectCommand = myOleDbCommand;
                try
                {
                    // The adapter opens nothing itself here; it uses the connection already opened by
                    // Open.
                    var filledRows = this.myCommand.Fill(myData);
                }
                catch (Exception)
                {
                    // Any query failure is read as "sheet not found", so a missing sheet and a read
                    // error look the same to callers.
                    return false;
                }
            }

            if (doRead)
            {
                myTable = new ExcelSheet();
                myTable.BuildFromDataTable(myData);
                myTable.SheetName = sheetName;
            }

            return true;
        }

        /// <summary>
        /// Reads every sheet of the file with ExcelDataReader, one table each, named as the sheet.
        /// The first row of a sheet is the header row, which the OLE DB provider (HDR=YES) takes
        /// as column names rather than data, so it is left out here too.
        /// </summary>
        private static DataSet ReadWorkbook(string fileName)
        {
            var workbook = new DataSet();
            using (var stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var table = workbook.Tables.Add(reader.Name);
                    for (var i = 0; i < reader.FieldCount; i++)
                    {
                        table.Columns.Add();
                    }

                    var header = true;
                    while (reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        for (var i = 0; i < values.Length; i++)
                        {
                            values[i] = reader.GetValue(i);
                        }

                        if (!header)
                        {
                            table.Rows.Add(values);
                        }

                        header = false;
                    }
                }
                while (reader.NextResult());
            }

            return workbook;
        }

        /// <summary>
        /// Print current progress
        /// </summary>
        /// <param name="progress">
        /// Progress to print
        /// </param>
        /// <param name="total">
        /// Total item
        /// </param>
        private void PrintProgress(int progress, int total)
        {
            this.OperationProgress?.Invoke(this, new Go.Common.DataTypes.EventArgs<Pair<int, int>>(new Pair<int, int>(progress, total)));
        }

        /// <summary>
        /// Get correct driver to use to read excel files
        /// </summary>
        /// <returns>The chosen driver name, or an empty string if none of the known ones is installed</returns>
        private static string GetExcelDriver()
        {
            // An empty string also counts as a cached result, so a failed search is not repeated.
            if (driverName != null)
            {
                return driverName;
            }

            #region Check installed drivers
            var enumerator = OleDbEnumerator.GetRootEnumerator();

            var lstProviders = new List<string>();

            // Loop through all installed providers and collect their names
            FormConsoleWriter.Shared.WriteLine("");
            FormConsoleWriter.Shared.WriteLine("Checking system Excel ODBC drivers in descending order:");
            while (enumerator.Read())
            {
                for (int i = 0; i < enumerator.FieldCount; ++i)
                {
                    if (enumerator.GetName(i) == "SOURCES_NAME")
                    {
                        var provName = enumerator.GetValue(i).ToString();

                        lstProviders.Add(provName);

                        FormConsoleWriter.Shared.WriteLine("   Found " + provName);
                    }
                }
            }
            FormConsoleWriter.Shared.WriteLine("");
            #endregion

            #region Find best driver
            // The provider list is walked in enumeration order, so the first installed provider
            // that matches any known name wins, not the first entry of KnownProviderNames.
            foreach (var prevDrv in lstProviders)
            {
                // Use only known drivers, because OleDbEnumerator could also return unwanted ones.
                foreach (var drv in KnownProviderNames())
                {
                    // The comparison is exact apart from case, so each known name must equal the
                    // whole SOURCES_NAME value.
                    if (!string.Equals(prevDrv, drv, StringComparison.CurrentCultureIgnoreCase))
                    {
                        continue;
                    }

                    FormConsoleWriter.Shared.WriteLine("Chosen best driver (heuristic): " + drv);
                    driverName = drv;
                    return drv;
                }
            }

            FormConsoleWriter.Shared.WriteLine("Chosen default system driver!");
            driverName = "";
            return "";
            #endregion
        }

        /// <summary>
        /// Gets the known drivers for reading Excel files.
        /// </summary>
        /// <returns>A list of drivers ordered from the one that is the best for excel file reading to the one that we expect to work in any case</returns>
        internal static IEnumerable<string> KnownProviderNames()
        {
            // Names are listed from preferred to fallback.
            yield return "ACE";

            yield return "Jet";

            yield return StringTable.ReadString(229483);
        }
    }
}
