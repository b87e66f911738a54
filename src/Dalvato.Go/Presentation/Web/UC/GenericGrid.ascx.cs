/*
 * Builds and renders an HTML table from a tree of child controls. LoadRenderingStructure asks each
 * child GenericContainer for one row per object in ObjectList. When the list is empty and
 * EmptyDataMessage is null, it asks for one row with no object; otherwise it marks the grid empty.
 * At pre-render, Render loads that structure if no rows exist and walks it through GenerateHtml,
 * with the Row and Cell helpers writing into one reused StringBuilder. Cells that hold rows of
 * their own are either flattened into extra table rows with rowspans or, when IsNested is set,
 * drawn as an inner table.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web.UC
{
    [ParseChildren(false)]
    public class GenericGrid : UserControl, IGenericElement
    {
        public delegate object GetObjectToSerialize(object o);

        private readonly StringBuilder _html = new StringBuilder();

        private readonly List<GenericRenderingRow> _rows = new List<GenericRenderingRow>();
        public GetObjectToSerialize Transformer = null;
        private bool _emptyGrid;
        protected Literal litOutput;

        public string EmptyDataMessage { get; set; }

        public IList<object> ObjectList { get; set; } = new List<object>();

        public bool IsList { get; set; }

        public bool IsNested { get; set; }

        public string MainTableCssClass { get; set; }

        public bool MainTableShowBorder { get; set; }

        public bool OutputId { get; set; }

        public bool ReadOnly { get; set; }

        /// <summary>
        /// Reads a public property by name through reflection; returns null when type is null, no
        /// such property exists, or the getter throws.
        /// </summary>
        public static object GetFieldValue(string fieldName, object o, Type type)
        {
            if (type == null)
                return null;
            var propertyInfo = type.GetProperty(fieldName);
            if (propertyInfo == null)
                return null;
            object result = null;
            try
            {
                result = propertyInfo.GetValue(o, (object[]) null);
            }
// ReSharper disable RedundantCatchClause
            catch (AmbiguousMatchException)
// ReSharper restore RedundantCatchClause
            {
                try
                {
// ReSharper disable RedundantCast
                    result = propertyInfo.GetValue(o, null);
// ReSharper restore RedundantCast
                }
// ReSharper disable RedundantCatchClause
                catch (Exception)
                {
                }
// ReSharper restore RedundantCatchClause
            }
            catch
            {
            }

            return result;
        }

        public IGenericElement Father()
        {
            return this;
        }


        private void GenerateHtml()
        {
            TableOpen(MainTableCssClass, MainTableShowBorder);

            if (_emptyGrid)
            {
                RowOpen(null, false);
                // The empty-grid row holds EmptyDataMessage as given, in a single cell.
                _html.Append("<td>" + EmptyDataMessage + "</td>");
                RowClose();
            }
            else
            {
                // Only the first row supplies a header, and only for a non-nested grid whose first
                // row asks for one.
                if (_rows.Count > 0 && !IsNested && _rows[0].ShowHeader)
                {
                    _html.Append("<thead>");
                    var rowHeader = _rows[0];
                    RowOpen(rowHeader, true);
                    HeaderForNotNestedTable(rowHeader);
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

        public GenericGrid Grid()
        {
            return this;
        }

        /// <summary>
        /// An empty ObjectList counts as not bound, which changes both LoadRenderingStructure and
        /// StructuredControlName.
        /// </summary>
        public bool IsDataBound => ObjectList.Count > 0;

        public void LoadRenderingStructure()
        {
            // Clearing first lets the structure be rebuilt without duplicate rows. With 2 objects
            // and 1 container this yields 2 rows, and each extra container adds one row per
            // object.
            _rows.Clear();
            if (IsDataBound)
            {
                foreach (var o in ObjectList)
                foreach (var control in Controls)
                    try
                    {
                        // al massimo uno dovrebbe essere valido
                        var ctrl = control as GenericContainer;
                        if (ctrl != null)
                            _rows.Add(ctrl.CreateRow(o));
                    }
                    catch
                    {
                    }
            }
            else
            {
                // Only null selects the single-object form; an empty string still counts as a
                // message and produces the empty-grid row.
                if (EmptyDataMessage == null)
                {
                    // rappresenzione di un oggetto
                    foreach (var control in Controls)
                        try
                        {
                            var ctrl = control as GenericContainer;
                            if (ctrl != null)
                                _rows.Add(ctrl.CreateRow(null));
                        }
                        catch
                        {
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
            // ritorna una stringa da aggiungere all'identificativo del campo per permettere data binding in vari
            // casi (model, list, nested list)

            return IsDataBound
                ? (IsList
                    ? "drl" // data record list = L
                    : "drv" // data record value = V
                )
                : ID;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            litOutput.Text = Render();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Mirrors CellOpen: closes the disabled span first, then closes th or td by the same test.
        /// </summary>
        private void CellClose(GenericRenderingCell cell)
        {
            if (cell.EverDisabled)
                _html.Append("</span>");

            if (cell.IsHeader && !cell.IsInList)
                _html.Append("</th>");
            else
                _html.Append("</td>");
        }

        /// <summary>
        /// A selectable cell gets an extra empty header column to line up with the selection column
        /// that CellOpen writes before it.
        /// </summary>
        private void CellHeader(GenericRenderingCell cell)
        {
            if (cell.Rows.Count <= 0)
            {
                // il campo non e' una tabella nestata, e quindi l'output è semplicemente una stringa o un model
                if (cell.Selectable)
                    _html.Append("<th scope=\"col\"></th>");
                _html.Append("<th scope=\"col\">" + cell.HeaderText + "</th>");
                return;
            }

            // il campo è nestato - in base al tipo di nesting, se è una grid nestata inserisco qui la riga di testata
            // se ho una row nestata la riga qui non c'entra
            if (IsNested)
                return;

            // For a flattened nested cell, the header comes from the first nested row's cells,
            // recursively.
            var rowHeader = cell.Rows[0];
            HeaderForNotNestedTable(rowHeader);
        }

        private void CellOpen(GenericRenderingCell cell, int rowSpan)
        {
            // The selection column carries the cell's serialized data in a hidden input when there
            // is any.
            if (cell.Selectable)
            {
                _html.Append("<th>");
                if (!string.IsNullOrEmpty(cell.SerializedData))
                {
                    _html.Append("<input type=\"hidden\" value=\"" +
                                 System.SanitizationHelper.Sanitize(cell.SerializedData) + "\"/>");
                }

                _html.Append("</th>");
            }

            if (cell.IsHeader && !cell.IsInList)
                _html.Append("<th");
            else
                _html.Append("<td class=\"" + cell.CurrentCssClass + "\"");

            // A positive Span wins over rowSpan, so the two are never written together.
            if (cell.Span > 0)
                _html.Append(string.Format(" colspan=\"{0}\"", cell.Span));
            else if (rowSpan > 0)
                _html.Append(string.Format(" rowspan=\"{0}\"", rowSpan));
            _html.Append(">");

            if (cell.EverDisabled)
                _html.Append("<span disabled=\"disabled\">");
        }

        private void CellRendering(GenericRenderingCell cell, int maxRowsCount)
        {
            if (cell.Rows.Count <= 0)
            {
                // A plain cell spans the rows its siblings expand into. With maxRowsCount 3 and
                // ContainedRowsCount 1 it gets rowspan 3; with equal counts it gets no rowspan.
                if (cell.ContainedRowsCount == maxRowsCount)
                    CellOpen(cell, 0);
                else
                    CellOpen(cell, maxRowsCount - cell.ContainedRowsCount + 1);
                // CellToHtml supplies the content between the opening and closing tags.
                _html.Append(cell.CellToHtml());
                CellClose(cell);
                return;
            }

            if (!IsNested)
            {
                // The first nested row continues the current tr; each later one closes it and
                // opens a new tr, so the nested rows become consecutive rows of the outer table.
                var i = 0;
                foreach (var row in cell.Rows)
                {
                    i++;
                    if (i > 1)
                    {
                        RowClose();
                        RowOpen(row, false);
                    }
                    RowRendering(row);
                }
            }
            else
            {
                // The inner table takes the cell's NestedTableCssClass but the outer grid's border
                // setting.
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

        private void HeaderForNotNestedTable(GenericRenderingRow row)
        {
            foreach (var cell in row.Cells)
                CellHeader(cell);
        }

        private string Render()
        {
            _html.Remove(0, _html.Length);

            // The structure is built lazily, and rows the page loaded earlier are kept. With
            // Visible false the structure is still loaded, but the output is empty.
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
            // Header rows and the empty-grid row get a bare tr without class or id.
            if (isHeader || row == null)
            {
                _html.Append("<tr>");
                return;
            }

            var id = row.SchemaContainer.OutputID ? "id=\"" + row.SchemaContainer.ID + "\"" : "";


            _html.Append("<tr class=\"" + row.CurrentCssClass + "\" " + id + ">");
        }

        private void RowRendering(GenericRenderingRow row)
        {
            // Nested grids pass 1, so rowspans are computed against a single row.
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
            // Each of the border, id and class attributes is left out when not requested, leaving
            // extra spaces in the tag.
            var border = showBorder ? "border=\"2\" cellpadding=\"0\" cellspacing=\"0\"" : "";
            var id = OutputId ? "id=\"" + ID + "\"" : "";
            var css = !string.IsNullOrEmpty(cssClass) ? "class=\"" + cssClass + "\"" : "";
            _html.Append("<table " + border + " " + id + " " + css + ">");
        }
    }
}
