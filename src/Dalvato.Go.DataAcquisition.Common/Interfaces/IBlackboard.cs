namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    using System;
    using System.Collections.Generic;

    using Dalvato.Go.BusinessObjects.Ids;

    /// <summary>
    /// Stores heterogeneous data splitted in shelves (namespaces)
    /// Useful for sharing snapshots of standard data in a known fashion
    /// Data is exported as String type, no image of the original format is stored
    /// </summary>
    public interface IBlackboard
    {
        IResourceDataValue GetResourceValue(ResourceCoordinates coordinates);
        Dictionary<ResourceCoordinates, IResourceDataValue> GetResourceValues();
        bool SetResourceValue<T>(ResourceCoordinates coordinates, T value);

        /// <summary>
        /// Save returns the byte image that Load takes back. Load's bool reports whether that image
        /// was accepted.
        /// </summary>
        byte[] Save();

        bool Load(byte[] savedData);
    }
}
