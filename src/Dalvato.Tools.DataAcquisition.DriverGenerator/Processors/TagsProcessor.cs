using System;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class TagsProcessor
    {
        #region Public methods

        public TagsProcessor()
        {

        }

        /// <summary>
        /// Aggiunge i tags alla variable, parameter o configuration.
        /// Le informazioni riguardano nome dell'elemento, versione del parametro p0435 e tipo (variable, parameter o configuration)
        /// </summary>
        public static bool AddTag(ExcelSheet excelSheet, string rowName, ITaggable iTaggable, Common.P0435Version p0435Version)
        {
            // Cerco la colonna TAGS nel foglio excel
            string columnName = P0435Translator.GetColumns(P0435Functions.COLUMN_4_TAGS, p0435Version);
            // If this p0435 version has no TAGS column, Tags is left unchanged.
            if (!string.IsNullOrEmpty(columnName))
            {
                // A sheet without the column also leaves Tags unchanged, while an empty cell
                // clears them.
                if (excelSheet.HasColumn(columnName))
                {
                    // La colonna esiste. La leggo
                    string element = excelSheet.GetElement(columnName, rowName);
                    if (!string.IsNullOrEmpty(element))
                    {
                        // Ci sono dei tags, li aggiungo
                        string[] tags = element.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries); // Utilizzo lo spazio come separatore
                        iTaggable.Tags = tags;
                    }
                    else
                    {
                        iTaggable.Tags = new string[] { };
                    }
                }
            }
            // Always true: a missing column or cell is not treated as an error.
            return true;
        }

        #endregion
    }
}
