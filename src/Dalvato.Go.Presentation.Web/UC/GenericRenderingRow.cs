/*
 * Groups the rendering cells of one grid row with the row's disabled and selected state and its
 * CSS classes. The row class comes from a per-row override when one is set, otherwise from the
 * schema container. The disabled and selected classes fall back to fixed names. MaxRowsCount tells
 * how many nested rows the tallest cell in the row needs.
 */
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class GenericRenderingRow
    {
        private string _rowCssClassByDataType=string.Empty;

        public List<GenericRenderingCell> Cells
        {
            get
            {
                return _cells;
            }
            set
            {
                _cells = value;
            }
        }

        public bool Disabled
        {
            get
            {
                return _disabled;
            }
            set
            {
                _disabled = value;
            }
        }

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
            }
        }

        public String RowCssClass
        {
            get
            {
                // Only the exact empty string falls back to the container's class. A null override
                // is returned as null.
                if (_rowCssClassByDataType!=string.Empty )
                {
                    return _rowCssClassByDataType;
                }
                else
                {
                    return SchemaContainer.RowCssClass ?? "";
                }
            }
        }
        
        /// <summary>
        /// This property is write-only. Its value is read back only through RowCssClass.
        /// </summary>
        public String RowCssClassByDataType
        {
            set
            {
                _rowCssClassByDataType = value;
            }
        }
        
        public String RowDisabledCssClass
        {
            get
            {
                // If the container gives no class, "disabled" is used.
                return SchemaContainer.RowDisabledCssClass ?? "disabled";
            }
        }

        public String RowSelectedCssClass
        {
            get
            {
                // If the container gives no class, "selected" is used.
                return SchemaContainer.RowSelectedCssClass ?? "selected";
            }
        }

        public GenericContainer SchemaContainer
        {
            get
            {
                return _schemaContainer;
            }
            set
            {
                _schemaContainer = value;
            }
        }

        /// <summary>
        /// Reads from SchemaContainer, so SchemaContainer must be assigned before this is used.
        /// </summary>
        public Boolean ShowHeader
        {
            get
            {
                return SchemaContainer.ShowHeader;
            }
        }

        private List<GenericRenderingCell> _cells;
        private Boolean _disabled;
        private Boolean _selected;
        private GenericContainer _schemaContainer;

        public GenericRenderingRow()
        {
            _cells = new List<GenericRenderingCell>();            
        }

        /// <summary>
        /// Returns the largest ContainedRowsCount among the cells, or 0 for a row with no cells.
        /// For example, cells holding 0, 2 and 5 nested rows count as 1, 2 and 5, so the result is
        /// 5.
        /// </summary>
        public int MaxRowsCount()
        {
            int max = 0;
            foreach (GenericRenderingCell cell in _cells)
            {
                if (cell.ContainedRowsCount > max)
                    max = cell.ContainedRowsCount;
            }

            return max;
        }
    }
}
