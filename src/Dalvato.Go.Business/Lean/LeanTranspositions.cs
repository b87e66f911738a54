/*
 * Turns resource categories and types into the tag strings that LeanResourceDescriptor reads back
 * in ResourceCategory and TheoreticalResourceType, ready for AddSystemTags. Both methods are lazy
 * iterators, so nothing runs, not even the range check, until the result is enumerated.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Constants.Enums.Legacy;

namespace Dalvato.Go.Business.Lean
{
    public static class LeanTranspositions
    {
        /// <summary>
        /// Yields one tag per set flag in a fixed order; Compressor with Fan yields "compressor"
        /// then "fan".
        /// </summary>
        public static IEnumerable<string> GetCategoryTags(ResourceCategory category)
        {
            if (category.HasFlag(ResourceCategory.Compressor))
            {
                yield return "compressor";
            }

            if (category.HasFlag(ResourceCategory.Defrost))
            {
                yield return "defrost";
            }

            if (category.HasFlag(ResourceCategory.Door))
            {
                yield return "door";
            }

            if (category.HasFlag(ResourceCategory.Fan))
            {
                yield return "fan";
            }
        }

        public static IEnumerable<string> GetResourceTypesTags(ResourceType type)
        {
            // Inputs carry an "input" tag and outputs an "output" tag. AnyValue yields no tags,
            // which leaves TheoreticalResourceType to guess from the Id.
            switch (type)
            {
                case ResourceType.AnalogInput:
                    yield return "analog";
                    yield return "input";
                    yield break;
                case ResourceType.DigitalInput:
                    yield return "digital";
                    yield return "input";
                    yield break;
                case ResourceType.Parameter:
                    yield return "status";
                    yield break;
                case ResourceType.Alarm:
                    yield return "alarm";
                    yield break;
                case ResourceType.AnalogOutput:
                    yield return "analog";
                    yield return "output";
                    yield break;
                case ResourceType.DigitalOutput:
                    yield return "digital";
                    yield return "output";
                    yield break;
                case ResourceType.AnyValue:
                    yield break;
                default:
                    // Any other value throws, but only once enumeration starts.
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
    }
}
