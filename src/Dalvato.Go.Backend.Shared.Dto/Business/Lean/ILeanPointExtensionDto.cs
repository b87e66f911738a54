/*
 * Declares read-write chart color, three boolean flags and a string array of tags.
 */
namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    public interface ILeanPointExtensionDto
    {
        string ChartColor { get; set; }
        bool Enabled { get; set; }
        bool Pinned { get; set; }
        bool Starred { get; set; }
        string[] Tags { get; set; }
    }
}
