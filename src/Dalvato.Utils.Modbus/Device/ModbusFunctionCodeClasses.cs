using System;

namespace Dalvato.Utils.Modbus.Device
{
    /// <summary>
    /// Function codes the slave knows, grouped in the classes a slave can enable.
    /// </summary>
    public static class ModbusFunctionCodeClasses
    {
        public const byte ReadHoldingRegisters = 3;
        public const byte ReadInputRegisters = 4;
        public const byte WriteSingleRegister = 6;
        public const byte WriteMultipleRegisters = 16;

        [Flags]
        public enum FunctionCodeClasses
        {
            None = 0,
            Read = 1,
            Write = 2,
            All = Read | Write
        }

        /// <summary>
        /// The class of a function code; None for a code the slave does not serve.
        /// </summary>
        public static FunctionCodeClasses ClassOf(byte functionCode)
        {
            switch (functionCode)
            {
                case ReadHoldingRegisters:
                case ReadInputRegisters:
                    return FunctionCodeClasses.Read;
                case WriteSingleRegister:
                case WriteMultipleRegisters:
                    return FunctionCodeClasses.Write;
                default:
                    return FunctionCodeClasses.None;
            }
        }
    }
}
