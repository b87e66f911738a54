/*
 * Radio-button cell item. Leaf cells are marked as Radio and take their displayed value as the
 * option key. Every option is named after the item's control ID, so they form one group, and a
 * posted value is forwarded unchanged.
 */
using System;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class GenericRadio : GenericItemBase
    {
        protected override void SetItemSpecificProperty(GenericRenderingCell cell)
        {
            cell.CellType = GenericRenderingCellType.Radio;
            cell.ValueKey = cell.ValueToDisplay;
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
            // For example, an item with ID "rbColor" and key "Red" gives the DOM id "rbColor_Red".
            return cell.SchemaCell.ID + "_" + cell.ValueKey;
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
