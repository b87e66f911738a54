/*
 * Schema item whose cells render as a drop-down list. SetItemSpecificProperty copies the
 * placeholder settings onto the cell and uses the item's ID as both the name and the DOM id. The
 * options come from the item's GenericAvailableList, and a posted value is forwarded unchanged.
 */
using System;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class GenericSelect : GenericItemBase
    {
        private bool _addFirstRow;
        private string _firstRowText;

        #region Public Properties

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

        #endregion

        public GenericSelect()
        {
        }

        /// <summary>
        /// AddFirstRow and FirstRowText are copied per cell, so changing them later does not affect
        /// cells already created.
        /// </summary>
        protected override void SetItemSpecificProperty(GenericRenderingCell cell)
        {
            cell.CellType = GenericRenderingCellType.Select;
            cell.AddFirstRow = AddFirstRow;
            cell.FirstRowText = FirstRowText;
            cell.Name = GetItemName(cell);
            cell.DomId = GetItemId(cell);
        }

        protected override string GetItemName(GenericRenderingCell cell)
        {
            return cell.SchemaCell.ID;
        }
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
            throw new Exception("The method or operation is not implemented.");
        }

        protected override void SetImages()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
