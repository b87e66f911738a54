/*
 * Defines one row template inside a grid: CreateRow turns a data object into a GenericRenderingRow
 * with one cell for each child GenericItemBase, in child order. The container also holds the row
 * styling options (normal, disabled and selected classes, and the id output) that the grid reads
 * back through each row's SchemaContainer when it writes tr tags. The owning grid is found by
 * walking up through parents that implement IGenericElement. A row's CSS class can be chosen per
 * object by reading a string property named by RowCssClassDiscriminatorPropertyName.
 */
using System;
using System.Reflection;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Presentation.Web.UC
{
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// With ParseChildren(false), nested markup elements become child controls rather than
    /// properties, so the item controls end up in Controls, where CreateRow finds them.
    /// </summary>
    [ParseChildren(false)]
    public class GenericContainer : UserControl, IGenericElement
    {
        #region Fields

        private bool _showHeader;
        private bool _showBorder;

        protected Literal litOutput;

        private string _tableCssClass = string.Empty;
        private string _rowCssClass = string.Empty;
        private string _rowDisabledCssClass = string.Empty;
        private string _rowCssClassDiscriminatorPropertyName = string.Empty;
        /// <summary>
        /// Defaults to "selected"; see RowSelectedCssClass for the fallback when it is empty.
        /// </summary>
        private string _rowSelectedCssClass = "selected";
        private string _idFieldName = string.Empty;
        #endregion Fields

        #region Constructors

        public GenericContainer()
        {
            _showBorder = false;
            _showHeader = false;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// When true, the grid writes this container's ID as the id attribute of every tr built
        /// from it.
        /// </summary>
        public bool OutputID { get; set; }

        public string IdFieldName
        {
            get
            {
                return _idFieldName;
            }

            set
            {
                _idFieldName = value;
            }
        }

        public bool ShowHeader
        {
            get
            {
                return _showHeader;
            }

            set
            {
                _showHeader = value;
            }
        }

        /// <summary>
        /// TableCssClass property.
        /// </summary>
        public string TableCssClass
        {
            get
            {
                return _tableCssClass;
            }

            set
            {
                _tableCssClass = value;
            }
        }

        /// <summary>
        /// RowCssClass property.
        /// </summary>
        public string RowCssClass
        {
            get
            {
                return _rowCssClass;
            }

            set
            {
                _rowCssClass = value;
            }
        }

        public bool ShowBorder
        {
            get
            {
                return _showBorder;
            }

            set
            {
                _showBorder = value;
            }
        }

        public bool IsInList
        {
            get
            {
                return Grid().IsList;
            }
        }

        public string RowDisabledCssClass
        {
            get
            {
                return _rowDisabledCssClass;
            }

            set
            {
                _rowDisabledCssClass = value;
            }
        }

        public string RowCssClassDiscriminatorPropertyName
        {
            get
            {
                return _rowCssClassDiscriminatorPropertyName;
            }

            set
            {
                _rowCssClassDiscriminatorPropertyName = value;
            }
        }

        public string RowSelectedCssClass
        {
            get
            {
                // An empty selected class falls back to the normal row class. For example, with
                // RowSelectedCssClass "" and RowCssClass "row", selected rows get "row".
                if (_rowSelectedCssClass.Length > 0)
                    return _rowSelectedCssClass;
                else
                    return _rowCssClass;
            }

            set
            {
                _rowSelectedCssClass = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Each IGenericElement parent delegates upward until the GenericGrid, which returns
        /// itself. A parent that is not an IGenericElement makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public GenericGrid Grid()
        {
            return ((IGenericElement)Parent).Grid();
        }

        public IGenericElement Father()
        {
            return (IGenericElement)Parent;
        }

        /// <summary>
        /// When the grid has data, the name comes from the parent chain, ending at the grid's "drl"
        /// or "drv". Without data, this control's own ID is used.
        /// </summary>
        public string StructuredControlName()
        {
            if (Grid().IsDataBounded())
            {
                return Father().StructuredControlName();
            }
            else
                return ID;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A null object is allowed, and the grid passes one when it renders an empty template. In
        /// that case type stays null, so any discriminator lookup throws and is caught, and the row
        /// gets no data-driven class.
        /// </summary>
        public GenericRenderingRow CreateRow(object o)
        {
            GenericRenderingRow row = new GenericRenderingRow();
            row.SchemaContainer = this;
            
            Type type;
            if (o != null)
                type = o.GetType();
            else
                type = null;

            // Only GenericItemBase children produce cells. Literal markup and other controls in
            // Controls are skipped by the as-cast.
            foreach (var item in Controls)
            {
                try
                {
                    var cell = item as GenericItemBase;

                    if (cell != null)
                    {
                        // The discriminator is read again for every cell. Each read gives the same
                        // value, so the last successful read is the one that stays on the row.
                        if (RowCssClassDiscriminatorPropertyName != string.Empty)
                        {
                            try
                            {
                                // A missing property makes GetProperty return null, and a
                                // non-string value fails the cast. Both exceptions are caught, and
                                // the row class is left unset.
                                row.RowCssClassByDataType = (string)type.GetProperty(RowCssClassDiscriminatorPropertyName).GetValue(o, null);
                            }
                            catch (AmbiguousMatchException)
                            {
                                try
                                {
                                    row.RowCssClassByDataType = (string)type.GetProperty(RowCssClassDiscriminatorPropertyName).GetValue(o, null);
                                }
                                catch (Exception exc1)
                                { }
                            }
                            catch (Exception exc2)
                            { }
                        }
                        // If CreateCell throws, the outer catch leaves that cell out, so the row
                        // can have fewer cells than the container has items.
                        GenericRenderingCell renderingCell = cell.CreateCell(o, row);
                        row.Cells.Add(renderingCell);
                    }
                }
                catch (Exception exc)
                {
                }
            }
            return row;
        }

        #endregion Methods
    }
}
