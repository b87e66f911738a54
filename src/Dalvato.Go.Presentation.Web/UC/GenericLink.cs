/*
 * Turns a rendering cell into a link, as GenericItemBase overrides: the cell's type, name, DOM id
 * and anchor are all taken from its schema cell.
 */
using System;

using Dalvato.Go.Business;

namespace Dalvato.Go.Presentation.Web.UC
{
    using System.Web.UI;
    #pragma warning disable 1591

    public class GenericLink : GenericItemBase
    {
        #region Protected methods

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

        /// <summary>
        /// The link type is set first, then values are copied. Name and DOM id both come from
        /// SchemaCell.ID, so a schema cell with ID "btnNext" gets "btnNext" for both; the anchor
        /// comes from SchemaCell.Anchor through GetItemAnchor.
        /// </summary>
        protected override void SetItemSpecificProperty(GenericRenderingCell cell)
        {
            cell.CellType = GenericRenderingCellType.Link;
            cell.Name = GetItemName(cell);
            cell.DomId = GetItemId(cell);
            cell.Anchor = GetItemAnchor(cell);
        }

        protected override void SetLabels()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region Private methods

        private string GetItemAnchor(GenericRenderingCell cell)
        {
            return cell.SchemaCell.Anchor;
        }

        #endregion
    }
    #pragma warning restore 1591
}
