/*
 * Event arguments reporting the outcome of a network command: an operation identifier and an error
 * flag, both fixed at construction and exposed read-only.
 */
using System;

namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    public class NetworkCommandExecutionEventArgs : EventArgs
    {
        private int _opId;
        private bool _hasErrors;

        public NetworkCommandExecutionEventArgs(int opId, bool hasErrors) : base()
        {
            _opId = opId;
            _hasErrors = hasErrors;
        }

        public int OperationId
        {
            get
            {
                return _opId;
            }
        }

        public bool HasErrors
        {
            get
            {
                return _hasErrors;
            }
        }
    }
}
