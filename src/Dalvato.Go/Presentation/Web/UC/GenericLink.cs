/*
 * Schema item rendered as an anchor. SetItemSpecificProperty marks the cell as Link, uses the
 * item's ID as both the name and the DOM id, and takes the href from the item's Anchor. Posted
 * values are forwarded unchanged into SelectedKeys.
 */
using System;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class GenericLink : GenericItemBase
    {
        protected override string GetDataToForward(string dataFromPost, GenericRenderingCell cell)
        {
            return dataFromPost;
        }

        protected override string GetItemId(GenericRenderingCell cell)
        {
            return cell.SchemaCell.ID;
        }

        protected override string GetItemName(GenericRenderingCell cell)
        {
            return cell.SchemaCell.ID;
        }

        protected override void SetImages()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override void SetItemSpecificProperty(GenericRenderingCell cell)
        {
            cell.CellType = GenericRenderingCellType.Link;
            cell.Name = GetItemName(cell);
            cell.DomId = GetItemId(cell);
            // The anchor comes from the schema item, not from the data, so every cell this item
            // creates links to the same target.
            cell.Anchor = GetItemAnchor(cell);            
        }

        protected override void SetLabels()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        private string GetItemAnchor(GenericRenderingCell cell)
        {
            return cell.SchemaCell.Anchor;
        }
    }
}
