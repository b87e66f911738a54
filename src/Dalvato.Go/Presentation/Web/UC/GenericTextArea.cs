/*
 * Schema item for multi-line text input. Its cells render as a textarea whose rows attribute comes
 * from RowCount, and the item's ID serves as both the form name and the DOM id. Posted values are
 * forwarded unchanged into SelectedKeys.
 */
using System;

namespace Dalvato.Go.Presentation.Web.UC
{
    // Control di editing di testo su multiple linee
    public class GenericTextArea : GenericItemBase
    {
        private byte _rowCount;

        #region public properties

        /// <summary>
        /// A byte, so the allowed range is 0 to 255. Each cell copies the value when it is created.
        /// </summary>
        public byte RowCount
        {
            get { return _rowCount; }
            set { _rowCount = value; }
        }

        #endregion

        #region ctor

        public GenericTextArea()
        {
            // Three lines unless markup sets RowCount.
            _rowCount = 3;
        }

        #endregion ctor

        protected override void SetItemSpecificProperty(GenericRenderingCell cell)
        {
            cell.CellType = GenericRenderingCellType.TextArea;
            cell.RowCount = RowCount;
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
