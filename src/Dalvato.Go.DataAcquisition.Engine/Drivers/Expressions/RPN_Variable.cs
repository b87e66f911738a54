/*
 * Expression items that read or change named variables in an EWorkspace while an RPN stack is
 * being solved. Each item carries a variable id, set from configuration text by the single-label
 * base. The exists item pushes a boolean telling whether the workspace holds that id. The set item
 * moves the top stack value into the workspace under that id.
 */
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using System;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    [Serializable]
    [XmlInclude(typeof(RpnVariableBufferGet))]
    [ArchiveType(15400u)]
    [XmlInclude(typeof(RpnVariableSingleLabel))]
    public abstract class RpnVariable : RpnItem
    {
        protected RpnVariable()
        {

        }

        private string _variableId;

        private const uint VARIABLE_ID_PID = 1u;

        [ArchiveProperty(1)]
        public string VariableId
        {
            get { return _variableId; }
            set { _variableId = value; }
        }

    }


    [Serializable]
    [ArchiveType(15403u)]
    [XmlInclude(typeof(RpnVariableGet))]
    [XmlInclude(typeof(RpnVariableRemove))]
    [XmlInclude(typeof(RpnVariableExists))]
    [XmlInclude(typeof(RpnVariableSet))]
    public abstract class RpnVariableSingleLabel : RpnVariable
    {
        protected RpnVariableSingleLabel()
            : base()
        { }

        /// <summary>
        /// The entire text becomes the variable id with no checks, so configuration reports success
        /// for any input, empty text included.
        /// </summary>
        public override bool ConfigureFromString(string test)
        {
            VariableId = test;
            return true;
        }
    }

    [Serializable]
    [ArchiveType(15405u)]
    public class RpnVariableExists : RpnVariableSingleLabel
    {
        public RpnVariableExists()
            : base()
        {
        }

        /// <summary>
        /// Nothing is popped; exactly one boolean value is pushed, true only when the workspace has
        /// VariableId.
        /// </summary>
        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            DataValue result = null;
            if (workspace.HasVariable(VariableId))
            {
                result = GetNewBooleanValue(true);
            }
            else
            {
                result = GetNewBooleanValue(false);
            }
            RpnValue ret = new RpnValue(result);
            stack.Push(ret);
            return true;
        }
    }

    [Serializable]
    [ArchiveType(15402u)]
    public class RpnVariableSet : RpnVariableSingleLabel
    {
        public RpnVariableSet()
            : base()
        {
        }

        /// <summary>
        /// A null pop returns false before the workspace is touched. Otherwise the value is stored
        /// and pushed back, leaving the stack height unchanged: stack [5] with id x gives x = 5 and
        /// stack [5].
        /// </summary>
        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            DataValue dv = stack.PopValue();
            if (dv == null)
            {
                return false;
            }
            workspace.SetVariable(VariableId, dv);
            RpnValue item = new RpnValue(dv);
            stack.Push(item);
            return true;
        }
    }

}
