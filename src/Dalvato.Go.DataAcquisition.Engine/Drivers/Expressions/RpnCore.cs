namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml.Serialization;
    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;

    /// <summary>
    /// One item of a reverse polish expression: a value, a variable, an operator or a flow step.
    /// </summary>
    [Serializable]
    [ArchiveType(15100)]
    public abstract class RpnItem
    {
        /// <summary>
        /// Applies the item to the stack; false when it can't be solved.
        /// </summary>
        public abstract bool Solve(RpnItemStack stack, EWorkspace workspace);

        /// <summary>
        /// Sets the item up from the text the driver source gives for it.
        /// </summary>
        public abstract bool ConfigureFromString(string test);

        /// <summary>
        /// A new boolean value holding the given one.
        /// </summary>
        protected static DataValue GetNewBooleanValue(bool value)
        {
            DataValue result = new BooleanDataValue();
            result.SetValue(value);
            return result;
        }
    }

    /// <summary>
    /// The items of an expression, in evaluation order.
    /// </summary>
    [Serializable]
    [ArchiveType(15500)]
    public class RpnItemList : List<RpnItem>
    {
    }

    /// <summary>
    /// The evaluation stack of an expression.
    /// </summary>
    public class RpnItemStack : Stack<RpnItem>
    {
        /// <summary>
        /// Pops the top item and gives its value; null when the stack is empty or the item holds
        /// no value.
        /// </summary>
        public DataValue PopValue()
        {
            if (Count == 0)
            {
                return null;
            }

            RpnValue value = Pop() as RpnValue;
            return value?.DataValue;
        }
    }

    /// <summary>
    /// A constant value of an expression.
    /// </summary>
    [Serializable]
    [ArchiveType(15300)]
    public class RpnValue : RpnItem
    {
        private const uint DATA_VALUE_PID = 1;

        public RpnValue()
        {
        }

        public RpnValue(DataValue dataValue)
        {
            DataValue = dataValue;
        }

        [ArchiveProperty(DATA_VALUE_PID)]
        public DataValue DataValue { get; set; }

        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            stack.Push(this);
            return true;
        }

        public override bool ConfigureFromString(string test)
        {
            NumericDataValue value = new NumericDataValue(true, 0, NumericDataValueBinarySize.Default);
            if (!decimal.TryParse(test, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal number))
            {
                return false;
            }

            value.SetValue(number);
            DataValue = value;
            return true;
        }
    }

    /// <summary>
    /// An operator of an expression.
    /// </summary>
    [Serializable]
    [ArchiveType(15200)]
    public abstract class RpnOperator : RpnItem
    {
    }

    /// <summary>
    /// An operator that reads (or, as the target of a write, writes) a value in device memory.
    /// </summary>
    [Serializable]
    [ArchiveType(15201)]
    public abstract class RpnOperatorAccessCoordinates : RpnOperator, IAddressAdder
    {
        private const uint ACCESS_COORDINATES_PID = 1;
        private const uint IS_WRITE_OPERATION_PID = 2;

        protected AccessCoordinates _accessCoordinates;

        [ArchiveProperty(ACCESS_COORDINATES_PID)]
        public AccessCoordinates AccessCoordinates
        {
            get { return _accessCoordinates; }
            set { _accessCoordinates = value; }
        }

        [ArchiveProperty(IS_WRITE_OPERATION_PID)]
        public bool IsWriteOperation { get; set; }

        /// <summary>
        /// Pushes the value the coordinates read in the workspace's memory map.
        /// </summary>
        public override bool Solve(RpnItemStack stack, EWorkspace workspace)
        {
            if (_accessCoordinates == null || workspace?.MemoryMap == null)
            {
                return false;
            }

            byte[] raw = _accessCoordinates.ExtractValue(workspace.MemoryMap);
            if (raw == null)
            {
                return false;
            }

            NumericDataValue value = new NumericDataValue(_accessCoordinates.IsSigned, _accessCoordinates.NumericEncoding, 0, raw.Length * 8);
            value.RawBytes = raw;
            stack.Push(new RpnValue(value));
            return true;
        }

        public void AddAddresses(MemoryAddressCollection addresses)
        {
            if (_accessCoordinates?.MemoryAddress != null)
            {
                addresses.AddMemoryAddress(_accessCoordinates.MemoryAddress);
            }
        }

        /// <summary>
        /// Splits "a,b,mask" (decimal or 0x-prefixed hexadecimal) into its three numbers; null
        /// when the text has another shape.
        /// </summary>
        protected static uint[] ExtractCoordsFromString(string text)
        {
            if (text == null)
            {
                return null;
            }

            string[] parts = text.Split(',');
            if (parts.Length != 3)
            {
                return null;
            }

            uint[] result = new uint[3];
            for (int i = 0; i < 3; i++)
            {
                string part = parts[i].Trim();
                bool parsed = part.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                    ? uint.TryParse(part.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result[i])
                    : uint.TryParse(part, NumberStyles.Integer, CultureInfo.InvariantCulture, out result[i]);
                if (!parsed)
                {
                    return null;
                }
            }

            return result;
        }

        /// <summary>
        /// Sets start bit and bit count of the coordinates from a contiguous bit mask; false when
        /// the mask is empty or not contiguous.
        /// </summary>
        public static bool AddMask(uint mask, AccessCoordinates coords)
        {
            uint[] split = BitConversions.SplitMask(mask);
            if (split == null || split[1] == 0)
            {
                return false;
            }

            coords.StartBit = (ushort)split[0];
            coords.BitCount = (ushort)split[1];
            return true;
        }
    }

    /// <summary>
    /// A condition of a driver: an expression, optionally labelled as a jump target.
    /// </summary>
    [Serializable]
    [ArchiveType(15000)]
    public class ECondition
    {
        private const uint EXPRESSION_PID = 1;
        private const uint LABELS_PID = 2;

        public ECondition()
        {
            Expression = new RpnItemList();
        }

        [ArchiveProperty(EXPRESSION_PID)]
        public RpnItemList Expression { get; set; }

        [ArchiveProperty(LABELS_PID)]
        public string[] Labels { get; set; }

        /// <summary>
        /// Appends an item to the expression.
        /// </summary>
        public void AddRpnItem(RpnItem item)
        {
            Expression.Add(item);
        }

        /// <summary>
        /// True when the expression writes to device memory.
        /// </summary>
        [XmlIgnore]
        public bool IsWriteCondition => Expression != null && Expression.Exists(item => (item as RpnOperatorAccessCoordinates)?.IsWriteOperation == true);

        /// <summary>
        /// True when the expression changes the program flow (jump, gosub, return, terminate).
        /// </summary>
        [XmlIgnore]
        public bool IsFlowCondition => Expression != null && Expression.Exists(item => item is FlowItem);

        /// <summary>
        /// A condition that writes or changes the flow ends a part of a program: what was read
        /// before it must be solved first.
        /// </summary>
        [XmlIgnore]
        public bool IsEvaluationPoint => IsWriteCondition || IsFlowCondition;

        /// <summary>
        /// Adds the memory addresses the expression reads.
        /// </summary>
        public void AddAddresses(MemoryAddressCollection addresses)
        {
            if (Expression == null)
            {
                return;
            }

            foreach (RpnItem item in Expression)
            {
                (item as IAddressAdder)?.AddAddresses(addresses);
            }
        }

        /// <summary>
        /// The variables the expression reads.
        /// </summary>
        public List<string> GetInputVariableIds()
        {
            List<string> ids = new List<string>();
            foreach (RpnItem item in Expression ?? new RpnItemList())
            {
                RpnVariable variable = item as RpnVariable;
                if (variable != null && !(variable is RpnVariableSet) && variable.VariableId != null && !ids.Contains(variable.VariableId))
                {
                    ids.Add(variable.VariableId);
                }
            }

            return ids;
        }

        /// <summary>
        /// The variables the expression sets.
        /// </summary>
        public List<string> GetOutputVariableIds()
        {
            List<string> ids = new List<string>();
            foreach (RpnItem item in Expression ?? new RpnItemList())
            {
                RpnVariableSet variable = item as RpnVariableSet;
                if (variable != null && variable.VariableId != null && !ids.Contains(variable.VariableId))
                {
                    ids.Add(variable.VariableId);
                }
            }

            return ids;
        }

        /// <summary>
        /// Solves the expression. Null when an item can't be solved; otherwise the boolean
        /// reading of the value left on the stack, or true when the items left none (flow steps).
        /// </summary>
        public bool? Solve(EWorkspace workspace)
        {
            DataValue value;
            if (!TrySolve(workspace, out value))
            {
                return null;
            }

            return value == null ? true : value.AsBoolean;
        }

        /// <summary>
        /// Solves the expression as a boolean: null when it can't be solved or gives no boolean.
        /// </summary>
        public bool? SolveAsBoolean(EWorkspace workspace)
        {
            DataValue value;
            if (!TrySolve(workspace, out value) || value == null)
            {
                return null;
            }

            return value.AsBoolean;
        }

        /// <summary>
        /// Solves the expression and gives the value left on the stack (null when none).
        /// </summary>
        public bool TrySolve(EWorkspace workspace, out DataValue value)
        {
            value = null;
            RpnItemStack stack = new RpnItemStack();
            foreach (RpnItem item in Expression ?? new RpnItemList())
            {
                if (!item.Solve(stack, workspace))
                {
                    return false;
                }
            }

            value = stack.PopValue();
            return true;
        }
    }
}
