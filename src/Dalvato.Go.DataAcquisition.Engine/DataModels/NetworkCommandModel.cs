using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Operations;
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    /// <summary>
    /// Implementation of INetworkCommand intended to be used only during the device creation.
    /// It encapsulate all data that must be passed to the engine to create a new network command
    /// </summary>
    public class NetworkCommandModel : IdCoreModel, IDaNetworkCommand, ITranslatable
    {
        #region Enums, Structures, Constants
        #endregion

        #region Events
        #endregion

        #region Private fields
        /// <summary>
        /// Readonly: a command keeps the specification it was created from. The two write lists
        /// stay null until something assigns them through the internal setters.
        /// </summary>
        private readonly NetCommandSpecification _parentSpecification;
        private List<WriteSpecification> _writeSpecifications;
        private List<WriteArgumentSpecification> _writeArgumentSpecification;
        #region Canary fields
        #endregion
        #endregion

        #region Constructors/Dispose
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="device"></param>
        /// <param name="parentSpecification"></param>
        public NetworkCommandModel(Device device, NetCommandSpecification parentSpecification)
            : base(device)
        {
            this._parentSpecification = parentSpecification;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Retrieves an operation handler associated with the network command specified by the opId parameter
        /// </summary>
        /// <param name="opId">Id of the operation to retrieve</param>
        /// <returns>Operation handler associated to the specified operation id</returns>
        public INetCommandOperationHandler GetNetworkCommandOperationHandler(int opId)
        {
            // A new handler is built on every call, bound to this command, the given operation id
            // and the parent device.
            return new NetCommandOperationHandler(this, opId, this.ParentDevice);
        }

        /// <summary>
        /// Retrieve the collection of arguments associated to a network command
        /// </summary>
        public ICommandArgumentCollection GetCommandArgumentCollection()
        {
            // The collection is built from whatever WriteArgumentSpecifications holds at call
            // time, which is null until it is assigned.
            return new NetCommandArgumentCollection(this.ParentDevice, this.WriteArgumentSpecifications);
        }
        #endregion

        #region Properties
        #region Public properties

        public bool IsExtended
        {
            // A command is extended only when it has at least one write argument. A null list and
            // an empty list both count as not extended.
            get { return this.WriteArgumentSpecifications == null ? false : this.WriteArgumentSpecifications.Count == 0 ? false : true; }
        }

        #endregion

        #region Internal properties

        internal NetCommandSpecification CommandSpecification
        {
            get { return this._parentSpecification; }
        }

        internal List<WriteSpecification> WriteSpecifications
        {
            get { return this._writeSpecifications; }
            set { this._writeSpecifications = value; }
        }

        internal List<WriteArgumentSpecification> WriteArgumentSpecifications
        {
            get { return this._writeArgumentSpecification; }
            set { this._writeArgumentSpecification = value; }
        }

        #endregion
        #endregion
    }
}
