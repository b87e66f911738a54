/*
 * Schema item for single-line text input. IsPassword decides whether the rendered input type is
 * password or text. The item's ID serves as both the form name and the DOM id, and posted values
 * are forwarded unchanged.
 */
using System;
using Dalvato.Go.Presentation.Web.UC;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class GenericTextBox : GenericItemBase
    {
        private bool _isPassword;
        #region public properties
        
        public bool IsPassword
        {
            get { return _isPassword; }
            set { _isPassword = value; }
        }
        #endregion


        protected override void SetItemSpecificProperty(GenericRenderingCell cell)
        {
            cell.CellType = GenericRenderingCellType.TextBox;
            // Copied per cell; GenericRenderingCell switches the input type to password from this
            // flag.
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
            throw new Exception("The method or operation is not implemented.");
        }
        protected override void SetImages()
        {
            throw new Exception("The method or operation is not implemented.");
        }    
    }
}
