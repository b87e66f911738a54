/*
 * Holds the context that RPN items use while they are solved: the device given to the constructor,
 * a new MemoryMap, an optional FlowComputer and a dictionary of DataValue variables keyed by name.
 * Items exchange intermediate values through this dictionary. RpnVariableBufferGet, for example,
 * fetches its source bytes with GetVariable.
 */
namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    using System.Collections.Generic;

    using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;

    public class EWorkspace
    {

        private FlowComputer flow;
        private MemoryMap memoryMap;
        private Device device;

        public EWorkspace(Device device)
        {
            Device = device;
            MemoryMap = new MemoryMap();
            // Keys use the default string comparer, so variable names are case-sensitive and a
            // null name throws.
            variables = new Dictionary<string, DataValue>();
        }

        private Dictionary<string, DataValue> variables;

        /// <summary>
        /// Doesn't clone nor make a copy of the dataValue to save ram.
        /// </summary>
        /// <param name="variableName"></param>
        /// <param name="dataValue"></param>
        public void SetVariable(string variableName, DataValue dataValue)
        {
            // A new name is added and an existing one is overwritten, so each name maps to at most
            // one value.
            if (!HasVariable(variableName))
            {
                variables.Add(variableName, dataValue);
            }
            else
            {
                variables[variableName] = dataValue;
            }
        }

        public DataValue GetVariable(string variableName)
        {
            // An unknown name yields null rather than an exception, so callers must check the
            // result.
            if (HasVariable(variableName))
            {
                return variables[variableName];
            }
            return null;
        }

        public bool HasVariable(string variableName)
        {
            return variables.ContainsKey(variableName);
        }

        public bool RemoveVariable(string variableName)
        {
            // Returns true only when the name was present before removal, and false for an unknown
            // name.
            if (variables.ContainsKey(variableName))
            {
                bool success = variables.Remove(variableName);
                return true;
            }
            return false;
        }

        public MemoryMap MemoryMap
        {
            get { return memoryMap; }
            // The setter is internal, so only code in this assembly can replace the map the
            // constructor created.
            internal set { memoryMap = value; }
        }

        public Device Device
        {
            get { return device; }
            private set { device = value; }
        }

        public FlowComputer Flow
        {
            get { return flow; }
            set { flow = value; }
        }


    }
}
