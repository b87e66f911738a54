/*
 * Shared tag names and tag arrays to pass when building trace scopes.
 */
namespace Dalvato.Go.Trace
{
    public class TraceScopes
    {
        public const string DebugFlowTag = "Flow";
        public static readonly string[] Web = {"Web"};
        public static readonly string[] Dictionary = {"Dictionary"};
    }
}
