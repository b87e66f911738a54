/*
 * Schema item for read-only text cells. The cell type is Text, the item's ID serves as both the
 * name and the DOM id, and posted values are forwarded unchanged.
 */
using System;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class GenericText : GenericItemBase
    {
        //! e' un testo non interattivo, viene usato per vere visualizzati dati di sola lettura

        protected override void SetItemSpecificProperty(GenericRenderingCell cell)
        {
            // A Text cell shows Label and ValueToDisplay, or an empty label when the item is
            // bindable.
            cell.CellType = GenericRenderingCellType.Text;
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
