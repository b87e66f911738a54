using System.Collections.Generic;

namespace Dalvato.Go.Business.Actions
{
    /// <summary>
    /// Holds execution data of type X with a list of event data objects copied from the params
    /// array; ToString shows only the execution data.
    /// </summary>
    public sealed class ActionExecutionContext<X>
    {
        private List<object> _eventData;

        internal ActionExecutionContext(X executionData, params object[] eventData)
        {
            ExecutionData = executionData;
            _eventData = new List<object>(eventData);
        }

        internal List<object> EventData => _eventData ??= new List<object>();

        internal X ExecutionData { get; }

        public override string ToString()
        {
            return ExecutionData.ToString();
        }
    }
}
