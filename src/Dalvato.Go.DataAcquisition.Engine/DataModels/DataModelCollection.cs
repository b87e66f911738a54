namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    using System.Collections.Generic;

    /// <summary>
    /// The data models (resources, parameters or network commands) of a device, by id.
    /// </summary>
    public class DataModelCollection : Dictionary<uint, IdCoreModel>
    {
        public DataModelCollection()
        {
        }

        public DataModelCollection(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// The models whose visibility shares a flag with the given one (All takes them all).
        /// </summary>
        public DataModelList ToList(UserVisibility visibility)
        {
            var list = new DataModelList();
            foreach (IdCoreModel model in Values)
            {
                if ((model.UserVisibility & visibility) != UserVisibility.None)
                {
                    list.Add(model);
                }
            }

            return list;
        }
    }
}
