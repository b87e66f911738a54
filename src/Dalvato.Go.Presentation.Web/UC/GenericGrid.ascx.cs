/*
 * Renders an HTML table from a tree of GenericContainer row templates and GenericItemBase cell
 * templates. At pre-render it builds GenericRenderingRow objects from ObjectList (one row per
 * object for each top-level container), then walks those rows and appends table markup to _html,
 * which goes into litOutput. A cell whose value is a list becomes sub-rows. In flat mode they are
 * spread over extra tr elements, and sibling cells get rowspan to cover them. With IsNested, they
 * go into a sub-table inside the cell. The grid is the root of the IGenericElement chain and
 * returns itself from Grid and Father.
 */
namespace Dalvato.Go.Presentation.Web.UC
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Dalvato.Go.Common.Helpers;

    [ParseChildren(false)]
    public class GenericGrid : UserControl, IGenericElement
    {
        #region Fields

        /// <summary>
        /// Items marked Selectable pass each data object through this delegate and JSON-serialize
        /// the result into a hidden input. When it is null, no serialized data is produced.
        /// </summary>
        public GetObjectToSerialize Transformer;

        /// <summary>
        /// Set by LoadRenderingStructure when there are no objects and an EmptyDataMessage is set.
        /// GenerateHtml then writes one message row instead of data rows.
        /// </summary>
        private bool _emptyGrid;
        private readonly StringBuilder _html;
        private readonly List<GenericRenderingRow> _rows;

        protected Literal litOutput;

        #endregion Fields

        #region Constructors

        public GenericGrid()
        {
            _html = new StringBuilder();
            ObjectList = new List<object>();
            IsNested = false;
            _rows = new List<GenericRenderingRow>();
        }
        #endregion Constructors

        #region Properties

        public string EmptyDataMessage { get; set; }

        public bool IsList { get; set; }

        public bool IsNested { get; set; }

        public string MainTableCssClass { get; set; }

        public bool MainTableShowBorder { get; set; }

        public IList<object> ObjectList { get; set; }

        public bool OutputId { get; set; }
        public bool ReadOnly { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns the value of the public property named fieldName. It returns null when the type
        /// is null, when no such property exists, or when the getter throws; in that last case
        /// DebugHelper.Break is called. For example, "Name" on an object whose Name is "Rome" gives
        /// "Rome", and "Nope" gives null.
        /// </summary>
        public static object GetFieldValue(string fieldName, object o, Type type)
        {
            if (type == null)
                return null;
            PropertyInfo prop = type.GetProperty(fieldName);
            if (prop == null)
                return null;
            object result = null;
            try
            {
                result = prop.GetValue(o, null);
            }
            catch (AmbiguousMatchException)
            {
                try
                {
                    result = prop.GetValue(o, null);
                }
                catch
                {
                    DebugHelper.Break();
                }
            }
            catch
            {
                DebugHelper.Break();
            }
            return result;
        }

        public IGenericElement Father()
        {
            return this;
        }

        public GenericGrid Grid()
        {
            return this;
        }

        /// <summary>
        /// Decides the naming scheme used along the StructuredControlName chain.
        /// </summary>
        public bool IsDataBounded()
        {
            return ObjectList.Count > 0;
        }

        /// <summary>
        /// Rows are ordered object-major. With objects o1 and o2 and containers A and B, the order
        /// is A(o1), B(o1), A(o2), B(o2). A container that throws is left out for that object.
        /// </summary>
        public void LoadRenderingStructure()
        {
            _rows.Clear();
            if (ObjectList.Count > 0)
            {
                foreach (var o in ObjectList)
                {
                    foreach (var cell in Controls)
                    {
                        try
                        {
                            var container = cell as GenericContainer;
                            if (container != null)
                                _rows.Add(container.CreateRow(o));
                        }
                        catch
                        {
                            DebugHelper.Break();
                        }
                    }
                }
            }
            else
            {
                // With no data and no message, each container still yields one row built from
                // null, so the template and header are rendered with empty cells.
                if (EmptyDataMessage == null)
                {
                    foreach (var cell in Controls)
                    {
                        try
                        {
                            var container = cell as GenericContainer;
                            if (container != null)
                                _rows.Add(container.CreateRow(null));
                        }
                        catch
                        {
                            DebugHelper.Break();
                        }
                    }
                }
                else
                {
                    _emptyGrid = true;
                }
            }
        }

        public string StructuredControlName()
        {
            // With data, the name is "drl" for a list grid and "drv" otherwise; without data, it
            // is the control ID.
            return IsDataBounded() ? IsList ? "drl" : "drv" : ID;
        }

        /// <summary>
        /// Mirrors CellOpen. It closes the span opened for EverDisabled cells and picks th or td by
        /// the same condition.
        /// </summary>
        private void CellClose(GenericRenderingCell cell)
        {
            if (cell.EverDisabled)
            {
                _html.Append("</span>");
            }

            if (cell.IsHeader && !cell.IsInList)
                _html.Append("</th>");
            else
                _html.Append("</td>");
        }

        /// <summary>
        /// A leaf cell gives one th with its header text. A selectable leaf first gets an empty th
        /// to line up with the selector column that CellOpen emits. A cell with sub-rows takes its
        /// headers from its first sub-row, recursively, and adds nothing when nested.
        /// </summary>
        private void CellHeader(GenericRenderingCell cell)
        {
            if (cell.Rows.Count == 0)
            {
                if (cell.Selectable)
                    _html.Append("<th scope=\"col\"></th>");
                _html.Append("<th scope=\"col\">");
                _html.Append(SanitizationHelper.Sanitize(cell.HeaderText));
                _html.Append("</th>");
            }
            else
            {
                if (IsNested)
                    return;
                var row = cell.Rows[0];
                HeaderForNotNestedTable(row);
            }
        }

        private void CellOpen(GenericRenderingCell cell, int span)
        {
            // A selectable cell gets an extra th before its own cell, holding the serialized row
            // data in a hidden input for client script.
            if (cell.Selectable)
            {
                _html.Append("<th>");
                if (!string.IsNullOrEmpty(cell.SerializedData))
                    _html.Append("<input type=\"hidden\" value=\"" + SanitizationHelper.Sanitize(cell.SerializedData) + "\"/>");

                _html.Append("</th>");
            }

            if (cell.IsHeader && !cell.IsInList)
                _html.Append("<th");
            else if (!cell.Disabled)
                _html.Append("<td class=\"" + cell.CellCssClass + "\"");
            else
                _html.Append("<td class=\"" + cell.CellDisabledCssClass + "\"");

            // colspan takes precedence, so a cell with Span 2 never gets a rowspan even when span
            // is greater than 0.
            if (cell.Span > 0)
                _html.Append(string.Format(" colspan=\"{0}\"", cell.Span));
            else if (span > 0)
                _html.Append(string.Format(" rowspan=\"{0}\"", span));
            _html.Append(">");

            if (cell.EverDisabled)
            {
                _html.Append("<span disabled=\"disabled\">");
            }
        }

        /// <summary>
        /// maxRowsCount is the row height in flat mode. A leaf cell that holds fewer rows is
        /// stretched with rowspan = max - contained + 1. For example, max 3 and contained 1 give
        /// rowspan 3; when contained equals max, no rowspan is written.
        /// </summary>
        private void CellRendering(GenericRenderingCell cell, int maxRowsCount)
        {
            if (cell.Rows.Count == 0)
            {
                if (cell.ContainedRowsCount == maxRowsCount)
                {
                    CellOpen(cell, 0);
                }
                else
                {
                    CellOpen(cell, maxRowsCount - cell.ContainedRowsCount + 1);
                }
                _html.Append(cell.CellToHtml());
                CellClose(cell);
            }
            else
            {
                if (!IsNested)
                {
                    // The first sub-row's cells continue the current tr. Each later sub-row closes
                    // it and opens a new tr, which is why leaf siblings rendered earlier need
                    // rowspan.
                    var rownum = 0;
                    foreach (var row in cell.Rows)
                    {
                        rownum++;
                        if (rownum > 1)
                        {
                            RowClose();
                            RowOpen(row, false);
                        }
                        RowRendering(row);
                    }
                }
                else
                {
                    // Nested mode keeps the sub-rows inside one cell as a complete inner table,
                    // using the cell's NestedTableCssClass.
                    CellOpen(cell, 0);
                    TableOpen(cell.NestedTableCssClass, MainTableShowBorder);
                    foreach (var row in cell.Rows)
                    {
                        RowOpen(row, false);
                        RowRendering(row);
                        RowClose();
                    }
                    TableClose();
                    CellClose(cell);
                }
            }
        }

        private void GenerateHtml()
        {
            TableOpen(MainTableCssClass, MainTableShowBorder);
            if (_emptyGrid)
            {
                RowOpen(null, false);
                _html.Append("<td>" + SanitizationHelper.Sanitize(EmptyDataMessage) + "</td>");
                RowClose();
            }
            else
            {
                // A thead is written only for a flat grid whose first row asks for a header. The
                // first row's cells serve as the column template for every row.
                if (_rows.Count > 0 && !IsNested && _rows[0].ShowHeader)
                {
                    _html.Append("<thead>");
                    var row = _rows[0];
                    RowOpen(row, true);
                    HeaderForNotNestedTable(row);
                    RowClose();
                    _html.Append("</thead>");
                }

                _html.Append("<tbody>");
                foreach (var row in _rows)
                {
                    RowOpen(row, false);
                    RowRendering(row);
                    RowClose();
                }
                _html.Append("</tbody>");
            }
            TableClose();
        }

        private void HeaderForNotNestedTable(GenericRenderingRow row)
        {
            foreach (var cell in row.Cells)
            {
                CellHeader(cell);
            }
        }

        protected internal override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // ObjectList and the other settings must be assigned before pre-render, because this
            // is where the markup is built.
            litOutput.TextUnsanitized = Render();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        private string Render()
        {
            _html.Remove(0, _html.Length);
            // The structure is rebuilt only when no rows exist yet, so rows loaded earlier by a
            // caller are reused. An invisible grid still loads its structure but returns an empty
            // string.
            if (_rows.Count == 0)
                LoadRenderingStructure();
            if (Visible)
                GenerateHtml();
            return _html.ToString();
        }

        private void RowClose()
        {
            _html.Append("</tr>");
        }

        private void RowOpen(GenericRenderingRow row, bool isHeader)
        {
            if (isHeader || row == null)
                _html.Append("<tr>");
            else
            {
                _html.Append("<tr");
                // Precedence is disabled, then selected, then normal. Header rows and the
                // empty-message row (null) get a bare tr.
                var cssClass = row.Disabled
                    ? row.RowDisabledCssClass
                    : row.Selected
                        ? row.RowSelectedCssClass
                        : row.RowCssClass;
                _html.Append(" class=\"" + cssClass + "\"");
                if (row.SchemaContainer.OutputID)
                    _html.Append(" id=\"" + row.SchemaContainer.ID + "\"");
                _html.Append(">");
            }
        }

        private void RowRendering(GenericRenderingRow row)
        {
            // Nested mode uses 1 because sub-rows go into inner tables instead of stretching this
            // row.
            var maxRowsCount = IsNested ? 1 : row.MaxRowsCount();
            foreach (var cell in row.Cells)
            {
                CellRendering(cell, maxRowsCount);
            }
        }

        private void TableClose()
        {
            _html.Append("</table>");
        }

        private void TableOpen(string cssClass, bool showBorder)
        {
            _html.Append("<table");
            // Adds a 2-pixel border with no cell padding or spacing.
            if (showBorder) _html.Append(" border=\"2\" cellpadding=\"0\" cellspacing=\"0\"");
            if (OutputId) _html.Append(" id=\"" + ID + "\"");
            if (!string.IsNullOrEmpty(cssClass)) _html.Append(" class=\"" + cssClass + "\"");
            _html.Append(">");
        }

        #endregion Methods

        /// <summary>
        /// Maps a data object to the object that selectable cells serialize.
        /// </summary>
        public delegate object GetObjectToSerialize(object o);
    }
}
