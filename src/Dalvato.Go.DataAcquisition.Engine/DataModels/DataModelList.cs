namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    /// <summary>
    /// A list of data models
    /// </summary>
    public class DataModelList : System.Collections.Generic.List<IdCoreModel>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DataModelList()  { }
    }
}
