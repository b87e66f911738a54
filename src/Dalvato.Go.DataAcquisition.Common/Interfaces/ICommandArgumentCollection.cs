/*
 * Holds the arguments of a network command; SetValue assigns a value by argument id and reports
 * success.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    using System.Collections.Generic;

    using Dalvato.Go.DataAcquisition.Common.Interfaces;

    public interface ICommandArgumentCollection
    {
        bool SetValue(string argumentId, IWritableDataValue value);

        List<ISingleCommandArgument> ArgumentList { get; }
    }
}
