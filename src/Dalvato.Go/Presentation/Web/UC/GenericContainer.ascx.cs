/*
 * Acts as a row template inside a GenericGrid: each child GenericItemBase control turns one data
 * object into a cell, and CreateRow gathers those cells into a GenericRenderingRow. Grid and
 * Father reach the grid by casting Parent to IGenericElement, so the container must sit under a
 * grid or another IGenericElement, or the cast throws. ParseChildren(false) makes nested markup
 * become child controls rather than properties, which is how the item controls end up in Controls.
 */
using System;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dalvato.Go.Presentation.Web.UC
{
    [ParseChildren(false)]
    public class GenericContainer : UserControl, IGenericElement
    {
        private string _idFieldName = string.Empty;
        private string _rowCssClass = string.Empty;
        private string _rowCssClassDiscriminatorPropertyName = string.Empty;
        private string _rowDisabledCssClass = string.Empty;
        private string _rowSelectedCssClass = "selected";
        private bool _showBorder;
        private bool _showHeader;
        private string _tableCssClass = string.Empty;
        protected Literal litOutput;

        public string IdFieldName
        {
            get => _idFieldName;
            set => _idFieldName = value;
        }

        public bool IsInList => Grid().IsList;

        public bool OutputID { get; set; }

        public string RowCssClass
        {
            get => _rowCssClass;
            set => _rowCssClass = value;
        }

        public string RowCssClassDiscriminatorPropertyName
        {
            get => _rowCssClassDiscriminatorPropertyName;
            set => _rowCssClassDiscriminatorPropertyName = value;
        }

        public string RowDisabledCssClass
        {
            get => _rowDisabledCssClass;
            set => _rowDisabledCssClass = value;
        }

        public string RowSelectedCssClass
        {
            // An empty selected class falls back to RowCssClass; the default is "selected".
            get => _rowSelectedCssClass.Length <= 0 ? _rowCssClass : _rowSelectedCssClass;
            set => _rowSelectedCssClass = value;
        }

        public bool ShowBorder
        {
            get => _showBorder;
            set => _showBorder = value;
        }

        public bool ShowHeader
        {
            get => _showHeader;
            set => _showHeader = value;
        }

        public string TableCssClass
        {
            get => _tableCssClass;
            set => _tableCssClass = value;
        }

        /// <summary>
        /// A null o leaves objectToRow null, so the discriminator lookup is skipped and each item
        /// builds its cell from null.
        /// </summary>
        public GenericRenderingRow CreateRow(object o)
        {
            var row = new GenericRenderingRow {SchemaContainer = this};
            var objectToRow = o?.GetType();

            // An item whose CreateCell throws adds no cell and the row is still returned, so a row
            // can have fewer cells than there are items.
            foreach (var control in Controls)
                try
                {
                    // tutti gli item base contenuti nel campo
                    var ctrl = control as GenericItemBase;
                    if (ctrl == null) continue;

                    // The discriminator is re-read for every item control and sets the row's CSS
                    // class from a string property of the data object. Any failure, such as a
                    // non-string value, is swallowed and leaves the previous class.
                    if (RowCssClassDiscriminatorPropertyName != string.Empty)
                    {
// ReSharper disable EmptyGeneralCatchClause
                        try
                        {
                            var cssC = objectToRow?.GetProperty(RowCssClassDiscriminatorPropertyName);
                            if (cssC != null)
                                row.RowCssClassByDataType = (string) cssC.GetValue(o, null);
                        }
                        catch (AmbiguousMatchException)
                        {
                            try
                            {
                                var cssC = objectToRow?.GetProperty(RowCssClassDiscriminatorPropertyName);
                                if (cssC == null) continue;
                                row.RowCssClassByDataType = (string) cssC.GetValue(o, null);
                            }
                            catch
                            {
                            }
                        }
                        catch
                        {
                        }
// ReSharper restore EmptyGeneralCatchClause
                    }

                    // Cells follow the order of the item controls in Controls.
                    var cell = ctrl.CreateCell(o, row);
                    row.Cells.Add(cell);
                }
                catch
                {
                }


            return row;
        }

        public IGenericElement Father()
        {
            return (IGenericElement) Parent;
        }

        public GenericGrid Grid()
        {
            return ((IGenericElement) Parent).Grid();
        }

        public string StructuredControlName()
        {
            // When not data bound this is the container's own ID; when data bound it is the
            // parent's name, which for a grid parent is "drl" or "drv".
            return !Grid().IsDataBound ? ID : Father().StructuredControlName();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
