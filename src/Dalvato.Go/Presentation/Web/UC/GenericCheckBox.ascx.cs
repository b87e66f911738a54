/*
 * Turns a schema item into a checkbox cell whose value key is the cell's displayed value. The
 * name, the DOM id and the data forwarded on post all follow one rule: SchemaCell.ID joined to the
 * value key with an underscore, or the bare ID when the key is empty.
 */
using System;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class GenericCheckBox : GenericItemBase
    {
        private bool _everDisabled;
        private bool _selected;

        public bool Selected
        {
            get => _selected;
            set => _selected = value;
        }

        public bool EverDisabled
        {
            get => _everDisabled;
            set => _everDisabled = value;
        }

        protected override void SetItemSpecificProperty(GenericRenderingCell cell)
        {
            cell.CellType = GenericRenderingCellType.CheckBox;
            // The key must be set before GetItemName and GetItemId run, since both read it.
            cell.ValueKey = cell.ValueToDisplay;
            cell.Name = GetItemName(cell);
            cell.DomId = GetItemId(cell);
            cell.Selected = Selected;
            cell.EverDisabled = EverDisabled;
        }

        protected override string GetItemName(GenericRenderingCell cell)
        {
            // For example, ID "opt" with key "3" gives "opt_3"; an empty key gives "opt".
            return cell.ValueKey.Length > 0 ? cell.SchemaCell.ID + "_" + cell.ValueKey : cell.SchemaCell.ID;
        }

        protected override string GetDataToForward(string dataFromPost, GenericRenderingCell cell)
        {
            // The posted value is ignored; only the composed name is forwarded.
            return cell.ValueKey.Length > 0 ? cell.SchemaCell.ID + "_" + cell.ValueKey : cell.SchemaCell.ID;
        }

        protected override string GetItemId(GenericRenderingCell cell)
        {
            return cell.ValueKey.Length > 0 ? cell.SchemaCell.ID + "_" + cell.ValueKey : cell.SchemaCell.ID;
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
