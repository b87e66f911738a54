using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// Classe che gestisce il rendering di un oggetto TextLabel
    /// </summary>
    public class GenericLiteral : GenericItemBase
    {
        #region Internal Methods
        /// <summary>
        /// The method for setting the properties of the Generic Rendering Cell
        /// </summary>
        /// <param name="cell">the generic rendering cell which properties to set</param>
        protected override void SetItemSpecificProperty(GenericRenderingCell cell)
        {
            // Name and DomId both come from the schema cell ID.
            cell.CellType = GenericRenderingCellType.Literal;
            cell.Name = this.GetItemName(cell);
            cell.DomId = this.GetItemId(cell);
        }

        /// <summary>
        /// a method for getting the name of the templateCell
        /// </summary>
        /// <param name="cell">the generic rendering cell which contains the templateCell</param>
        /// <returns>the name parameter</returns>
        protected override string GetItemName(GenericRenderingCell cell)
        {
            return cell.SchemaCell.ID;
        }

        /// <summary>
        /// a method for sending the value to the device
        /// </summary>
        /// <param name="dataFromPost">the data from the POST</param>
        /// <param name="cell">the generic rendering cell</param>
        /// <returns>the string to return (dataFromPost)</returns>
        protected override string GetDataToForward(string dataFromPost, GenericRenderingCell cell)
        {
            // The posted text is forwarded unchanged.
            return dataFromPost;
        }

        /// <summary>
        /// a method to get the id of the data source
        /// </summary>
        /// <param name="cell">the generic rendering cell where we look for the id</param>
        /// <returns>the id of the template cell</returns>
        protected override string GetItemId(GenericRenderingCell cell)
        {
            return cell.SchemaCell.ID;
        }

        #endregion Internal Methods

        protected override void SetLabels()
        {
            // Calling this always throws, as does SetImages below.
            throw new System.Exception("The method or operation is not implemented.");
        }

        protected override void SetImages()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
    }
}
