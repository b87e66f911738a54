/*
 * Flag tests over ResourceCategory, plus a fixed listing of the single categories Fan, Defrost,
 * Compressor and Door, in that order.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Constants.Enums
{
    public static class ResourceCategoryHelper
    {
        public static bool Is(this ResourceCategory composite, ResourceCategory test)
        {
            // True only when every bit of test is set in composite; a zero test is always true.
            return (composite & test) == test;
        }

        public static IEnumerable<ResourceCategory> Enumerate()
        {
            yield return ResourceCategory.Fan;
            yield return ResourceCategory.Defrost;
            yield return ResourceCategory.Compressor;
            yield return ResourceCategory.Door;
        }
    }
}
