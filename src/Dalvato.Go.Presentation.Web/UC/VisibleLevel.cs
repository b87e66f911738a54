/*
 * Which grid levels show: one, one and two, two and three, or all.
 */
namespace Dalvato.Go.Presentation.Web.UC
{
    public enum VisibleLevel
    {
        OneOnly,
        OneTwo,
        TwoThree,
        All
    }
}
