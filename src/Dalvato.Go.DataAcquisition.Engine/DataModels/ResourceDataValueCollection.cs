/*
 * Maps resource coordinates to each resource's ResourceDataValue; the sized constructor presets
 * the dictionary's initial capacity.
 */
using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Ids;


namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    public class ResourceDataValueCollection : Dictionary<ResourceCoordinates, ResourceDataValue>
    {
        public ResourceDataValueCollection()
            :
            base()
        {
        }

        public ResourceDataValueCollection(int size)
            :
            base(size)
        {
        }
    }
}
