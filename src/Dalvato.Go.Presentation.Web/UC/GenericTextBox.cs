/*
 * Configures a grid cell to render as a single-line input. The IsPassword flag is copied so the
 * cell renders a password input instead of a text input. The schema item ID is used as both the
 * name and the DOM id, and posted data passes through unchanged.
 */
using Dalvato.Go.Dictionary;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class GenericTextBox : GenericItemBase
    {
        #region Members

        private bool _isPassword;

        public bool IsPassword
        {
            get { return _isPassword; }
            set { _isPassword = value;}
        }

        protected override void SetItemSpecificProperty(GenericRenderingCell cell)
        {
            cell.CellType = GenericRenderingCellType.TextBox;
            // This flag alone chooses between type="password" and type="text" when the cell
            // renders.
            cell.IsPassword = IsPassword;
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
