/*
 * Looks up the variable named by VariableId in the workspace and pushes it wrapped in a new
 * RpnValue; a missing name and a name set to null both return false without changing the stack.
 */
namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    using System;

    using Dalvato.Go.BusinessObjects;

    using Dalvato.Go.Constants;
    using Dalvato.Go.Constants.Enums;

    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;

    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    /// <summary>
    /// Pushes a workspace variable onto the stack; fails when the variable is missing or holds
    /// null.
    /// </summary>
    [Serializable]
    [ArchiveType(15401)]
    public class RpnVariableGet : RpnVariableSingleLabel
    {
        public RpnVariableGet()
            : base()
        {

        }

        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            // The workspace returns the DataValue object it stored, since SetVariable keeps the
            // object it is given, and that object is passed to RpnValue as is.
            DataValue value = workspace.GetVariable(this.VariableId);
            if (value == null)
            {
                return false;
            }

            // Résultat
            RpnValue rpnValue = new RpnValue(value);
            stack.Push(rpnValue);

            return true;
        }
    }
}
