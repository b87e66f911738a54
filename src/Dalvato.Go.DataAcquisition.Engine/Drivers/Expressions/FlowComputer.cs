using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    /// <summary>
    /// Represent a way to handle flow
    /// </summary>
    public class FlowComputer
    {
        public FlowComputer(Dictionary<string, int> flowMap) 
        {
            FlowMap = flowMap;
            // A new FlowComputer starts with an empty call stack and no program counter; jumps
            // take their targets from FlowMap.
            CallStack = new Stack<int>();
        }

        /// <summary>
        /// The flow map
        /// </summary>
        public Dictionary<string, int> FlowMap { get; private set; }

        /// <summary>
        /// The call stack
        /// </summary>
        public Stack<int> CallStack { get; set; }

        /// <summary>
        /// The sequential program counter
        /// </summary>
        public int? ProgramCounter { get; set; }
    }
}
