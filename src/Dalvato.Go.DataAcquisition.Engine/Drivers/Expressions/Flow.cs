/*
 * Defines the RPN items that steer a labelled instruction program held in the workspace's Flow
 * state, plus two items that build a numeric value from memory and delete a variable. A flow
 * item's Solve first lets its subclass change Flow.ProgramCounter: a FlowMap lookup for a jump, a
 * test of the LAST_VALUE variable for a conditional jump, a CallStack pop for a return, or null to
 * stop. It then pushes one value onto the RPN stack: the variable named by Label, or the last
 * value with a fallback of zero. RpnOperatorCreateValue reads each configured access coordinate
 * from the memory map and merges the resulting bit fields into one numeric value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Dalvato.Go.DataAcquisition.Engine.Binarization;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    [XmlInclude(typeof(FlowReturn))]
    [XmlInclude(typeof(FlowTerminate))]
    [XmlInclude(typeof(FlowGoSub))]
    [XmlInclude(typeof(FlowJump))]
    [XmlInclude(typeof(FlowJumpFalse))]
    [Serializable]
    [ArchiveType(15450U)]
    public abstract class FlowItem : RpnItem
    {
        #region -- Rpn Item --

        /// <summary>
        /// Returns false without pushing anything when the workspace is null or the flow change
        /// fails. The flow change runs before the push, so if the push later fails because a
        /// labelled variable is missing, the program counter has already moved.
        /// </summary>
        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            if (workspace == null)
                return false;

            if (!ManageFlow(workspace))
                return false;

            return ReturnAndPushValue(stack, workspace, PushValueByLabel);
        }

        #endregion

        #region -- Getter / Setter --

        /// <summary>
        /// The whole text becomes the label as given, with no bracket stripping or validation, so
        /// the method always reports success.
        /// </summary>
        public override bool ConfigureFromString(string test)
        {
            Label = test;

            return true;
        }

        /// <summary>
        /// Archive property id for Label.
        /// </summary>
        private const uint LABEL_PID = 1U;
        [ArchiveProperty(LABEL_PID)]
        public string Label { get; set; }

        #endregion

        #region -- Abstract / Virtual --

        protected abstract bool ManageFlow(EWorkspace workspace);
        protected abstract bool PushValueByLabel { get; }

        #endregion

        #region -- Protected --

        /// <summary>
        /// Succeeds only when Label is a key of FlowMap; otherwise the counter is left untouched
        /// and the caller fails. For example, with FlowMap {"LOOP": 3} and Label "LOOP",
        /// ProgramCounter becomes 3.
        /// </summary>
        protected bool JumpToLabel(EWorkspace workspace)
        {
            var flow = workspace.Flow;

            if (this.Label != null && flow != null && flow.FlowMap != null && flow.FlowMap.ContainsKey(this.Label))
            {
                // get the instruction position with the given Label
                var newProgramCounter = flow.FlowMap[this.Label];
                flow.ProgramCounter = newProgramCounter;

                return true;
            }

            return false;
        }

        /// <summary>
        /// With getByLabel set and a non-null Label, a missing variable is a failure. If Label is
        /// null, the method falls back to reading LAST_VALUE. A missing last value, or a null
        /// workspace, is replaced by a numeric zero, so only the labelled case can return false.
        /// </summary>
        protected bool ReturnAndPushValue(RpnItemStack stack, EWorkspace workspace, bool getByLabel)
        {
            DataModels.DataValue variable = null;

            if (getByLabel && this.Label != null && workspace != null)
            {
                variable = workspace.GetVariable(this.Label);

                if (variable == null)
                    return false;
            }
            else if (workspace != null)
            {
                variable = workspace.GetVariable(RpnConsts.LAST_VALUE_VARIABLE);
            }

            if (variable == null)
            {
                // Fallback result, built the same way as the other numeric results in these files
                // and set to zero.
                var value = new DataModels.NumericDataValue(true, 0, DataModels.NumericDataValueBinarySize.Default);
                value.SetValue(decimal.Zero);
                variable = value;
            }

            var rpnValue = new RpnValue(variable);
            stack.Push(rpnValue);
            return true;
        }

        #endregion
    }

    /// <summary>
    /// Class used to manage unconditional jump
    /// </summary>
    [Serializable]
    [ArchiveType(15451U)]
    public class FlowJump : FlowItem
    {
        #region -- Rpn Item --

        /// <summary>
        /// Unconditional jump; the last value is passed through onto the stack.
        /// </summary>
        protected override bool ManageFlow(EWorkspace workspace)
        {
            return JumpToLabel(workspace);
        }

        #endregion

        protected override bool PushValueByLabel { get { return false; } }
    }

    /// <summary>
    /// Class used to manage conditional jump
    /// </summary>
    [Serializable]
    [ArchiveType(15452U)]
    public class FlowJumpFalse : FlowItem
    {
        #region -- Rpn Item --

        /// <summary>
        /// The workspace is not checked for null here because Solve returns early when it is null.
        /// A missing variable, or one with no boolean reading (AsBoolean null), fails the item.
        /// False jumps to the label; true advances by one instruction.
        /// </summary>
        protected override bool ManageFlow(EWorkspace workspace)
        {
            var variable = workspace.GetVariable(RpnConsts.LAST_VALUE_VARIABLE);

            if (variable == null)
                return false;

            var value = variable.AsBoolean;
            if (value == null)
                return false;

            if (value == false)
                return JumpToLabel(workspace);

            //continue the flow
            if (workspace.Flow != null && workspace.Flow.ProgramCounter != null)
            {
                // Only the true case advances the counter here; the jump sets it directly. For
                // example, a counter of 5 with a true condition becomes 6.
                workspace.Flow.ProgramCounter = workspace.Flow.ProgramCounter + 1;
                return true;
            }

            return false;
        }

        #endregion

        protected override bool PushValueByLabel { get { return false; } }
    }

    /// <summary>
    /// Class used to manage return (GOSUB ... RETURN)
    /// </summary>
    [Serializable]
    [ArchiveType(15454U)]
    public class FlowReturn : FlowItem
    {
        #region -- Rpn Item --

        /// <summary>
        /// Fails only when Flow or its CallStack is null. An empty call stack sets the counter to
        /// null, which ends the program. Otherwise the popped entry is the saved position to resume
        /// at.
        /// </summary>
        protected override bool ManageFlow(EWorkspace workspace)
        {
            var flow = workspace.Flow;

            if (flow != null && flow.CallStack != null)
            {
                var stack = flow.CallStack;
                if (stack.Count == 0)
                    flow.ProgramCounter = null; //stop
                else
                {
                    var position = stack.Pop();  //this is the next instruction
                    flow.ProgramCounter = position;
                }

                return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// A return pushes the variable named by Label, so a missing variable makes Solve fail
        /// after the counter has already been restored.
        /// </summary>
        protected override bool PushValueByLabel { get { return true; } }
    }

    [Serializable]
    [ArchiveType(15455U)]
    public class FlowTerminate : FlowItem
    {
        #region -- Rpn Item --

        /// <summary>
        /// Stops the program by clearing the counter; it fails only when there is no Flow state.
        /// </summary>
        protected override bool ManageFlow(EWorkspace workspace)
        {
            var flow = workspace.Flow;

            if (flow != null)
            {
                flow.ProgramCounter = null;
                return true;
            }

            return false;
        }

        #endregion

        protected override bool PushValueByLabel { get { return true; } }
    }

    /// <summary>
    /// Accepts no text configuration; its coordinates are supplied through ListOfAccessCoordinates.
    /// </summary>
    [Serializable]
    [ArchiveType(15501U, typeof(List<RpnOperatorAccessCoordinates>))]
    [ArchiveType(15251U)]
    public class RpnOperatorCreateValue : RpnOperator, IAddressAdder
    {
        private const uint LIST_OF_ACCESS_COORDINATES_PID = 1U;
        #region -- Rpn Item --

        /// <summary>
        /// Each coordinate's extracted bytes are wrapped as a bit field starting at bit 0 and
        /// BitCount bits long, then the fields are merged in list order. A null entry, or an entry
        /// without AccessCoordinates, is logged and fails the item. A failed extraction also fails
        /// it, and in either case nothing is pushed.
        /// </summary>
        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            var accessValues = new List<Common.BitField>();
            if (ListOfAccessCoordinates == null)
                return false;

            foreach (var ac in ListOfAccessCoordinates)
            {
                if (null != ac && null != ac.AccessCoordinates)
                {
                    var access = ac.AccessCoordinates;
                    var val = access.ExtractValue(workspace.MemoryMap);
                    if (val == null)
                        return false;

                    var bit = access.BitCount;

                    var v = new Common.BitField(val, 0, bit);
                    accessValues.Add(v);
                }
                else
                {
                    Common.EngineLog.AddMessage(Common.EngineLogClass.Driver, new[] { this.GetType().Name });
                    return false;
                }
            }


            //merge all bit fields
            var resValue = Common.BitConversions.MergeBitFields(accessValues);

            // The merged bytes become the raw storage of the result rather than being converted
            // through SetValue.
            var value = new DataModels.NumericDataValue(true, 0, DataModels.NumericDataValueBinarySize.Default)
            {
                RawBytes = resValue.Data
            };

            var rpnValue = new RpnValue(value);
            stack.Push(rpnValue);
            return true;
        }

        public override bool ConfigureFromString(string test)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region -- Getter / Setter --

        [ArchiveProperty(LIST_OF_ACCESS_COORDINATES_PID)]
        public List<RpnOperatorAccessCoordinates> ListOfAccessCoordinates { get; set; }

        #endregion

        /// <summary>
        /// Gathers the memory addresses of every configured coordinate into the shared collection;
        /// the values are later extracted from workspace.MemoryMap in Solve.
        /// </summary>
        public void AddAddresses(Drivers.MemoryAddresses.MemoryAddressCollection addresses)
        {
            //get the item addresses to read
            if (ListOfAccessCoordinates != null)
                foreach (var item in ListOfAccessCoordinates)
                {
                    item.AddAddresses(addresses);
                }
        }
    }

    [Serializable]
    [ArchiveType(15406U)]
    public class RpnVariableRemove : RpnVariableSingleLabel
    {
        #region -- Rpn Item --

        /// <summary>
        /// Always succeeds. It pushes true when the variable was removed and false otherwise, for
        /// example when no such variable exists.
        /// </summary>
        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            DataModels.DataValue rpnValue = null;

            if (workspace.RemoveVariable(this.VariableId))
            {
                rpnValue = GetNewBooleanValue(true);
            }
            else
            {
                rpnValue = GetNewBooleanValue(false);
            }

            var value = new RpnValue(rpnValue);
            stack.Push(value);

            return true;
        }

        #endregion
    }
}
