namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    using System;

    /// <summary>
    /// Definition of the data structure to be passed in an event concerning a value that has changed;
    /// the latter is represented by the original object with the readable view on its internals, because
    /// the event is also intended for blackboard exported objects that should not expose any of
    /// their modifiers.
    /// </summary>
    public class DataValueChangedEventArgs : EventArgs
    {
        #region Fields

        protected IReadableDataValue _iReadableDataValue;

        #endregion

        #region Constructors and Destructors

        public DataValueChangedEventArgs(IReadableDataValue iReadableDataValue)
        {
            this.IReadableDataValue = iReadableDataValue;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter is protected, so handlers see only the readable view and cannot swap the
        /// value; derived args can.
        /// </summary>
        public IReadableDataValue IReadableDataValue
        {
            get
            {
                return _iReadableDataValue;
            }

            protected set
            {
                _iReadableDataValue = value;
            }
        }

        #endregion
    }
}
