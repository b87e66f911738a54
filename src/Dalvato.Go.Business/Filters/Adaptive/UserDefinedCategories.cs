/*
 * Keeps user-assigned category names keyed by device coordinates and by resource coordinates, and
 * can copy both maps into a separate instance.
 */
using System.Collections.Generic;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.Interfaces;

namespace Dalvato.Go.Business.Filters.Adaptive
{
    public sealed class UserDefinedCategories : IDeepCloneable<UserDefinedCategories>
    {
        internal Dictionary<DeviceCoordinates, string> DeviceCategories { get; private set; }
        internal Dictionary<ResourceCoordinates, string> ResourceCategories { get; private set; }

        internal UserDefinedCategories()
        {
            DeviceCategories = new Dictionary<DeviceCoordinates, string>();
            ResourceCategories = new Dictionary<ResourceCoordinates, string>();
        }

        public UserDefinedCategories DeepClone()
        {
            // The clone gets its own dictionaries, so adding or removing entries on it leaves this
            // instance's maps unchanged; Add cannot hit a duplicate key because each source key is
            // unique.
            UserDefinedCategories clone = new UserDefinedCategories();

            foreach (var keyValuePair in DeviceCategories)
                clone.DeviceCategories.Add(keyValuePair.Key, keyValuePair.Value);
            foreach (var keyValuePair in ResourceCategories)
                clone.ResourceCategories.Add(keyValuePair.Key, keyValuePair.Value);

            return clone;
        }
    }
}
