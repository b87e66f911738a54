/*
 * Configures a grid cell as plain text. The schema item ID becomes both the cell's name and its
 * DOM id, and posted data passes through unchanged.
 */
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Web.UC {
    public class GenericText : GenericItemBase {

        #region Members
        protected override void SetItemSpecificProperty(GenericRenderingCell cell) {
            cell.CellType = GenericRenderingCellType.Text;
            cell.Name = GetItemName(cell);
            // The DOM id is what a bindable text cell writes on its empty label.
            cell.DomId = GetItemId(cell);
        }

        protected override string GetItemName(GenericRenderingCell cell) {
            return cell.SchemaCell.ID;
        }

        protected override string GetDataToForward(string dataFromPost, GenericRenderingCell cell) {
            return dataFromPost;
        }

        protected override string GetItemId(GenericRenderingCell cell) {
            return cell.SchemaCell.ID;
        }

        protected override void SetLabels() {
            throw new System.Exception("The method or operation is not implemented.");
        }

        protected override void SetImages() {
            throw new System.Exception("The method or operation is not implemented.");
        }


        #endregion
    }
}
