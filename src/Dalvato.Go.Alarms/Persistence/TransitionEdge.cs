/*
 * Transition direction stored as a short value: Rising is 0 and Falling is 1.
 */
namespace Dalvato.Go.Alarms.Persistence
{
    public enum TransitionEdge : short
    {
        Rising,
        Falling
    }
}
