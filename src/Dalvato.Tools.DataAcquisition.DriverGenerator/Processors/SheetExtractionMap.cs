/*
 * Holds a sheet name, the name of its indexer column and a flag saying whether the sheet is
 * mandatory; the constructor fixes all three and getters read them back.
 */
namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class SheetExtractionMap
    {
        private string sheetName;
        private string indexerColumnName;
        private bool isMandatory;

        /// <summary>
        /// Arguments are stored unchecked, nulls included.
        /// </summary>
        public SheetExtractionMap(string sheetName, string indexerColumnName, bool isMandatory)
        {
            this.sheetName = sheetName;
            this.indexerColumnName = indexerColumnName;
            this.isMandatory = isMandatory;
        }

        public string SheetName
        {
            get
            {
                return sheetName;
            }
        }

        public string IndexerColumnName
        {
            get
            {
                return indexerColumnName;
            }
        }

        public bool IsMandatory
        {
            get
            {
                return isMandatory;
            }
        }
    }
}
