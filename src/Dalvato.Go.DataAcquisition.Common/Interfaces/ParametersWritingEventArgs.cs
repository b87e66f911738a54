/*
 * Event arguments for a finished parameter write: the operation identifier and, for each unsigned
 * index, a boolean status for that write, both set only through the constructor.
 */
using System;
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    public class ParametersWritingEventArgs : EventArgs
    {
        private IDictionary<uint, bool> _writingOperationsStatus;
        private int _opId;

        public ParametersWritingEventArgs(int opId, IDictionary<uint, bool> writingOperationsStatus)
            : base()
        {
            // The dictionary reference is kept as given, so a null argument yields a null
            // WritingOperationsStatus.
            _writingOperationsStatus = writingOperationsStatus;
            _opId = opId;
        }

        public IDictionary<uint, Boolean> WritingOperationsStatus
        {
            get
            {
                return _writingOperationsStatus;
            }
        }

        public int OpId
        {
            get
            {
                return _opId;
            }
        }
    }
}
