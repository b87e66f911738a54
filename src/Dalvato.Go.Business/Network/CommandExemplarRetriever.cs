namespace Dalvato.Go.Business.Network
{
    using System.Collections.Generic;
    using Commands;

    /// <summary>
    /// The singleton which contains a generic means to detect and remove duplicate commands
    /// </summary>
    internal sealed class CommandExemplarRetriever : IEqualityComparer<DeviceCommandDescriptor>
    {
        #region Fields

        private static CommandExemplarRetriever instance;

        private static readonly object InstanceSynchronization = new object();

        #endregion

        #region Properties

        /// <summary>
        /// The access to the singleton instance which is initialized on the first call
        /// </summary>
        public static CommandExemplarRetriever Instance
        {
            get
            {
                lock (InstanceSynchronization)
                {
                    // The lock makes sure only one instance is ever created.
                    return instance ?? (instance = new CommandExemplarRetriever());
                }
            }
        }

        #endregion

        #region Contructor

        /// <summary>
        /// It prevents anyone to instatiate it
        /// </summary>
        private CommandExemplarRetriever()
        {
        }

        #endregion

        #region Methods

        public bool Equals(DeviceCommandDescriptor x, DeviceCommandDescriptor y)
        {
            // Two descriptors count as equal when both are null or when their Ids are equal; other
            // fields are ignored.
            return (x == null && y == null) || (x != null && y != null && x.Id.Equals(y.Id));
        }

        public int GetHashCode(DeviceCommandDescriptor obj)
        {
            // Hashes the Id only, to match Equals; a null descriptor throws here.
            return obj.Id.GetHashCode();
        }

        #endregion
    }
}
