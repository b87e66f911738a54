/*
 * Plain list of resource data values with only a parameterless constructor.
 */
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    public class ResourceDataValueList : List<ResourceDataValue>
    {
        public ResourceDataValueList()
            :
            base()
        {
        }
    }
}
