/*
 * Rendered row that groups GenericRenderingCell objects and is produced by
 * GenericContainer.CreateRow. Its CSS class comes from the schema container unless a per-record
 * class was set. Disabled takes precedence over Selected. MaxRowsCount reports how many lines the
 * tallest cell needs.
 */
using System.Collections.Generic;
using Dalvato.Go.Presentation.Web.UC;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class GenericRenderingRow
    {
        #region Fields

        private List<GenericRenderingCell> _cells;
        private bool _disabled;
        private bool _selected;
        private GenericContainer _schemaContainer;

        #endregion

        #region Ctor

        public GenericRenderingRow()
        {
            _cells = new List<GenericRenderingCell>();
        }

        #endregion

        #region Properties
        
        public List<GenericRenderingCell> Cells
        {
            get { return _cells; }
            set { _cells = value; }
        }

        public bool Disabled
        {
            get { return _disabled; }
            set { _disabled = value; }
        }

        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }
        
        private string _rowCssClassByDataType = string.Empty;
        public string RowCssClass
        {
            get
            {
                // A per-record class wins; otherwise the container's RowCssClass is used, with
                // null turned into "".
                return _rowCssClassByDataType != string.Empty ? _rowCssClassByDataType : SchemaContainer.RowCssClass ?? "";
            }
        }
        public string RowCssClassByDataType
        {
            set { _rowCssClassByDataType = value; }
        }

        public string RowDisabledCssClass
        {
            // Falls back to "disabled" when the container sets no class, and RowSelectedCssClass
            // likewise falls back to "selected".
            get { return SchemaContainer.RowDisabledCssClass ?? "disabled"; }
        }

        public string RowSelectedCssClass
        {
            get { return SchemaContainer.RowSelectedCssClass ?? "selected"; }
        }

        public string CurrentCssClass
        {
            get
            {
                // Disabled outranks Selected, so a disabled, selected row shows the disabled
                // class.
                var result = Disabled ? RowDisabledCssClass : (Selected ? RowSelectedCssClass : RowCssClass);
                return result;
            }
        }

        public GenericContainer SchemaContainer
        {
            get { return _schemaContainer; }
            set { _schemaContainer = value; }
        }

        public bool ShowHeader
        {
            get { return SchemaContainer.ShowHeader; }
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Returns the largest ContainedRowsCount among the cells. For example, cells holding 0, 3
        /// and 1 nested rows count as 1, 3 and 1, giving 3. A row with no cells gives 0.
        /// </summary>
        public int MaxRowsCount()
        {
            var maxCount = 0;
            foreach (var cell in _cells)
            {
                if (cell.ContainedRowsCount > maxCount)
                {
                    maxCount = cell.ContainedRowsCount;
                }
            }
            return maxCount;
        }

        #endregion
    }
}
