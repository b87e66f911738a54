using System;
using System.Collections.Generic;
using Conversion;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    /// <summary>
    /// Represents a Expressions
    /// </summary>
    [Serializable]
    [ArchiveType(15001, typeof(List<ECondition>))]
    [ArchiveType(15010)]
    public class EProgram
    {
        /// <summary>
        /// Initializes the ConditionList
        /// </summary>
        public EProgram()
        {
            // the ConditionList is filled as default
            ConditionList = new List<ECondition>();
        }

        /// <summary>
        /// Runs the Program
        /// </summary>
        /// <returns>the execution result</returns>
        public bool Run(EWorkspace workspace, AllowFieldAccess allowFieldAccess)
        {
            // The lock serialises runs of the same program instance, because the flow state and
            // the parts built below must not interleave.
            lock (_synch)
            {
                // Each run gets a fresh call stack and program counter; the label map comes from
                // FlowMap, which is built once and then reused.
                workspace.Flow = new FlowComputer(FlowMap);

                // used to create memory map structure where all read request are memorized
                MemoryAddressCollection addresses = new MemoryAddressCollection();
                bool result = true;
                int iteration = 0;
                EProgram part = new EProgram();
                // Conditions that are not evaluation points are gathered into a part with their
                // read addresses; at each evaluation point, and at the end, the gathered part is
                // read and solved in one go before the write or flow step runs.
                for (int ip = 0; ip < ConditionList.Count; ip++)
                {
                    iteration++;
                    // Every step, including those reached by jumping back, counts toward the cap,
                    // so a loop made of jumps stops after IterationsSafetyCamp steps (4096 by
                    // default) and the run fails.
                    if (iteration > IterationsSafetyCamp)
                    {
                        EngineLog.AddMessage(EngineLogClass.Error, "015-002-005");
                        result = false;
                        break;
                    }

                    ECondition condition = ConditionList[ip];

                    if (condition.IsEvaluationPoint)
                    {
                        // finish retrieve (or update) a part
                        if (!RunPart(part, workspace, addresses, allowFieldAccess))
                        {
                            result = false;
                            break;
                        }

                        // The next part starts empty, so values gathered before a write or jump
                        // are read again when needed afterwards.
                        addresses = new MemoryAddressCollection();
                        part = new EProgram();

                        // managing other type of conditions
                        if (condition.IsWriteCondition)
                        {
                            // write operations are not allowed
                            if (allowFieldAccess != AllowFieldAccess.Yes)
                            {
                                result = false;
                                break;
                            }

                            if (!RunWrite(condition, workspace))
                            {
                                result = false;
                                break;
                            }
                        }
                        else if (condition.IsFlowCondition)
                        {
                            FlowComputer flow = workspace.Flow;

                            // The call stack depth is checked against the iteration cap;
                            // CallStackSafetyCap is not used here.
                            if (workspace.Flow.CallStack.Count > IterationsSafetyCamp)
                            {
                                EngineLog.AddMessage(EngineLogClass.Error, "015-002-008");
                                result = false;
                                break;
                            }

                            // The condition's flow operator reads and changes the counter; GOSUB
                            // pushes counter + 1 as its return index.
                            flow.ProgramCounter = ip;
                            bool? flowResult = condition.Solve(workspace);

                            if (!flowResult.HasValue)
                            {
                                result = false;
                                break;
                            }

                            // A cleared counter ends the program normally, without running the
                            // part still being gathered, since the loop breaks with result still
                            // true.
                            if(!flow.ProgramCounter.HasValue)
                            {
                                break;
                            }

                            // Minus one offsets the loop's ip++, so the next condition run is the
                            // one at the target index.
                            ip = flow.ProgramCounter.Value - 1;
                        }
                    }
                    else
                    {
                        part.ConditionList.Add(condition);
                        condition.AddAddresses(addresses);
                    }
                }

                // The last pending part runs only when nothing failed before.
                if (result == true)
                {
                    result &= RunPart(part, workspace, addresses, allowFieldAccess);
                }

                return result;
            }
        }

        /// <summary>
        /// Add all needed DataValue as MemoryAddresses into a MemoryAddressesCollection
        /// </summary>
        /// <param name="addresses">the MemoryAddressesCollection where to put the DataValues as MemoryAddress</param>
        /// <returns>true on success false otherwhise</returns>
        public bool AddAddresses(MemoryAddressCollection addresses)
        {
            if (this.ConditionList != null)
            {
                foreach (ECondition condition in ConditionList)
                {
                    // A program containing a write cannot have its addresses collected, and it
                    // stops at the first write found; addresses from earlier conditions stay in
                    // the collection.
                    if (condition.IsWriteCondition)
                    {
                        return false;
                    }

                    condition.AddAddresses(addresses);
                }
            }

            return true;
        }

        /// <summary>
        /// Get all variable ids used by the Program
        /// </summary>
        /// <param name="variableIds">a list where all variable ids are added</param>
        public void AddInputVariableIds(List<string> variableIds)
        {
            List<string> outputVariables = new List<string>();

            foreach (ECondition condition in ConditionList)
            {
                foreach (string variableId in condition.GetInputVariableIds())
                {
                    System.Diagnostics.Debug.Assert(variableId != null);

                    // An input is counted only if no earlier condition produced it, so values
                    // computed inside the program are not asked for from outside. Order matters: a
                    // variable written before it is read is left out.
                    if (!outputVariables.Contains(variableId) && !variableIds.Contains(variableId))
                    {
                        variableIds.Add(variableId);
                    }
                }

                foreach (string variableId in condition.GetOutputVariableIds())
                {
                    if (!outputVariables.Contains(variableId))
                    {
                        outputVariables.Add(variableId);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a list of Output Variable IDs
        /// </summary>
        /// <returns>the output variable ids</returns>
        public List<string> GetOutputVariableIds()
        {
            List<string> outputVariableIds = new List<string>();

            foreach (ECondition condition in ConditionList)
            {
                foreach (string variableId in condition.GetOutputVariableIds())
                {
                    if (!outputVariableIds.Contains(variableId))
                    {
                        outputVariableIds.Add(variableId);
                    }
                }
            }

            return outputVariableIds;
        }

        /// <summary>
        /// The condition list
        /// </summary>
        [ArchiveProperty(CONDITION_LIST_PID)]
        public List<ECondition> ConditionList { get; set; }

        /// <summary>
        /// Set number of iterations of the body of external program
        /// </summary>
        [ArchiveProperty(ITERATIONS_SAFETY_CAP_PID)]
        public int IterationsSafetyCamp
        {
            get
            {
                // When the value is unset, reading it stores the default of 4096, so an instance
                // that has been read then keeps that value.
                if (!_iterationsSafetyCap.HasValue)
                {
                    _iterationsSafetyCap = DEFAULT_ITERATIONS_SAFETY_CAP;
                }

                return _iterationsSafetyCap.Value;
            }
            set
            {
                _iterationsSafetyCap = value;
            }
        }

        /// <summary>
        /// Set the safety cap for the call stack.
        /// </summary>
        [ArchiveProperty(CALL_STACK_SAFETY_CAP_PID)]
        public int CallStackSafetyCap
        {
            get
            {
                if (!_callStackSafetyCap.HasValue)
                {
                    _callStackSafetyCap = DEFAULT_CALL_STACK_SAFETY_CAP;
                }

                return _callStackSafetyCap.Value;
            }
            set
            {
                _callStackSafetyCap = value;
            }
        }

        /// <summary>
        /// Run a part of packages were read and or write accesses are present
        /// </summary>
        /// <param name="part">the external program containing the subset of packages to be solution</param>
        /// <param name="workspace">the workspace</param>
        /// <param name="addresses">the addresses collection to be filled with read acccesses</param>
        /// <returns>true or false</returns>
        private static bool RunPart(EProgram part, EWorkspace workspace, MemoryAddressCollection addresses, AllowFieldAccess allowFieldAccess)
        {
            // An empty part succeeds at once without touching the device.
            if (part.ConditionList.Count != 0)
            {
                // managing addresses
                if (allowFieldAccess == AllowFieldAccess.Yes)
                {
                    // Without field access the read step is skipped and the conditions are solved
                    // against the memory map the workspace already has.
                    if (addresses.Count > 0)
                    {
                        if (workspace.Device == null || workspace.Device.ParentNetworkInterface == null)
                        {
                            return false;
                        }

                        // The whole part's addresses are built into one memory map, so its reads
                        // go to the device together, before any condition is solved.
                        MemoryMapBuilder mmManager = new MemoryMapBuilder(0, workspace.Device);

                        MemoryMap memoryMap;
                        if (!mmManager.GetMemoryMap(addresses, out memoryMap))
                        {
                            return false;
                        }

                        workspace.MemoryMap = memoryMap;
                    }
                }

                if (!RunPart(part, workspace))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Run a part of packages were only solution are performed
        /// </summary>
        /// <param name="part">the external program containing the subset of packages</param>
        /// <param name="workspace">the workspace</param>
        /// <returns>true or false</returns>
        private static bool RunPart(EProgram part, EWorkspace workspace)
        {
            foreach (ECondition condition in part.ConditionList)
            {
                bool? result = condition.Solve(workspace);
                // Only null means failure; a false result still lets the part go on.
                if (result == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Run a condition representing a write access
        /// </summary>
        /// <param name="condition">the condition to solution</param>
        /// <param name="workspace">the workspace</param>
        /// <returns>true or false</returns>
        private static bool RunWrite(ECondition condition, EWorkspace workspace)
        {
            DataValue variable = workspace.GetVariable(EmbeddedStringTable.ReadString(13879));
            if (variable == null)
            {
                return false;
            }

            RpnItemList expression = condition.Expression;
            AccessCoordinates accessCoordinates = null;
            // A write condition must be a single write access operator; any other shape fails
            // without writing.
            if (expression.Count == 1)
            {
                RpnOperatorAccessCoordinates aCord = expression[0] as RpnOperatorAccessCoordinates;
                if (aCord != null && aCord.IsWriteOperation == true)
                {
                    accessCoordinates = aCord.AccessCoordinates;
                }
            }

            if (accessCoordinates == null)
            {
                return false;
            }

            WriteAccessValidator mmgr = new WriteAccessValidator(0, workspace.Device);
            return mmgr.Write(accessCoordinates, variable);
        }

        /// <summary>
        /// Compute the label hash map from flow conditions
        /// </summary>
        private Dictionary<string, int> FlowMap
        {
            get
            {
                // The map is cached on first use and never rebuilt, so changing ConditionList
                // afterwards leaves stale indexes.
                if (this._flowMap == null)
                {
                    _flowMap = new Dictionary<string, int>();

                    // The index counts every condition, not only labelled ones, so a label maps
                    // straight to a position in ConditionList that can be used as the program
                    // counter.
                    int index = 0;
                    foreach (ECondition condition in ConditionList)
                    {
                        if (condition.Labels != null)
                        {
                            foreach (string label in condition.Labels)
                            {
                                // For a null or repeated label an error is logged and the first
                                // index is kept; the map is built anyway.
                                if (label == null || _flowMap.ContainsKey(label))
                                {
                                    EngineLog.AddMessage(EngineLogClass.Error, "015-002-012");

                                    if (label != null)
                                    {
                                        EngineLog.AddMessage(EngineLogClass.Error, label);
                                    }
                                }
                                else
                                {
                                    _flowMap.Add(label, index);
                                }
                            }
                        }

                        index++;
                    }
                }

                return _flowMap;
            }
        }

        /// <summary>
        /// The iterations safety cap
        /// </summary>
        private int? _iterationsSafetyCap = null;

        /// <summary>
        /// The call stack safety cap
        /// </summary>
        private int? _callStackSafetyCap = null;

        /// <summary>
        /// Mapping between labels and condition indexes
        /// </summary>
        private Dictionary<string, int> _flowMap = null;

        /// <summary>
        /// Object lock
        /// </summary>
        private object _synch = new object();

        /// <summary>
        /// Default iterations safety cap
        /// </summary>
        private const int DEFAULT_ITERATIONS_SAFETY_CAP = 4096;

        /// <summary>
        /// Default callstack safety cap
        /// </summary>
        private const int DEFAULT_CALL_STACK_SAFETY_CAP = 64;

        /// <summary>
        /// Condition list Id
        /// </summary>
        private const uint CONDITION_LIST_PID = 1;

        /// <summary>
        /// Iterations safety cap
        /// </summary>
        private const uint ITERATIONS_SAFETY_CAP_PID = 2;

        /// <summary>
        /// Callstack safety cap
        /// </summary>
        private const uint CALL_STACK_SAFETY_CAP_PID = 3;
    }
}
