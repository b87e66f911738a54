/*
 * Configures a grid cell to render as a multi-line text area. The configured visible row count, 3
 * unless changed, is copied onto the cell. The schema item ID is used as both the name and the DOM
 * id, and posted data passes through unchanged.
 */
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class GenericTextArea : GenericItemBase 
    {
        /// <summary>
        /// This is a byte, so values run from 0 to 255 and end up in the textarea rows attribute.
        /// </summary>
        private byte _rowCount;

        public byte RowCount
        {
            get
            {
                return _rowCount;
            }
            set
            {
                _rowCount = value;
            }
        }

        public GenericTextArea()
        {
            _rowCount = 3;
        }

        #region Members


        protected override void SetItemSpecificProperty(GenericRenderingCell cell)
        {
            cell.CellType = GenericRenderingCellType.TextArea;
            // Copies the count at the moment of configuration, so later changes to RowCount do not
            // reach a cell that is already configured.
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
            throw new System.Exception("The method or operation is not implemented.");
        }

        protected override void SetImages()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
