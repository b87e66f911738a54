/*
 * Two kinds of client entry: resource or net command.
 */
namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public enum ClientClassification
    {
        Resource,
        NetCommand
    }
}
