using System.Linq;



namespace Dalvato.Go.Business.Network
{
    /// <summary>
    ///     Extension methods for SiteInheritance
    /// </summary>
    public static class SiteInheritanceExtension
    {

        /// <summary>
        ///     Check if SiteInheritance contains specified flags
        /// </summary>
        /// <param name="inheritance"></param>
        /// <param name="test"></param>
        /// <returns></returns>
        public static bool Check(this SiteInheritance inheritance, SiteInheritance test)
        {
            // The value must contain every bit in test. A test of zero is always true. For
            // example, inheritance 0b0111 with test 0b0101 is true.
            return (inheritance & test) == test;
        }

        /// <summary>
        ///     Check if SiteInheritance contains one of the specified flags
        /// </summary>
        /// <param name="inheritance"></param>
        /// <param name="components"></param>
        /// <returns></returns>
        public static bool CheckAny(this SiteInheritance inheritance, params SiteInheritance[] components)
        {
            // True if any single component is fully contained. An empty components array returns
            // false.
            return components.Any(c => Check(inheritance, c));
        }

        /// <summary>
        ///     Invert the SiteInheritance value
        /// </summary>
        /// <param name="inheritance"></param>
        /// <returns></returns>
        public static SiteInheritance Reverse(this SiteInheritance inheritance)
        {
            // The bits are inverted, then masked to the low four. For example, 0b0011 becomes
            // 0b1100, and any higher bits are dropped.
            return (SiteInheritance) (15 & (~((int) inheritance)));
        }

    }
}
