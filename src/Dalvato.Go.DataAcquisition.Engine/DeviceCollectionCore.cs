/*
 * Generic uint-keyed dictionary of Device subtypes, shared by the concrete device collections.
 */
namespace Dalvato.Go.DataAcquisition.Engine
{
    #region Namespaces

    using System.Collections.Generic;
    using System.Linq;
    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Common.Interfaces;

    #endregion Namespaces

    public class DeviceCollectionCore<T> : SerializableDictionary<uint, T> where T : Device
    {
        public DeviceCollectionCore()
        {
        }

        /// <summary>
        /// Builds a new list from Values and casts each device to IDaDevice; an empty dictionary
        /// yields an empty list.
        /// </summary>
        internal IList<IDaDevice> ToDaDevices()
        {
            return Values.ToList().ConvertAll<IDaDevice>(device => (IDaDevice)device);
        }
    }
}
