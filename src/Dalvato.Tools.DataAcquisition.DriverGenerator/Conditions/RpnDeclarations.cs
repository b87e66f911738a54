/*
 * Declares a function-kind enum and three delegate shapes for callbacks that take text and return
 * text or text blocks.
 */
using Dalvato.Go.Common;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Conditions
{
    public enum RpnBuilderFunctionType
    {
        StandardFunction,
        CustomLookup,
        CustomAccessCoords,
        NotAllowed,
    }

    public delegate string RpnBuilderFunc(string test, RpnBuilderItem parentOp, RpnBuilderTreeNode tree);

    /// <summary>
    /// Returns the blocks and hands the unconsumed text back through the out parameter.
    /// </summary>
    public delegate string[] BlocksBuilder(string next, out string remainder);

    /// <summary>
    /// Can update the caller's counter through the ref parameter.
    /// </summary>
    public delegate string FlowFinalizer(string arg, string[] blocks, ref int flowReference);
}
