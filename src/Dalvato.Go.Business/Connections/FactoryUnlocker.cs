using Dalvato.Go.BusinessObjects.Connections;
using System.Threading;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Business.Connections
{
    /// <summary>
    /// As the name can possibly suggest, this class is used to unified a compatibility and it's connection active resolution (serial/ethernet/etc)
    /// </summary>
    public class FactoryUnlocker
    {
        /// <summary>
        /// Constructor takes in argument a Medium compatibility, the host link returned with actual connection medium, which will then be used as a full Debug / programmation connection
        /// </summary>
        public FactoryUnlocker(MediumCompatibility[] compatibility)
        {
            // Array is kept by reference and not copied.
            Compatibility = compatibility;
            // Event starts unsignalled. Whoever acquires the link sets it so that the waiting
            // thread is released.
            ARE = new AutoResetEvent(false);
        }

        /// <summary>
        /// Used to store whether or not the link has been acquired, blocking the calling thread and unblocking either when the timeout is elapsed or when the method has completed its asynchronous acquisition
        /// </summary>
        public AutoResetEvent ARE { get; private set; }

        /// <summary>
        /// Returns the medium compatibility of the corresponding locker, this has no meaning if the compatibility is not available
        /// </summary>
        public MediumCompatibility[] Compatibility { get; private set; }

        /// <summary>
        /// If null, then no connection has been acquired
        /// </summary>
        public IConnection[] Connections { get; set; }

        /// <summary>
        /// If there is no compatibility list, this falls back to the type name.
        /// </summary>
        public override string ToString()
        {
            return Compatibility == null ? base.ToString() : Compatibility.Listing();
        }
    }
}
