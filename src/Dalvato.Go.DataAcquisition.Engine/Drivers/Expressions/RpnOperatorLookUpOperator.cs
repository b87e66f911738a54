using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.DataModels;

using System;
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    /// <summary>
    /// Pops a value and pushes the table value of the equal key, or the default when no key is
    /// equal; configured from text as "default{key=value,...}".
    /// </summary>
    [Serializable]
    [ArchiveType(15206)]
    public class RpnOperatorLookUp : RpnOperatorLookUpCore
    {
        const uint
            DEFAULT_VALUE_PID = 301,
            KEYS_PID = 302,
            VALUES_PID = 303;

        public RpnOperatorLookUp()
            : base() { }

        [ArchiveProperty(DEFAULT_VALUE_PID)]
        public DataValue DefaultValue { get; set; }

        [ArchiveProperty(KEYS_PID)]
        public DataValue[] Keys { get; set; }

        [ArchiveProperty(VALUES_PID)]
        public DataValue[] LookUpValues { get; set; }

        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            DataValue operand = stack.PopValue();
            if (operand == null || Keys == null || LookUpValues == null)
            {
                return false;
            }

            DataValue result = DefaultValue;
            for (int i = 0; i < Keys.Length && i < LookUpValues.Length; i++)
            {
                if (Keys[i] != null && Keys[i].IsEqualTo(operand))
                {
                    result = LookUpValues[i];
                    break;
                }
            }

            if (result == null)
            {
                return false;
            }

            stack.Push(new RpnValue(result.CloneValue()));
            return true;
        }

        protected override bool ManageDefaultValue(DataValue value)
        {
            if (value == null)
            {
                return false;
            }

            DefaultValue = value;
            return true;
        }

        protected override bool ManageLookUpTable(List<DataValue[]> table)
        {
            // Row 0 holds the keys and row 1 the values; both must have the same length.
            if (table == null || table.Count != 2 || table[0].Length != table[1].Length)
            {
                return false;
            }

            Keys = table[0];
            LookUpValues = table[1];
            return true;
        }
    }
}
