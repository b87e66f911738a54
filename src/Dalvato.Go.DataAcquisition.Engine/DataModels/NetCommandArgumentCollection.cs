using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;

namespace Dalvato.Go.DataAcquisition.Engine.DataModels
{
    /// <summary>
    /// The arguments of a network command, each with its bounds as the driver gives them on the
    /// device, and the values set for them.
    /// </summary>
    public class NetCommandArgumentCollection : ICommandArgumentCollection
    {
        private readonly List<SingleCommandArgument> _arguments = new List<SingleCommandArgument>();

        public NetCommandArgumentCollection(Device device, List<WriteArgumentSpecification> specifications)
        {
            foreach (WriteArgumentSpecification specification in specifications ?? new List<WriteArgumentSpecification>())
            {
                _arguments.Add(new SingleCommandArgument(specification, device?.GlobalWorkspace));
            }
        }

        public List<ISingleCommandArgument> ArgumentList => _arguments.Cast<ISingleCommandArgument>().ToList();

        /// <summary>
        /// The values set, by argument id.
        /// </summary>
        internal Dictionary<string, DataValue> Values { get; } = new Dictionary<string, DataValue>();

        /// <summary>
        /// Sets the value of the argument; false when there's no such argument, the value is of
        /// another type or out of the argument's bounds.
        /// </summary>
        public bool SetValue(string argumentId, IWritableDataValue value)
        {
            SingleCommandArgument argument = _arguments.FirstOrDefault(item => item.Id == argumentId);
            DataValue dataValue = value as DataValue;
            if (argument == null || dataValue == null || dataValue.DataValueType != argument.ValueType)
            {
                return false;
            }

            if ((argument.LowLimit is DataValue low && dataValue.IsLessThan(low) == true)
                || (argument.HighLimit is DataValue high && dataValue.IsGreaterThan(high) == true))
            {
                return false;
            }

            Values[argumentId] = dataValue;
            return true;
        }

        private class SingleCommandArgument : ISingleCommandArgument
        {
            private readonly WriteArgumentSpecification _specification;

            public SingleCommandArgument(WriteArgumentSpecification specification, EWorkspace workspace)
            {
                _specification = specification;
                LowLimit = Solve(specification.LowBound, workspace);
                HighLimit = Solve(specification.HighBound, workspace);
            }

            public IWritableDataValue EmptyValue => _specification.GetEmptyDataValue();

            public IReadableDataValue HighLimit { get; }

            public string Id => _specification.Id;

            public IReadableDataValue LowLimit { get; }

            public DataValueType ValueType => _specification.GetEmptyDataValue().DataValueType;

            public TranslatableDescription Description => _specification.Description?.Entry == null ? null : new TranslatableDescription(_specification.Description.Entry, null, default(TypeCodeIndexType));

            private static DataValue Solve(ECondition bound, EWorkspace workspace)
            {
                return bound != null && workspace != null && bound.TrySolve(workspace, out DataValue value) ? value : null;
            }
        }
    }
}
