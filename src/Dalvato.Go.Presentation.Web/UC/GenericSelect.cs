/*
 * Configures a grid cell to render as a drop-down list. SetItemSpecificProperty marks the cell as
 * Select, copies the optional first-row settings, and sets both the cell's form name and its DOM
 * id to the schema item ID. Posted values are forwarded unchanged.
 */
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class GenericSelect : GenericItemBase
    {
        private bool _addFirstRow;
        private string _firstRowText;

        public bool AddFirstRow
        {
            get { return _addFirstRow; }
            set { _addFirstRow = value; }
        }

        public string FirstRowText
        {
            get { return _firstRowText; }
            set { _firstRowText = value; }
        }

        #region Members

        public GenericSelect()
        {
        }

        /// <summary>
        /// Name and DomId are read through the overridable getters, so a subclass that changes them
        /// also changes what is rendered.
        /// </summary>
        protected override void SetItemSpecificProperty(GenericRenderingCell cell)
        {
            cell.CellType = GenericRenderingCellType.Select;
            cell.AddFirstRow = AddFirstRow;
            cell.FirstRowText = FirstRowText;
            // Name and id come out equal, which is the posted field name that GenericRenderingCell
            // also uses when it writes the select element.
            cell.Name = GetItemName(cell);
            cell.DomId = GetItemId(cell);
        }

        protected override string GetItemName(GenericRenderingCell cell)
        {
            return cell.SchemaCell.ID;
        }

        /// <summary>
        /// The posted option value, including -1 for the placeholder row, is passed on unchanged.
        /// </summary>
        protected override string GetDataToForward(string dataFromPost, GenericRenderingCell cell)
        {
            return dataFromPost;
        }

        protected override string GetItemId(GenericRenderingCell cell)
        {
            return cell.SchemaCell.ID;
        }

        protected override void SetLabels()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        protected override void SetImages()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
