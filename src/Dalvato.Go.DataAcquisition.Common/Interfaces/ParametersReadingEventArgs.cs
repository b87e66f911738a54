/*
 * Event arguments for a finished parameter read, carrying the operation identifier, the values
 * read keyed by unsigned index, and the indexes that failed; all three are set only through the
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    public class ParametersReadingEventArgs : EventArgs
    {
        private int _opId;
        private IDictionary<uint, IDataValue> _retrievedParametersValues;
        private IList<uint> _errorsIndexes;

        public ParametersReadingEventArgs(int opId, IDictionary<uint, IDataValue> retrievedParametersValues, IList<uint> errorsIndexes)
            : base()
        {
            // Both collections are stored by reference, so later changes made through the caller's
            // references show through the properties, and a null argument stays null.
            _errorsIndexes = errorsIndexes;
            _retrievedParametersValues = retrievedParametersValues;
            _opId = opId;
        }

        public int OpId
        {
            get
            {
                return _opId;
            }
        }
        public IDictionary<uint, IDataValue> RetrievedParametersValues
        {
            get
            {
                return _retrievedParametersValues;
            }
        }

        public IList<uint> ErrorsIndexes
        {
            get
            {
                return _errorsIndexes;
            }
        }
    }
}
