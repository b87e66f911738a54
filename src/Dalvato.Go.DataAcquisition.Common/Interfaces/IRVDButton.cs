/*
 * An RVD button with down and up images, a size and a function code.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    public interface IRVDButton : IRVDElement
    {
        string DownImage { get; }
        string UpImage { get; }

        int XDim { get; }
        int YDim { get; }

        int FunctionCode { get; }
    }
}
