namespace Dalvato.Go.DataAcquisition.Engine.Operations
{	
	/// <summary>
	/// Base class for "high level" operation handlers. These are directly exposed as IOperation inside ICommands
	/// </summary>
	public abstract class OperationHandler
	{
		#region Private members

		/// <summary>
		/// ID of operation
		/// </summary>
		private int operationID;

		/// <summary>
		/// Reference to my parent device
		/// </summary>
		private Device parentDevice;

		#endregion

		#region Construction

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="operationID">ID of operation</param>
		/// <param name="parentDevice">Reference to my parent device</param>
		public OperationHandler(int operationID, Device parentDevice)
		{
			// Both values are fixed at construction; the class exposes no setters.
			this.operationID = operationID;
			this.parentDevice = parentDevice;
		}
		
		#endregion

	    #region Properties

        /// <summary>
        /// Gets the operation ID.
        /// </summary>
        /// <value>
        /// The operation ID.
        /// </value>
        public int OperationID
        {
            get { return operationID; }
        }

	    #endregion

        #region Private support properties

        /// <summary>
        /// Gets the parent device.
        /// </summary>
        /// <value>
        /// The parent device.
        /// </value>
	    internal Device ParentDevice
	    {
	        // Used by derived handlers to check write safety and send requests on the device.
	        get { return parentDevice; }
	    }
        #endregion
	}
}
