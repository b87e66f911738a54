/*
 * Delegate for a method that takes a compiler configuration and returns nothing.
 */
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.GUI
{
    public delegate void CompilerThreadFunction(CompilerConfiguration configuration);
}
