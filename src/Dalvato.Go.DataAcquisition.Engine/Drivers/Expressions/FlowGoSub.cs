using System;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    /// <summary>
    /// This class represents the "GOSUB" Flow Operator
    /// </summary> 
    [Serializable]
    [ArchiveType(15453)]
    public class FlowGoSub : FlowItem
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public FlowGoSub()
        {
        }

        /// <summary>
        /// The implementation of the flow operation
        /// </summary>
        /// <returns>true on success, false otherwise</returns>
        protected override bool ManageFlow(EWorkspace workspace)
        {
            FlowComputer flowComputer = workspace.Flow;

            // With no counter there is no return point, so GOSUB fails rather than push a wrong
            // index.
            if (flowComputer == null || flowComputer.CallStack == null || !flowComputer.ProgramCounter.HasValue)
            {
                return false;
            }

            // The pushed return index is the condition after the GOSUB, so execution resumes after
            // the call and does not repeat it.
            flowComputer.CallStack.Push(flowComputer.ProgramCounter.Value + 1);
            return JumpToLabel(workspace);     
        }

        protected override bool PushValueByLabel
        {
            get
            {
                // Unlike the other flow operators, GOSUB keeps its return point on the call stack
                // instead of pushing a value for its label.
                return false;
            }
        }
    }
}
