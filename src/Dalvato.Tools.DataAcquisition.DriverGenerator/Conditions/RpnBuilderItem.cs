/*
 * Describes one element kind used to build an RPN expression: the RpnItem type to create, its
 * start and end symbols, a numeric priority, its operand count and a function delegate. The
 * constants give the priorities for logic, arithmetic, boolean and assignment elements. GetRpnItem
 * creates a new item each time it is called.
 */
using System;
using System.Reflection;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Conditions
{
    public class RpnBuilderItem
    {
        private Type rpnItemType_m;
        private string startSymbol_m;
        private string endSymbol_m;
        private int priority_m;
        private int numberOfSons_m;
        private RpnBuilderFunc function_m;

        public const int MaxPriority = Int32.MaxValue;
        public const int MinPriority = 0;
        public const int LogicUnaryPriority = 10;
        public const int LogicBinaryPriority = 20;
        public const int ArithmeticalPriority = 25;
        public const int BooleanPriority = 30;
        public const int Assignement = 1000;

        public RpnBuilderItem(Type rpnItemType, string startSymbol, string endSymbol, int priority, int numberOfSons, RpnBuilderFunc function)
        {
            rpnItemType_m = rpnItemType;
            startSymbol_m = startSymbol;
            endSymbol_m = endSymbol;
            // A negative priority is clamped to MinPriority, so -5 becomes 0. There is no upper
            // clamp.
            if (priority < 0)     
                this.priority_m = MinPriority;
            else
                this.priority_m = priority;
            numberOfSons_m = numberOfSons;
            function_m = function;
        }

        public Type RpnItemType { get { return rpnItemType_m; } }
        public string StartSymbol { get { return startSymbol_m; } }
        public string EndSymbol { get { return endSymbol_m; } }
        public int Priority { get { return priority_m; } }
        public int NumberOfSons { get { return numberOfSons_m; } }
        public RpnBuilderFunc Function { get { return function_m; } }
        /// <summary>
        /// This is true when an end symbol is present, as in "(" paired with ")". An empty end
        /// symbol means the item is not a sub-expression, and a null one throws
        /// NullReferenceException.
        /// </summary>
        public bool IsSubExpression { get { if (endSymbol_m.Length > 0) return true; else return false; } }

        public RpnItem GetRpnItem()
        {
            // A null type gives a null item instead of an exception.
            if (rpnItemType_m == null) return null;
            Type[] types = new Type[0];
            // The type must have a public parameterless constructor and derive from RpnItem,
            // otherwise the Invoke or the cast below fails.
            ConstructorInfo cinfo = rpnItemType_m.GetConstructor(types);
            RpnItem item = (RpnItem)cinfo.Invoke(new object[0]);
            return item;
        }
    }
}
