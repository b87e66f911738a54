/*
 * Handles parameter reading and writing for a device at fixed reading and writing levels.
 * Parameters can be listed by group. Value reads and writes are started by the Start methods, and
 * their results arrive through the ReadingTerminated and WritingTerminated events.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    using System;
    using System.Collections.Generic;

    using Dalvato.Go.Common.DataTypes;

    public interface IParameterOperationHandler
    {
        int OperationID { get; }

        int ReadingLevel { get; }

        int WritingLevel { get; }

        IList<IDaParameter> GetParameters(string parameterGroupFilter);

        IList<string> GetParameterGroups();

        void StartValuesAcquisition(List<uint> parametersToBeRetrieved, bool includeReferenced);

        void StartValuesWriting(IDictionary<uint, IDataValue> dataValues);

        event EventHandler<ParametersReadingEventArgs> ReadingTerminated;
        event EventHandler<ParametersWritingEventArgs> WritingTerminated;
    }
}
