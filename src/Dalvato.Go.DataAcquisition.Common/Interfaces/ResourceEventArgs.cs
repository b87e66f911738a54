using System;

namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    /// <summary>
    /// Event data for a read or write on a single resource.
    /// </summary>
    public class ResourceEventArgs : EventArgs
    {
        protected IDaResource _resource;

        /// <summary>
        /// Initialize the event arguments for a read or write operation.
        /// </summary>
        /// <param name="resource">The resource.</param>
        public ResourceEventArgs(IDaResource resource)
        {
            Resource = resource;
        }

        /// <summary>
        /// The resource.
        /// </summary>
        public IDaResource Resource
        {
            get
            {
                return _resource;
            }

            // Unlike the other event argument types, the setter is public, so any handler can
            // replace the resource other handlers will see.
            set
            {
                _resource = value;
            }
        }
    }
}
